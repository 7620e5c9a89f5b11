/*
 * Draws one person of a TALLALORModel as a card and lets the user edit the tree around that
 * person. The constructor subscribes to the person's and level's change events, and a change
 * repaints the card and rebuilds its tooltip. A right-click builds a fresh context menu whose
 * items hand the person and model to command objects. Hovering highlights this card and every
 * descendant card that the parent panel reports. paint_print does all the drawing and takes an
 * origin, so callers other than OnPaint can render the card at an offset. Dispose detaches the
 * event handlers.
 */
using System;

using AldeZo;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace VELVEFEN
{
    public class TALLALORPersonCntrl : Control
    {
        #region Member Variables
        /// <summary>
        /// The person shown, set once in the constructor and read by every paint, menu and tooltip
        /// path.
        /// </summary>
        private FRNMLMPerson _person = null;
        /// <summary>
        /// Level looked up from the model by the person's level index; null selects the root layout
        /// in paintLevel0, a larger control size and no level subscription.
        /// </summary>
        private FRNMLMLevel _level = null;
        private Font _cfont = new Font("Arial", 9, FontStyle.Bold);
        private Font _csmallfont = new Font("Arial", 8, FontStyle.Bold);
        /// <summary>
        /// Brushes.Green is a shared system brush, so Dispose frees only the two fonts created
        /// here.
        /// </summary>
        private Brush _fontBrush = Brushes.Green;
        /// <summary>
        /// Pixel inset from the origin for each text line in the non-FRN layout.
        /// </summary>
        private int _margin = 5;
        /// <summary>
        /// Background bitmap, chosen by flag state and hover state; it is drawn only in the non-FRN
        /// layout and only when paint_print gets printImage true.
        /// </summary>
        private Bitmap _currentBM = null;
        private ToolTip _tp = null;
        /// <summary>
        /// Cached tooltip text, rebuilt by setToolTip and applied again on every MouseEnter.
        /// </summary>
        private string _ttp = "";
        private TALLALORModel _model = null;
        /// <summary>
        /// Only stored and exposed through the located property here.
        /// </summary>
        private bool _located = false;
        private System.ComponentModel.IContainer components = null;
        #endregion

        /// <summary>
        /// The person and model are stored before any handler is attached, because every handler
        /// below reads them.
        /// </summary>
        public TALLALORPersonCntrl(FRNMLMPerson per, TALLALORModel mdl)
        {
            _person = per;
            _model = mdl;

            InitializeComponent();
            this.MouseEnter += new System.EventHandler(this.TALLALORPersonCntrl_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.TALLALORPersonCntrl_MouseLeave);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.TALLALORPersonCntrl_MouseDoubleClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TALLALORPersonCntrl_MouseDown);

            if (null != _person)
            {
                // Both person events go to the same handler, so an edit to the person or a
                // downline change refreshes the bitmap, the tooltip and the paint.
                _person.modifiedCB += new FRNMLMBasePerson.modifiedHandler(personOrLevel_modifiedCB);
                _person.downLineModifiedCB += new FRNMLMPerson.downLineModifiedHandler(personOrLevel_modifiedCB);
                // The tooltip exists only when there is a person; setToolTip returns at once when
                // it is null.
                _tp = new ToolTip();
                setToolTip();
            }

            // The size depends on both the model version and whether a level exists: FRN gives
            // 200x85 with a level and 200x140 without, non-FRN gives 120x120 and 400x200, the
            // larger sizes fitting the fixed offsets in paintLevel0.
            _level = _model.getLevelAt(_person.level);
            if (true == _model.isFRNversion)
            {
                if (null != _level)
                {
                    this.Size = new System.Drawing.Size(200, 85);
                    // Subscribed only when the level exists; Dispose checks the same condition
                    // before unsubscribing.
                    _level.modifiedCB += new FRNMLMBasePerson.modifiedHandler(personOrLevel_modifiedCB);
                }
                else this.Size = new System.Drawing.Size(200, 140);
            }
            else
            {
                if (null != _level)
                {
                    this.Size = new System.Drawing.Size(120, 120);
                    _level.modifiedCB += new FRNMLMBasePerson.modifiedHandler(personOrLevel_modifiedCB);
                }
                else this.Size = new System.Drawing.Size(400, 200);
            }

            // The card starts with the plain, unhovered bitmap for the current flag state.
            if (true == _person.isFlagged) _currentBM = _model.postitFlagedBM;
            else _currentBM = _model.postitBM;
        }

        /// <summary>
        /// Shared by the person, downline and level events; it always picks the plain bitmap even
        /// if the mouse is over the card, and the next MouseEnter picks the hover bitmap again.
        /// </summary>
        private void personOrLevel_modifiedCB(object obj, System.EventArgs e)
        {
            if (true == _person.isFlagged) _currentBM = _model.postitFlagedBM;
            else _currentBM = _model.postitBM;

            setToolTip();
            Invalidate();
        }

        private void setToolTip()
        {
            if (null == _tp) return;

            // The date of birth is always the first line; each later field is appended on its own
            // line only when non-empty, and each of those strings must be non-null because Length
            // is read directly.
            _ttp = "DOB: " + _person.dob.ToShortDateString();

            if (0 < _person.city.Length) _ttp += "\nCity: " + _person.city;
            if (0 < _person.state.Length) _ttp += "\nState: " + _person.state;
            if (0 < _person.phone.Length) _ttp += "\nPhone: " + _person.phone;
            if (0 < _person.email.Length) _ttp += "\nEmail: " + _person.email;

            if (0 < _ttp.Length) _tp.SetToolTip(this, _ttp);
        }

        /// <summary>
        /// The menu is rebuilt on every right-click so the enabled states reflect the model at that
        /// moment; the previous menu is disposed first.
        /// </summary>
        private void TALLALORPersonCntrl_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            System.Windows.Forms.MenuItem insertmemberMenu, deleteMenu, deleteMemMenu, cutMenu, cutMemMenu, pasteMenu;

            if (System.Windows.Forms.MouseButtons.Right != e.Button) return;
            if (null == _person) return;

            if (null != this.ContextMenu) this.ContextMenu.Dispose();
            this.ContextMenu = new System.Windows.Forms.ContextMenu();
            insertmemberMenu = new System.Windows.Forms.MenuItem();
            insertmemberMenu.Text = "&Insert member";
            this.ContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { insertmemberMenu });
            insertmemberMenu.Click += new System.EventHandler(insertmemberMenu_Click);
            // Insert creates a person at level + 1, so it is disabled once this person sits at the
            // level number equal to the model's levelCount.
            if (_model.levelCount == _person.level) insertmemberMenu.Enabled = false;

            this.ContextMenu.MenuItems.Add("-");
            deleteMenu = new System.Windows.Forms.MenuItem();
            deleteMenu.Text = "&Delete";
            this.ContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { deleteMenu });
            deleteMenu.Click += new System.EventHandler(deleteMenu_Click);
            // Level 0 is the root card, which cannot be deleted; the cut items below are likewise
            // left out for it.
            if (0 == _person.level) deleteMenu.Enabled = false;

            deleteMemMenu = new System.Windows.Forms.MenuItem();
            deleteMemMenu.Text = "Delete &all members";
            this.ContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { deleteMemMenu });
            deleteMemMenu.Click += new System.EventHandler(deleteMemMenu_Click);
            // With no children there is nothing for "Delete all members" to remove.
            if (0 >= _person.childCount) deleteMemMenu.Enabled = false;

            this.ContextMenu.MenuItems.Add("-");
            // Cut appears only for non-root persons, and "Cut all members" only when there are
            // children; the trailing separator keeps Paste in its own group.
            if (0 != _person.level)
            {
                cutMenu = new System.Windows.Forms.MenuItem();
                cutMenu.Text = "&Cut";
                this.ContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { cutMenu });
                cutMenu.Click += new System.EventHandler(cutMenu_Click);
                if (0 < _person.childCount)
                {
                    cutMemMenu = new System.Windows.Forms.MenuItem();
                    cutMemMenu.Text = "Cut all &members";
                    this.ContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { cutMemMenu });
                    cutMemMenu.Click += new System.EventHandler(cutMemMenu_Click);
                }
                this.ContextMenu.MenuItems.Add("-");
            }
            pasteMenu = new System.Windows.Forms.MenuItem();
            pasteMenu.Text = "&Paste";
            this.ContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { pasteMenu });
            pasteMenu.Click += new System.EventHandler(pasteMenu_Click);
            // Paste stays visible but is greyed out while the model's clipboard is empty.
            if (true == _model.isClipboardEmpty) pasteMenu.Enabled = false;
        }

        #region Menu Items
        /// <summary>
        /// A new, unattached person is created at the next level down and opened in the edit
        /// command; it joins the model only if the command later raises okPressed.
        /// </summary>
        private void insertmemberMenu_Click(object sender, System.EventArgs e)
        {
            FRNMLMLevel lvl = _model.getLevelAt(_person.level + 1);
            FRNMLMPerson person = new FRNMLMPerson(lvl);

            TalmeRex.FRNMLMPersonCmd cmd = new TalmeRex.FRNMLMPersonCmd(person, _model);
            cmd.okPressedCB += new TalmeRex.FRNMLMPersonCmd.okPressedHandler(cmd_okPressedCB);
            cmd.execute();
        }

        /// <summary>
        /// Adds the edited person to the model as a child of this card's person; a null sender or
        /// model ends the call without a change.
        /// </summary>
        private void cmd_okPressedCB(object obj, EventArgs e)
        {
            FRNMLMPerson p = (FRNMLMPerson)obj;
            if (null == p || null == _model) return;
            _model.addPerson(p, _person);
        }

        /// <summary>
        /// The cut, paste and delete commands all receive the person property, which is the same
        /// object as _person.
        /// </summary>
        private void cutMenu_Click(object sender, System.EventArgs e)
        {
            TalmeRex.TALLALORPersonCut cmd = new TalmeRex.TALLALORPersonCut(person, _model);
            cmd.execute();
        }

        private void cutMemMenu_Click(object sender, System.EventArgs e)
        {
            TalmeRex.TALLALORPersonChildrenCut cmd = new TalmeRex.TALLALORPersonChildrenCut(person, _model);
            cmd.execute();
        }

        private void pasteMenu_Click(object sender, System.EventArgs e)
        {
            TalmeRex.TALLALORPersonPaste cmd = new TalmeRex.TALLALORPersonPaste(person, _model);
            cmd.execute();
        }

        private void deleteMemMenu_Click(object sender, System.EventArgs e)
        {
            TalmeRex.TALLALORPersonAllChildrenDelete cmd = new TalmeRex.TALLALORPersonAllChildrenDelete(person, _model);
            cmd.execute();
        }

        private void deleteMenu_Click(object sender, System.EventArgs e)
        {
            TalmeRex.TALLALORPersonDelete cmd = new TalmeRex.TALLALORPersonDelete(person, _model);
            cmd.execute();
        }
        #endregion

        /// <summary>
        /// A double-click with any button opens the edit command on the existing person, not on a
        /// copy.
        /// </summary>
        private void TALLALORPersonCntrl_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            TalmeRex.FRNMLMPersonCmd cmd = new TalmeRex.FRNMLMPersonCmd(_person, _model);
            cmd.execute();
        }

        /// <summary>
        /// The root card keeps its bitmap; other cards go back to the plain variant, and all
        /// descendants are unhighlighted too.
        /// </summary>
        private void TALLALORPersonCntrl_MouseLeave(object sender, System.EventArgs e)
        {
            if (null != _level)
            {
                if (true == _person.isFlagged) _currentBM = _model.postitFlagedBM;
                else _currentBM = _model.postitBM;
            }

            Invalidate();
            changeAllChildrenBackImage(false);
        }

        /// <summary>
        /// The "WM" bitmaps are the hover variants; the cached tooltip is applied again before the
        /// repaint.
        /// </summary>
        private void TALLALORPersonCntrl_MouseEnter(object sender, System.EventArgs e)
        {
            if (null != _level)
            {
                if (true == _person.isFlagged) _currentBM = _model.postitWMFlagedBM;
                else _currentBM = _model.postitWMBM;
            }

            if (null != _tp) _tp.SetToolTip(this, _ttp);

            Invalidate();
            changeAllChildrenBackImage(true);
        }

        /// <summary>
        /// The parent must be an FRNMLMPersonPanel, or the cast throws; with no parent or no list
        /// the call does nothing, and each list entry must be a TALLALORPersonCntrl for the foreach
        /// cast to succeed.
        /// </summary>
        private void changeAllChildrenBackImage(bool flg)
        {
            FRNMLMPersonPanel panel = (FRNMLMPersonPanel)this.Parent;
            System.Collections.ArrayList al = null;
            if (null != panel) al = panel.getAllChildrenControl(this);
            if (null == al) return;
            foreach (TALLALORPersonCntrl cntrl in al) cntrl.hilight(flg);
        }

        /// <summary>
        /// Unlike the mouse handlers, this sets the bitmap without checking _level, so the panel
        /// can highlight any card it returns.
        /// </summary>
        public void hilight(bool flg)
        {
            if (true == flg)
            {
                if (true == _person.isFlagged) _currentBM = _model.postitWMFlagedBM;
                else _currentBM = _model.postitWMBM;
            }
            else
            {
                if (true == _person.isFlagged) _currentBM = _model.postitFlagedBM;
                else _currentBM = _model.postitBM;
            }
            Invalidate();
        }

        /// <summary>
        /// Screen painting draws at the control's own top-left corner and includes the background
        /// bitmap.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);

            Graphics gps = pe.Graphics;
            Point p = new System.Drawing.Point(0, 0);

            paint_print(gps, p, true);
        }

        /// <summary>
        /// Every coordinate is offset by origin, so the same code can draw onto another Graphics at
        /// a chosen position; printImage affects only the non-FRN background.
        /// </summary>
        public void paint_print(Graphics gps, System.Drawing.Point origin, bool printImage)
        {
            int lineCount = 1;
            uint fontHeight = 10;
            String str;
            SizeF strsize;

            int imageHeight, imageWidth;
            String imageName, imageTitle, netTitle;
            uint imageNameWidth;

            if (null == gps) return;

            if (null == _level)
            {
                paintLevel0(gps, origin);
                return;
            }

            if (false == _model.isFRNversion)
            {
                lineCount = 1;

                // get the font height
                strsize = gps.MeasureString("ABCD", _cfont);
                // Each line is drawn at margin + fontHeight * (lineCount - 1); with fontHeight 14
                // and margin 5, the lines fall at y offsets 5, 19, 33 and so on.
                fontHeight = (uint)strsize.Height;

                if (_currentBM != null && true == printImage)
                {
                    gps.DrawImage(_currentBM, origin.X, origin.Y);
                }

                gps.DrawString(_person.name, _cfont, _fontBrush, origin.X + _margin, origin.Y + _margin + fontHeight * (lineCount - 1));
                lineCount++;

                gps.DrawString(_level.name, _cfont, _fontBrush, origin.X + _margin, origin.Y + _margin + fontHeight * (lineCount - 1));
                lineCount++;

                float percent = _person.percentage;
                str = percent.ToString() + "% ";
                // A net person gets an extra "Net:" line, so the card has five text lines instead
                // of four.
                if (true == _person.isGross) str += "Gross to You";
                else str += "Net to You";
                gps.DrawString(str, _cfont, _fontBrush, origin.X + _margin, origin.Y + _margin + fontHeight * (lineCount - 1));
                lineCount++;

                if (false == _person.isGross)
                {
                    str = "Net: ";
                    percent = _person.netPercentage;
                    str += percent.ToString() + "% Gross";
                    gps.DrawString(str, _cfont, _fontBrush, origin.X + _margin, origin.Y + _margin + fontHeight * (lineCount - 1));
                    lineCount++;
                }

                str = "Sales: ";
                double money = _person.sales;
                str += money.ToString();
                gps.DrawString(str, _cfont, _fontBrush, origin.X + _margin, origin.Y + _margin + fontHeight * (lineCount - 1));
                lineCount++;
            }
            else
            {
                // These defaults hold when the sex is neither female nor male: no portrait is
                // drawn and the text starts 15 pixels from the origin.
                imageHeight = 60;
                imageWidth = 10;
                imageTitle = "";

                if (FRNMLMPerson.Sex.SEX_FEMALE == _person.sex)
                {
                    gps.DrawImage(_model.femaleBM, origin.X + 5, origin.Y + 5);
                    imageHeight = _model.femaleBM.Height;
                    imageWidth = _model.femaleBM.Width;
                    imageTitle = "Her ";
                }
                else if (FRNMLMPerson.Sex.SEX_MALE == _person.sex)
                {
                    gps.DrawImage(_model.maleBM, origin.X + 5, origin.Y + 5);
                    imageHeight = _model.maleBM.Height;
                    imageWidth = _model.maleBM.Width;
                    imageTitle = "His ";
                }
                gps.DrawString(_level.name, _cfont, _fontBrush, origin.X + imageWidth + 5, origin.Y + 5);

                // calculate percentage
                imageName = " % Gross";
                netTitle = "";
                if (false == _person.isGross)
                {
                    imageName = " % Net";
                    netTitle = "Net=" + _person.netPercentage.ToString() + " % Gross";
                }
                gps.DrawString(_person.percentage.ToString() + imageName, _cfont, _fontBrush, origin.X + imageWidth + 5, origin.Y + 20);
                // For a gross person netTitle is empty, so this draws nothing visible.
                gps.DrawString(netTitle, _csmallfont, _fontBrush, origin.X + imageWidth + 5, origin.Y + 35);
                str = imageTitle + "Sales: " + _person.sales.ToString();
                gps.DrawString(str, _cfont, _fontBrush, origin.X + imageWidth + 5, origin.Y + 30 + 20);

                // calculate with to center the image text
                strsize = gps.MeasureString(_person.name, _cfont);
                imageNameWidth = (uint)strsize.Width;
                // The name is centred on the control width below the portrait; with a width of 200
                // and a name 80 wide it starts at origin.X + 60.
                gps.DrawString(_person.name, _cfont, _fontBrush, origin.X + this.Width / 2 - imageNameWidth / 2, imageHeight + origin.Y + 5);
            }
        }

        /// <summary>
        /// Draws the root card, at fixed pixel positions chosen to match the check or capstone
        /// background image.
        /// </summary>
        private void paintLevel0(Graphics gps, System.Drawing.Point origin)
        {
            uint imageNameWidth;
            int imageHeight, imageWidth;
            string msg;

            if (null == gps) return;

            if (false == _model.isFRNversion)
            {
                gps.DrawImage(_model.blankChkBM, origin.X, origin.Y);
                gps.DrawString(_person.name, _cfont, _fontBrush, origin.X + 145, origin.Y + 95);
                gps.DrawString(_person.downLine.ToString(), _cfont, _fontBrush, origin.X + 285, origin.Y + 92);
            }
            else
            {
                gps.DrawImage(_model.capstoneBM, origin.X, origin.Y);

                imageHeight = 25; // this is the message height
                if (FRNMLMPerson.Sex.SEX_FEMALE == _person.sex)
                {
                    // The portrait is centred horizontally; with a width of 200 and a bitmap 50
                    // wide it is drawn at origin.X + 75.
                    imageWidth = this.Width / 2 - _model.femaleBM.Width / 2;
                    gps.DrawImage(_model.femaleBM, origin.X + imageWidth, origin.Y + 40);
                    imageHeight = _model.femaleBM.Height;
                }
                else if (FRNMLMPerson.Sex.SEX_MALE == _person.sex)
                {
                    imageWidth = this.Width / 2 - _model.maleBM.Width / 2;
                    gps.DrawImage(_model.maleBM, origin.X + imageWidth, origin.Y + 40);
                    imageHeight = _model.maleBM.Height;
                }

                // calculate with to center the image text
                imageNameWidth = (uint)gps.MeasureString(_person.name, _cfont).Width;
                gps.DrawString(_person.name, _cfont, _fontBrush, origin.X + this.Width / 2 - imageNameWidth / 2, origin.Y + 100);

                msg = "Downline Comm: " + _person.downLine.ToString();
                imageNameWidth = (uint)gps.MeasureString(msg, _cfont).Width;
                gps.DrawString(msg, _cfont, _fontBrush, origin.X + this.Width / 2 - imageNameWidth / 2, origin.Y + 117);
            }
        }

        /// <summary>
        /// Exposes the shown person; the menu commands read it.
        /// </summary>
        public FRNMLMPerson person { get { return _person; } }
        public bool located { get { return _located; } set { _located = value; } }

        /// <summary>
        /// Fonts and the tooltip are owned by this control and freed here, while the person and
        /// level stay with the model.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                // the person and the level live on in the model: let them no longer call this control
                if (null != _person)
                {
                    // Removing with a new delegate works because delegates match on target and
                    // method, so this detaches the instance added in the constructor.
                    _person.modifiedCB -= new FRNMLMBasePerson.modifiedHandler(personOrLevel_modifiedCB);
                    _person.downLineModifiedCB -= new FRNMLMPerson.downLineModifiedHandler(personOrLevel_modifiedCB);
                }
                if (null != _level) _level.modifiedCB -= new FRNMLMBasePerson.modifiedHandler(personOrLevel_modifiedCB);
                if (null != _tp) _tp.Dispose();
                if (null != this.ContextMenu) this.ContextMenu.Dispose();
                _cfont.Dispose();
                _csmallfont.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
