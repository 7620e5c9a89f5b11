using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AldeZo;
using System.Drawing.Printing;

namespace VELVEFEN
{
	/// <summary>
	/// Summary description for FRNMLMPersonPanel.
	/// </summary>
	public class FRNMLMPersonPanel : System.Windows.Forms.UserControl
	{
		TALLALORModel _model							=	null;
		ArrayList _personControls				=	null;
	
		int _YSpacing							=	20;
		int _XSpacing							=	20;

		// printing stuff
		PrintDocument _printDoc					=	null;
		PageSettings _pgSettings				=	null;
		PrinterSettings _prtSettings			=	null;
		int _currPageIndex						=	0;
		int _currPrintIndex						=	1;			// begin from 1. because index 0 is the begin control( the first one )

		/// <summary>
		/// Offsets added to control positions when printing. They go negative as bands move down
		/// and to the right.
		/// </summary>
		int _alreadyPrintedHeight				=	0;
		int _alreadyPrintedWidth				=	0;

		ArrayList _unPrintedCntrlList			=	new ArrayList();
		bool _printImage					=	true;


		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public FRNMLMPersonPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			this.Resize += new EventHandler(FRNMLMPersonPanel_Resize);
		}

		private void FRNMLMPersonPanel_Resize(object sender, EventArgs e)
		{
			// locateControls sets this.Size, which raises Resize again only when the size actually
			// changes.
			locateControls();
		}

		public TALLALORModel model
		{
			set
			{
				_model	=	value;
				// Persons get controls only when the model reports them through
				// personAddedToModelCB.
				_model.personAddedToModelCB	+=	new TALLALORModel.personAddedToModelHandler(_model_personAddedToModelCB);
				_model.personRemovedFromModelCB	+=	new TALLALORModel.personRemovedFromModelHandler(_model_personRemovedFromModelCB);
				_model.printCB					+=	new TALLALORModel.printHandler(_model_printCB);
				_model.printPreviewCB			+=	new TALLALORModel.printHandler(_model_printPreviewCB);
			}
		}


		#region	printing section
		private void _model_printPreviewCB(object parent, System.EventArgs e)
		{
			// Read on every request so that a change in the model applies to the next run.
			_printImage	=	_model.printImage;
			initPrint();

			PrintPreviewDialog ppd	=	new PrintPreviewDialog();
			ppd.Document			=	_printDoc;
			PrintController pc		=	_printDoc.PrintController;
			_printDoc.PrintController	=	null;		// Mono's preview keeps a controller left by the Print dialog
			ppd.ShowDialog();
			_printDoc.PrintController	=	pc;		// and leaves its own controller on the document
			ppd.Dispose();
			
		}

		// event handler to the window's print.
		private void _model_printCB(object parent, EventArgs e)
		{
			_printImage	=	_model.printImage;
			initPrint();
			
			if(null==_printDoc)return;
			PrintDialog pg			=	new PrintDialog();
			pg.Document				=	_printDoc;
			if(pg.ShowDialog()==DialogResult.OK)_printDoc.Print();
			pg.Dispose();
		}
		
		// create the print document with landscape page settings
		// then popup a page setting dialog to let the user setting the page
		private void initPrint()
		{
			// The page setup dialog appears only the first time, and the handlers are attached
			// only once, so later runs do not draw each page twice.
			if(null!=_printDoc)return;
			
			_printDoc				=	new PrintDocument();
			_pgSettings				=	new PageSettings();
			_pgSettings.Landscape	=	true;
			_prtSettings			=	new PrinterSettings();
			_printDoc.DefaultPageSettings	=	_pgSettings;
			_printDoc.PrinterSettings		=	_prtSettings;

			PageSetupDialog ps	=	new PageSetupDialog();
			ps.Document			=	_printDoc;
			ps.ShowDialog();
			ps.Dispose();

			
			// set to the two handlers here
			_printDoc.PrintPage		+=	new PrintPageEventHandler(printDoc_PrintPage);
			_printDoc.BeginPrint	+=	new PrintEventHandler(printDoc_BeginPrint);

		}

