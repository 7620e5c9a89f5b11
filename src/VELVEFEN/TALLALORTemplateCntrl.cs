/*
 * Draws one level of a model as a tile: a background bitmap with the level's name, its percentage
 * and whether it counts gross or net. Hovering swaps between two bitmaps taken from the model. A
 * right-click builds a context menu whose items run insert and delete command objects against the
 * level and model, and a double-click runs FRNMLMLevelCmd. The control subscribes to the level's
 * modifiedCB so it repaints whenever the level changes, and Dispose removes that subscription. The
 * model's isFRNversion flag selects between two layouts, a left-aligned stack of lines or centered
 * lines.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using AldeZo;
using TalmeRex;

namespace VELVEFEN
{
	/// <summary>
	/// Summary description for TALLALORTemplateCntrl.
	/// </summary>
	public class TALLALORTemplateCntrl : System.Windows.Forms.Control
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				// the level lives on in the model: let it no longer call this control
				if (null!=_level)
					_level.modifiedCB-=new FRNMLMBasePerson.modifiedHandler(_level_modifiedCB);
				if (null!=ContextMenu)
					ContextMenu.Dispose();
				// Both fonts are created per instance in the field initializers, so each control
				// disposes its own pair.
				_cfont.Dispose();
				_csmallfont.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();

		}
		#endregion
        
		//Member vars
		string			_netRgross="Gross";
		System.Drawing.Font		_cfont=new System.Drawing.Font ("Arial",9,FontStyle.Bold);
		System.Drawing.Font		_csmallfont=new System.Drawing.Font ("Arial",8,FontStyle.Bold);
		System.Drawing.Brush	_fontBrush=Brushes.Green;
		AldeZo.FRNMLMLevel _level=null;
		AldeZo.TALLALORModel	_mdl=null;
		System.Drawing.Bitmap		_bgImage=null;
		Int32				_margin=5;

		/// <summary>
		/// mdl is read straight away for isFRNversion. The tile is 145x110 in the FRN layout and
		/// 120x120 otherwise. With a null tp no change handler is attached and OnPaint draws
		/// nothing.
		/// </summary>
		public TALLALORTemplateCntrl(AldeZo.FRNMLMLevel tp,AldeZo.TALLALORModel mdl)
		{
			_level=tp;
			_mdl=mdl;
			if (_mdl.isFRNversion)
				Size=new Size(145,110);
			else
				Size=new Size(120,120);
			
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.MouseEnter+=new EventHandler(TALLALORTemplateCntrl_MouseEnter);
			this.MouseLeave+=new EventHandler(TALLALORTemplateCntrl_MouseLeave);
			this.MouseDown+=new MouseEventHandler(TALLALORTemplateCntrl_MouseDown);
			this.MouseDoubleClick+=new MouseEventHandler(TALLALORTemplateCntrl_MouseDoubleClick);
			if (null!=_level)
				_level.modifiedCB+=new FRNMLMBasePerson.modifiedHandler(_level_modifiedCB);
			if (null!=_mdl)
				_bgImage=_mdl.postitBM;
		}

		/// <summary>
		/// Raised by the level when it changes, so the tile redraws with the new values.
		/// </summary>
		private void _level_modifiedCB(object obj,EventArgs e)
		{
			Invalidate();
		}


		private void TALLALORTemplateCntrl_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			FRNMLMLevelCmd		cmd=new FRNMLMLevelCmd(_level,_mdl);
			cmd.execute();
		}

		private void TALLALORTemplateCntrl_MouseDown(object sender, MouseEventArgs e)
		{
			MenuItem		mi;
			Int32				count;

			// Only the right button builds a menu. Each right-click disposes the previous menu and
			// builds a new one, so the enabled states reflect the model's counts at that moment.
			if (MouseButtons.Right!=e.Button)
				return;
			if (null!=ContextMenu)
				ContextMenu.Dispose();
			ContextMenu=new System.Windows.Forms.ContextMenu();
			mi=new MenuItem();
			mi.Text="Insert &above";
			ContextMenu.MenuItems.AddRange(new MenuItem[] {mi});
			mi.Click+=new EventHandler(insertAMenu_Click);
			// Insert above is disabled when any person sits at this level's number, and Insert
			// below when any sits at the next number. For example, with level 2 and one person at
			// level 3, only Insert below is disabled.
			count=_mdl.getPersonAtCount(_level.level);
			if (0<count)
				mi.Enabled=false;

			mi=new MenuItem();
			mi.Text="Insert &below";
			ContextMenu.MenuItems.AddRange(new MenuItem[] {mi});
			mi.Click+=new EventHandler(insertBMenu_Click);
			count=_mdl.getPersonAtCount(_level.level+1);
			if (0<count)
				mi.Enabled=false;

			ContextMenu.MenuItems.Add("-");

			mi=new MenuItem();
			mi.Text="&Delete";
			ContextMenu.MenuItems.AddRange(new MenuItem[] {mi});
			mi.Click+=new EventHandler(deleteMenu_Click);

			mi=new MenuItem();
			mi.Text="Delete all &levels below";
			ContextMenu.MenuItems.AddRange(new MenuItem[] {mi});
			mi.Click+=new EventHandler(deleteMemMenu_Click);
			// Disabled when the level has no children.
			if (0>=_level.childCount)
				mi.Enabled=false;
		}

		private void deleteMemMenu_Click(object sender, EventArgs e)
		{
			TALLALORLevelAllChildrenDelete		dcmd=new TALLALORLevelAllChildrenDelete(level,_mdl);
			dcmd.execute();			
		}

		private void deleteMenu_Click(object sender, EventArgs e)
		{
			TALLALORLevelDelete		dcmd=new TALLALORLevelDelete(level,_mdl);
			dcmd.execute();			
		}

		private void insertAMenu_Click(object sender, EventArgs e)
		{
			// The boolean is false for inserting above and true for inserting below.
			FRNMLMInsertLevel	icmd=new FRNMLMInsertLevel(level,_mdl,false);
			icmd.execute();
		}

		private void insertBMenu_Click(object sender, EventArgs e)
		{
			FRNMLMInsertLevel	icmd=new FRNMLMInsertLevel (level,_mdl,true);
			icmd.execute();
		}
		private void TALLALORTemplateCntrl_MouseLeave(object sender, EventArgs e)
		{
			// Restores the normal bitmap when the pointer leaves; entering shows the hover bitmap.
			_bgImage=_mdl.postitBM;
			this.Invalidate();
		}

		private void TALLALORTemplateCntrl_MouseEnter(object sender, EventArgs e)
		{
			_bgImage=_mdl.postitWMBM;
			this.Invalidate();
		}
		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint (pe);
		
			if (null==_level)
				return;

			// Non-FRN layout: the lines run down from _margin, and line n sits at _margin +
			// height*(n-1), where height is the height of "ABCD" in the 9pt font. With height 15
			// the lines land at 5, 20, 35, 50 and 65.
			if (!_mdl.isFRNversion)
			{
				Graphics	g=pe.Graphics;
				g.DrawImage(_bgImage,0,0);
				int count=1;
				SizeF sf=g.MeasureString("ABCD",_cfont);
				uint height=(uint) sf.Height;
				string bstr=_level.name;
				g.DrawString(bstr,_cfont,_fontBrush,_margin,_margin+height*(count-1));
				count++;
				g.DrawString("provides...",_cfont,_fontBrush,_margin,_margin+height*(count-1));
				count++;
				Single perce=_level.percentage;
				bstr=perce.ToString()+"%";
				if (_level.isGross)
					bstr+=" Gross to You";
				else
					bstr+=" Net to You";
				g.DrawString(bstr,_cfont,_fontBrush,_margin,_margin+height*(count-1));
				count++;
				g.DrawString("for Commission",_cfont,_fontBrush,_margin,_margin+height*(count-1));
				count++;

				// A fifth line, giving the net percentage, appears only for net levels.
				if (!_level.isGross)
				{
					perce=_level.netPercentage;
					bstr="Net: "+perce.ToString()+"% Gross";
					g.DrawString(bstr,_cfont,_fontBrush,_margin,_margin+height*(count-1));
					count++;
				}
			}
			else
			{

				Graphics	g=pe.Graphics;
				if (null!=_bgImage)
				{
					// The FRN layout stretches the background to the control's current size.
					g.DrawImage(_bgImage,0,0,Width,Height);
				}

				SizeF stringWidth;
				int xoff;

				stringWidth=g.MeasureString(_level.name,_cfont);
				xoff=(int) stringWidth.Width;

				// Centers the text horizontally: a 145-pixel tile and 60-pixel text give 72 - 30 =
				// 42.
				xoff=(Width/2)-(xoff/2);
				g.DrawString(_level.name,_cfont,_fontBrush,xoff,0);

				// The second and third lines are placed at height and 2*height, measured in the
				// smaller font.
				stringWidth=g.MeasureString("ABCD",_csmallfont);
				UInt32 height=(UInt32) stringWidth.Height;

				// For gross levels wfs stays empty, so the third line draws no text.
				string		wfs="";
				if (_level.isGross)
					_netRgross="Gross";
				else
				{
					_netRgross="Net";
					wfs="Net = "+_level.netPercentage.ToString()+" % Gross";
				}

				string pfs=_level.percentage.ToString()+" % "+_netRgross;
				stringWidth=g.MeasureString(pfs,_cfont);
				xoff=(int) stringWidth.Width;
				xoff=(Width/2)-(xoff/2);
				
				g.DrawString(pfs,_cfont,_fontBrush,xoff,height);
			
				stringWidth=g.MeasureString(wfs,_csmallfont);
				xoff=(int) stringWidth.Width;
				xoff=(Width/2)-(xoff/2);
				
				g.DrawString(wfs,_csmallfont,_fontBrush,xoff,height*2);	
			
			}
		}

		public AldeZo.FRNMLMLevel level
		{
			get
			{
				return _level;
			}
		}
	}
}
