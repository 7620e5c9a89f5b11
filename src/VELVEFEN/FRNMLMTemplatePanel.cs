using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using AldeZo;

namespace VELVEFEN
{
	/// <summary>
	/// The column of levels: one TALLALORTemplateCntrl per level, beside the members of that level.
	/// </summary>
	public class FRNMLMTemplatePanel : System.Windows.Forms.UserControl
	{
		TALLALORModel _model		=	null;
		int _YSpacing				=	20;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FRNMLMTemplatePanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public TALLALORModel model
		{
			set
			{
				_model	=	value;
				// A null model leaves the panel unchanged: no handlers are attached and nothing is
				// rebuilt.
				if(null==_model)return;
				_model.levelAddedToModelCB		+=	new TALLALORModel.levelAddedToModelHandler(_model_levelsModifiedCB);
				_model.levelInsertedToModelCB	+=	new TALLALORModel.levelInsertedToModelHandler(_model_levelsModifiedCB);
				_model.levelRemovedFromModelCB	+=	new TALLALORModel.levelRemovedFromModelHandler(_model_levelsModifiedCB);
				locateControls();
			}
		}

		private void _model_levelsModifiedCB(object obj, EventArgs e)
		{
			locateControls();
		}

		// rebuild the column from the model's levels, top to bottom
		private void locateControls()
		{
			// Old controls are disposed, not just removed, so each one detaches its handler from
			// its level.
			while(0<this.Controls.Count)
			{
				Control cntrl	=	this.Controls[0];
				this.Controls.Remove(cntrl);
				cntrl.Dispose();
			}

			ArrayList levels	=	_model.getAllLevels();
			// With no levels the column stays empty.
			if(null==levels)return;

			foreach(FRNMLMLevel level in levels)
			{
				// Example: a 120-high control on level 2 gets y = 2*(120+20)+20+90 = 390.
				TALLALORTemplateCntrl cntrl	=	new TALLALORTemplateCntrl(level, _model);
				// the same rows as the members of the level in FRNMLMPersonPanel
				cntrl.Location	=	new Point((this.Width-cntrl.Width)/2, level.level*(cntrl.Height+_YSpacing) + _YSpacing+90);
				this.Controls.Add(cntrl);
			}
		}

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
			this.SuspendLayout();
			// 
			// FRNMLMTemplatePanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "FRNMLMTemplatePanel";
			this.Size = new System.Drawing.Size(171, 500);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