		// handle the begin print event
		// reset all members those would affect the following printing.
		private void printDoc_BeginPrint(object sender, PrintEventArgs e)
		{
			// Runs at the start of every print or preview run, so each run starts again from level
			// 1 with no offset.
			_currPrintIndex			=	1;
			_currPageIndex			=	1;
			_alreadyPrintedHeight	=	0;
			_alreadyPrintedWidth	=	0;
		}

		// the handler for each print page, this would be called multiple times according to the page counts
		private void printDoc_PrintPage(object sender, PrintPageEventArgs e)
		{
			// After drawing, another page is requested while levels remain or controls are still
			// cached from the right edge.
			PrintPage(e.Graphics, e.PageBounds.Width, e.PageBounds.Height);
			
			// if has more unprinted controls, then let the document add a page
			if(_currPrintIndex <= getNumLevels() || _unPrintedCntrlList.Count>0)e.HasMorePages	=	true;
		}

		// most critical part, drawing to the graphics area per page
		private void PrintPage(Graphics gps, int pageWidth, int pageHeight)
		{
			// first, print the lines
			int i					=	1;
			ArrayList controls		=	null;
			ArrayList lst			=	new ArrayList();
			if(_unPrintedCntrlList.Count<=0)
			{
				// if no cached controls to print, then get the printable controls per level
				while(null!=(controls=getLevelPrintableControls(pageHeight, i++)))lst.AddRange(controls);
			}
			else
			{
				// else move all unprinted controls to this printing area
				lst.AddRange(_unPrintedCntrlList);
				// Emptied so that getPagePrintableControls can refill it with what is still left
				// after this page.
				_unPrintedCntrlList.RemoveRange(0, _unPrintedCntrlList.Count);
			}
			// filter from these controls which are printable to this page
			ArrayList toBePrintedCntrlList		=	getPagePrintableControls(lst, pageWidth);
			if(null==toBePrintedCntrlList)
			{
				// no member, or no level fits this page: no other page would take the rest either
				_currPrintIndex		=	getNumLevels()+1;
				return;
			}

			// whose printable controls were gotten, and print them
			foreach(TALLALORPersonCntrl cntrl in toBePrintedCntrlList)
			{
				printLines(gps, cntrl, _alreadyPrintedWidth, _alreadyPrintedHeight, pageWidth);
				Point p		=	new Point(cntrl.Location.X+_alreadyPrintedWidth, 	cntrl.Location.Y+_alreadyPrintedHeight);
				cntrl.paint_print(gps, p, _printImage);
			}

			_currPageIndex++;

			// calculate the next printable area's coord
			if(_unPrintedCntrlList.Count<=0)
			{
				// A finished band moves the origin up by one page, less spacing and a 100-pixel
				// margin: from 0 on an 800-high page, the next rows print with a Y offset of -680.
				// Rows that continue to the right keep the height and move left by a page width.
				_alreadyPrintedHeight		=	_alreadyPrintedHeight - pageHeight + _YSpacing + 100;
				_alreadyPrintedWidth		=	0;
			}
			else _alreadyPrintedWidth		-=	pageWidth;
		}

		/// <summary>
		/// called by function PrintPage
		/// </summary>
		/// <param name="lst">a printable controls list</param>
		/// <param name="pageWidth">the printing page width</param>
		/// <returns>printable to this page</returns>
		private ArrayList getPagePrintableControls(ArrayList lst, int pageWidth)
		{
			if(null==lst)return null;
			if(lst.Count<=0)return null;

			ArrayList toBePrintedCntrlList	=	new ArrayList();
			while(true)
			{
				// remove all unprinted controls, refill it again
				_unPrintedCntrlList.RemoveRange(0, _unPrintedCntrlList.Count);
				foreach(TALLALORPersonCntrl cntrl in lst)
				{
					// if this control starts beyond the right side of this page, then add it to the cache controls
					if(pageWidth < cntrl.Location.X + _alreadyPrintedWidth)
					{
						_unPrintedCntrlList.Add(cntrl);
						continue;
					}

					// if this control is probably to be printed, but got cut at the right side, then add it to the unprinted cache
					if(pageWidth < cntrl.Location.X + cntrl.Width + _alreadyPrintedWidth)_unPrintedCntrlList.Add(cntrl);

					// show it in this page, add it to the printable list
					toBePrintedCntrlList.Add(cntrl);
				}

				// if there are controls to be printed, return them
				if(toBePrintedCntrlList.Count>0)return toBePrintedCntrlList;

				// if failed, move to right side
				_alreadyPrintedWidth		-=	pageWidth;
			}
		}

		/// <summary>
		/// Takes the level at _currPrintIndex; index only counts the rows already placed on this
		/// page. With height 80, spacing 20 and a page of 500, rows up to index 4 fit (480) and
		/// index 5 is refused (580). _currPrintIndex advances only for an accepted row, so a
		/// refused row starts the next page.
		/// </summary>
		private ArrayList getLevelPrintableControls(int pageHeight, int index)
		{
			ArrayList lst		=	getPersonalControls(_currPrintIndex);
			if(null==lst)return null;
			if(lst.Count<=0)return null;

			int height			=	((Control)lst[0]).Height;
			if(index*(height+_YSpacing)+height>pageHeight)return null;

			_currPrintIndex++;
			return lst;
		}
		#endregion
		

		private void _model_personRemovedFromModelCB(object obj, EventArgs e)
		{
			AldeZo.FRNMLMPerson person	=	(FRNMLMPerson)obj;
			if(null==person)return;

			// remove it from the class members those store the controls
			TALLALORPersonCntrl pCntrl			=	getPersonalControl(person);
			if(null==pCntrl)return;
			_personControls.Remove(pCntrl);

			// remove it from the panel's control collection
			Control.ControlCollection cc	=	this.Controls;
			foreach(Control control in cc)
			{
				if(null==control)continue;
				// Compares the exact type name, so only TALLALORPersonCntrl itself matches and
				// subclasses are skipped.
				if("VELVEFEN.TALLALORPersonCntrl"!=control.GetType().ToString())continue;
				TALLALORPersonCntrl fpc			=	(TALLALORPersonCntrl)control;
				if(fpc.person==person)
				{
					this.Controls.Remove(fpc);
					fpc.Dispose();
					break;
				}
			}

			// relocate all controls
			unlocateControls();
			int levelcount		=	getNumLevels();
			// Each locateControls(i) places person levels i-1 down to 0 after all positions have
			// been cleared.
			for(int i=2;i<=levelcount;i++)locateControls(i);
		}

		private void _model_personAddedToModelCB(object obj, EventArgs e)
		{
			AldeZo.FRNMLMPerson person	=	(FRNMLMPerson)obj;
			if(null==person)return;

			// add a control of this person
			TALLALORPersonCntrl pCntrl			=	new TALLALORPersonCntrl(person, _model);
			this.Controls.Add(pCntrl);
			if(null==_personControls)_personControls	=	new ArrayList();
			insertPersonControl(pCntrl);

			// reformat position
			locateControls();
		}

		/// <summary>
		/// Keeps _personControls ordered so that, within a level, children are grouped by father in
		/// the fathers' order and siblings stay in arrival order. A control of level 2 or deeper
		/// goes in at its father's position, ahead of the father. Levels 0 and 1, and persons whose
		/// father has no control, are appended.
		/// </summary>
		private void insertPersonControl(TALLALORPersonCntrl Cntrl)
		{
			if(null==Cntrl || null==_personControls)return;
			AldeZo.FRNMLMPerson person	=	Cntrl.person;
			if(null==person)return;

			if(2>person.level)
			{
				_personControls.Add(Cntrl);
				return;
			}

			int index		=	-1;
			int count		=	_personControls.Count;
			for(int i=0;i<count;i++)
			{
				TALLALORPersonCntrl tmp		=	(TALLALORPersonCntrl)_personControls[i];
				if(null==tmp)continue;
				if(person.father==tmp.person)
				{
					index	=	i;
					break;
				}
			}

			if(-1==index)_personControls.Add(Cntrl);
			else _personControls.Insert(index, Cntrl);
		}

		private void unlocateControls()
		{
			if(null==_personControls)return;
			foreach(TALLALORPersonCntrl cntrl in _personControls)
			{
				cntrl.Location		=	new Point(_XSpacing, _YSpacing);
				cntrl.located		=	false;
			}
		}

		private void locateControls()
		{
			locateControls(getNumLevels());
		}

		private void locateControls(int tillLevel)
		{
			if(getNumLevels()<tillLevel)tillLevel	=	getNumLevels();
			if(0>=tillLevel)return;
			int panelMaxX	=	0;
			int lastWidth	=	0;
			int lastHeight	=	0;

			int i				=	tillLevel;
			ArrayList levels	=	null;
			// Levels are laid out from the deepest up, so each parent can be centered over
			// children that are already placed. After the post-decrement, i equals the person
			// level of the list just fetched. An empty level ends the walk, because
			// getPersonalControls returns an empty list rather than null.
			while(0<i && null!=(levels=getPersonalControls(i--)))
			{
				int count		=	levels.Count;
				if(0>=count)break;
				// the starting x coord of this level
				int loc_x		=	_XSpacing;
				for(int j=0;j<count;j++)
				{
					// print the next parallel person
					Control cntrl	=	(Control)levels[j];
					if(null==cntrl)continue;
					TALLALORPersonCntrl pCntrl			=	(TALLALORPersonCntrl)cntrl;
					if(!pCntrl.located)
					{
						// decide its starting x coord
						if(isFirstChildControl(pCntrl))
						{
							TALLALORPersonCntrl pDadCntrl		=	getFatherControl(pCntrl);
							if(null!=pDadCntrl)
							{
								if(loc_x<pDadCntrl.Location.X) loc_x	=	pDadCntrl.Location.X;
								if(0==pDadCntrl.person.level)
								{
									//person has no father and has children, the situation where this people is the only one of the level
									loc_x				+=	(pDadCntrl.Width - pCntrl.Width)/2;									
								}
							}
						}
						else
						{
							// try to find the last child control has children
							TALLALORPersonCntrl lastLeftCntrl	=	null;
							TALLALORPersonCntrl lastRightCntrl	=	null;
							for(int k=j-1;k>=0;k--)
							{
								TALLALORPersonCntrl lastChildCntrl	=	(TALLALORPersonCntrl)levels[k];
								if(null==lastChildCntrl)continue;
								if(0<lastChildCntrl.person.getDecendantCount())
								{						
									// found a brother cntrl which has children
									lastLeftCntrl		=	null;
									break;
								}
								else if(lastChildCntrl.person.father!=pCntrl.person.father)
								{
									// found brother cntrl with no kids, but out of the parent level
									lastRightCntrl		=	(TALLALORPersonCntrl)levels[k];
									break;
								}
								else
								{
									// cache the last brother cntrl
									lastLeftCntrl		=	(TALLALORPersonCntrl)levels[k]; 
								}
							}

							int lastRightCntrlEndX		=	_XSpacing;
							if(null!=lastRightCntrl)lastRightCntrlEndX		=	lastRightCntrl.Location.X + lastRightCntrl.Width;

							if(null!=lastLeftCntrl)
							{
								if(lastLeftCntrl.Location.X-lastLeftCntrl.Width/2>lastRightCntrlEndX)
								{
									// move all children to the next space
									for(int k=0;k<j;k++)
									{
										TALLALORPersonCntrl c		=	(TALLALORPersonCntrl)levels[k];
										if(null==c)continue;
										if(c.person.father!=pCntrl.person.father)continue;
										c.Location		=	new Point(c.Location.X-c.Width/2, c.Location.Y);
									}
									loc_x					-=	pCntrl.Width/2;
								}
							}
						}
					}

					int tryLoc_x							=	getRelativeLocationFromChildren(pCntrl);
					if(loc_x < tryLoc_x)loc_x				=	tryLoc_x;

					// so far, we have got the location x coord, which is the starting location of the first child
					if(loc_x<pCntrl.Location.X)loc_x		=	pCntrl.Location.X;


					// if the x coord is beyond the control's old one, move all its descendants along with it
					int loc_move	=	loc_x - pCntrl.Location.X;
					// When the control moves right and the center of its children lies left of the
					// new X, every descendant moves by the same amount so the subtree stays under
					// it.
					if(0<loc_move)
					{
						int t_move	=	getRelativeLocationFromChildren(pCntrl);
						if(-1!=t_move && t_move<loc_x)
						{
							ArrayList decendants		=	getAllChildrenControl(pCntrl);
							if(null!=decendants)
							{
								foreach(Control child in decendants)child.Location		=	new Point(child.Location.X+loc_move, child.Location.Y);
							}
						}
					}


					

					// try to update the maximum panel rightmost edge x coord
					if(panelMaxX<loc_x)panelMaxX	=	loc_x;
					lastWidth						=	pCntrl.Width;
					lastHeight						=	pCntrl.Height;
					
					// set the current control position
					if(0==i)pCntrl.Location		=	new Point(loc_x, _YSpacing);
					else if(_model.isFRNversion)pCntrl.Location		=	new Point(loc_x, i*(pCntrl.Height+_YSpacing) + _YSpacing+65);
					else pCntrl.Location		=	new Point(loc_x, i*(pCntrl.Height+_YSpacing) + _YSpacing+90);

					pCntrl.located				=	true;
					// update the next parallel member's start position
					loc_x						+=	pCntrl.Width+10;
				}
			}

			// Width is the rightmost starting X plus the width of the last control placed, which
			// is the last one on level 0. Height uses that control's height, e.g. 80*3 levels + 20
			// + 20 = 280.
			int width						=	panelMaxX + lastWidth;
			int height						=	lastHeight * getNumLevels() + _YSpacing + 20;

			this.Size						=	new Size(width, height);
			this.Invalidate();
		}

	
		private TALLALORPersonCntrl getFatherControl(TALLALORPersonCntrl cntrl)
		{
			if(null==cntrl)return null;
			FRNMLMPerson person		=	cntrl.person;
			if(null==person)return null;
			return getPersonalControl((FRNMLMPerson)person.father);
		}

		private bool isFirstChildControl(TALLALORPersonCntrl cntrl)
		{
			if(null==cntrl)return false;
			FRNMLMPerson person		=	cntrl.person;
			if(null==person)return false;
			FRNMLMBasePerson father	=	person.father;
			if(null==father)return false;
			ArrayList children		=	father.getDirectChildren();
			if(null==children)return false;
			if(0==children.Count)return false;
			if(person!=children[0])return false;
			return true;
		}

		/// <summary>
		/// Returns the X that centers cntrl over the span from its first to its last child, or -1
		/// when it has none. With the first child at 100, the last at 300 with width 80 and a
		/// parent of width 120: (380-100)/2 - 60 + 100 = 180, whose center 240 is the span's
		/// center.
		/// </summary>
		private int getRelativeLocationFromChildren(TALLALORPersonCntrl cntrl)
		{
			if(null==cntrl)return -1;
			ArrayList children	=	getDirectChildrenControls(cntrl);
			if(null==children)return -1;
			if(0>=children.Count)return -1;

			Control firstChild	=	(Control)children[0];
			Control lastChild	=	(Control)children[children.Count-1];
			int newX			=	(lastChild.Location.X + lastChild.Width - firstChild.Location.X)/2;
			newX				=	newX - cntrl.Width/2 + firstChild.Location.X;
			return newX;
		}

		/// <summary>
		/// Highest person level plus one, so levels 0..2 give 3. Returns 0 when no list exists and
		/// 1 for an empty list.
		/// </summary>
		private int getNumLevels()
		{
			if(null==_personControls)return 0;
			int level		=	0;
			foreach(TALLALORPersonCntrl Cntrl in _personControls)
			{
				if(level>Cntrl.person.level)continue;
				level		=	Cntrl.person.level;
			}
			return level+1;
		}

		/// <summary>
		/// The index is 1-based: index n returns the controls of person level n-1 in list order.
		/// Returns null for an index of 0 or below, and an empty list for a level with no members.
		/// </summary>
		private ArrayList getPersonalControls(int index)
		{
			if(0>=index)return null;
			if(null==_personControls)return null;
			ArrayList lst		=	new ArrayList();
			foreach(TALLALORPersonCntrl Cntrl in _personControls)
			{
				if(index-1!=Cntrl.person.level)continue;
				lst.Add(Cntrl);
			}
			return lst;
		}

		private void drawLines(Graphics gps, TALLALORPersonCntrl cntrl)
		{
			if(null==cntrl)return;
			ArrayList children		=	getDirectChildrenControls(cntrl);
			if(null==children)return;
			int count				=	children.Count;
			if(0>=count)return;
			
			// draw the dady's line
			Point p1				=	new Point(cntrl.Location.X+cntrl.Width/2, cntrl.Location.Y+cntrl.Height);
			Point p2				=	new Point(p1.X, p1.Y+_YSpacing/2);
			// The root's stub is a full _YSpacing long; other parents' stubs are half that.
			if(0==cntrl.person.level)p2	=	new Point(p1.X, p1.Y+_YSpacing);
			Pen pen					=	Pens.Black;
			gps.DrawLine(pen, p1, p2);

			// draw the children's lines
			Point p3				=	new Point(-1, -1);
			foreach(TALLALORPersonCntrl child in children)
			{
				Point p4	=	new Point(child.Location.X+child.Width/2, child.Location.Y);
				Point p5	=	new Point(p4.X, p4.Y-_YSpacing/2);
				// -1 marks that no child stub has been chosen yet. The joining segment goes to the
				// child stub nearest the parent's stub in X.
				if(-1==p3.X)p3			=	p5;
				else
				{
					if(Math.Abs(p2.X-p5.X) < Math.Abs(p3.X-p2.X))p3		=	p5;
				}
				gps.DrawLine(pen, p4,p5);
			}
			if(p3!=p2)gps.DrawLine(pen, p3, p2);
			
			// draw the parallel children's line
			if(1>=count)return;
			TALLALORPersonCntrl firstChild		=	(TALLALORPersonCntrl)children[0];
			TALLALORPersonCntrl lastChild		=	(TALLALORPersonCntrl)children[count-1];
			if(null==firstChild || null==lastChild)return;
			Point p6						=	new Point(firstChild.Location.X+firstChild.Width/2, firstChild.Location.Y-_YSpacing/2);
			Point p7						=	new Point(lastChild.Location.X+lastChild.Width/2, lastChild.Location.Y-_YSpacing/2);
			gps.DrawLine(pen, p6, p7);
		}

		// printing version
		private void printLines(Graphics gps, TALLALORPersonCntrl cntrl, int offsetX, int offsetY, int pageWidth)
		{
			if(null==cntrl)return;

			Pen pen					=	Pens.Black;

			// Each non-root control draws its own stub and a run to its father's center, so a
			// child's link is drawn on the page where the child is printed.
			if(0!=cntrl.person.level)
			{
				Point p1				=	new Point(cntrl.Location.X+cntrl.Width/2+offsetX, cntrl.Location.Y+offsetY);
				Point p2				=	new Point(p1.X, p1.Y-_YSpacing/2);
				gps.DrawLine(pen, p1, p2);

				TALLALORPersonCntrl fatherCntrl		=	getPersonalControl((FRNMLMPerson)cntrl.person.father);
				if(null!=fatherCntrl)
				{
					p1				=	new Point(fatherCntrl.Location.X+fatherCntrl.Width/2+offsetX, p2.Y);
					gps.DrawLine(pen, p1, p2);
				}
			}
			

			ArrayList children		=	getDirectChildrenControls(cntrl);
			if(null==children)return;
			int count				=	children.Count;
			if(0>=count)return;
			
			// draw the dady's line
			Point p3				=	new Point(cntrl.Location.X+cntrl.Width/2+offsetX, cntrl.Location.Y+cntrl.Height+offsetY);
			Point p4				=	new Point(p3.X, p3.Y+_YSpacing/2);
			if(0==cntrl.person.level)p4	=	new Point(p3.X, p3.Y+_YSpacing);
			gps.DrawLine(pen, p3, p4);

			// draw the children's lines
			Point p5				=	new Point(-1, -1);
			foreach(TALLALORPersonCntrl child in children)
			{
				Point p6	=	new Point(child.Location.X+child.Width/2+offsetX, child.Location.Y+offsetY);
				Point p7	=	new Point(p6.X, p6.Y-_YSpacing/2);
				if(-1==p5.X)p5			=	p7;
				else
				{
					if(Math.Abs(p4.X-p7.X) < Math.Abs(p5.X-p4.X))p5		=	p7;
				}
				gps.DrawLine(pen, p6,p7);
			}
			if(p5!=p4)gps.DrawLine(pen, p5, p4);
			
			// draw the parallel children's line
			if(1>=count)return;
			TALLALORPersonCntrl firstChild		=	(TALLALORPersonCntrl)children[0];
			TALLALORPersonCntrl lastChild		=	(TALLALORPersonCntrl)children[count-1];
			if(null==firstChild || null==lastChild)return;
			Point p8						=	new Point(firstChild.Location.X+firstChild.Width/2+offsetX, firstChild.Location.Y-_YSpacing/2+offsetY);
			Point p9						=	new Point(lastChild.Location.X+lastChild.Width/2+offsetX, lastChild.Location.Y-_YSpacing/2+offsetY);
			gps.DrawLine(pen, p8, p9);
		}


		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint(pe);
			Graphics gps		=	pe.Graphics;

			// beginning to draw all lines
			if(null!=_personControls)
			{
				// Connectors are drawn on the panel surface beneath the child controls.
				// locateControls invalidates the panel so they follow a relayout.
				foreach(TALLALORPersonCntrl cntrl in _personControls)drawLines(gps, cntrl);
			}
		}

		private ArrayList getDirectChildrenControls(TALLALORPersonCntrl cntrl)
		{
			if(null==cntrl)return null;
			FRNMLMPerson person				=	cntrl.person;
			if(null==person)return null;
			ArrayList children				=	null;
			foreach(TALLALORPersonCntrl PCntrl in _personControls)
			{
				if(null==PCntrl.person)continue;
				if(null==PCntrl.person.father)continue;
				if(person==PCntrl.person.father)
				{
					if(null==children)children	=	new ArrayList();
					children.Add(PCntrl);
				}
			}
			return children;
		}

		public ArrayList getAllChildrenControl(TALLALORPersonCntrl pCntrl)
		{
			if(null==pCntrl)return null;
			FRNMLMPerson person				=	pCntrl.person;
			if(null==person)return null;
			ArrayList children				=	person.getAllChildren();
			if(null==children)return null;
			ArrayList childCntrls			=	null;

			foreach(FRNMLMPerson child in children)
			{
				if(null==childCntrls)childCntrls	=	new ArrayList();
				childCntrls.Add(getPersonalControl(child));
			}
			return childCntrls;
		}

		private TALLALORPersonCntrl getPersonalControl(FRNMLMPerson thePer)
		{
			if(null==thePer)return null;
			if(null==_personControls)return null;
			foreach(TALLALORPersonCntrl Cntrl in _personControls)
			{
				if(thePer==Cntrl.person)return Cntrl;
			}
			return null;
		}
		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// FRNMLMPersonPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Name = "FRNMLMPersonPanel";
			this.Size = new System.Drawing.Size(285, 328);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
