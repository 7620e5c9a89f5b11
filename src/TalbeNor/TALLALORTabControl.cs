/*
 * Shows one of several page controls at a time, under a row of clickable headers and inside a
 * drawn border. The constructor takes the pages in order, builds one header per page and positions
 * the headers. The first layout event then activates page 0. A header click, or any set of
 * activeTabPage, swaps the shown page in the child controls and fits it to the page area. On
 * resize the headers are relocated, the active page is refitted and the border is repainted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace TalbeNor
{
    public class TALLALORTabControl : System.Windows.Forms.Control
    {
        #region private members
        private System.Collections.ArrayList _tabHeaders = new System.Collections.ArrayList();
        private System.Collections.ArrayList _tabPageControls = null;

        /// <summary>
        /// Horizontal margin to the left of the first header and of the page border; OnPaint also
        /// uses it as the bottom margin of the border.
        /// </summary>
        private int _XSpacing = 10;
        private int _YSpacing = 5;
        /// <summary>
        /// Height of each header; the page area starts below _YSpacing plus this value.
        /// </summary>
        private int _tabHeadY = 25;

        private Control _activeTControl = null;
        private Brush _borderBrush = Brushes.Green;

        /// <summary>
        /// Reused buffer for the border outline, cleared at every paint.
        /// </summary>
        private List<PointF> _bPoints = new List<PointF>();

        /// <summary>
        /// Set after the first layout so that later layouts don't switch back to page 0.
        /// </summary>
        private bool _firstPageActivated = false;
        #endregion

        private IContainer components = null;

        /// <summary>
        /// The list reference is kept as given, and the headers are built from it only here.
        /// </summary>
        public TALLALORTabControl(System.Collections.ArrayList tpCntrls) : base()
        {
            _tabPageControls = tpCntrls;
            InitializeComponent();
            initControls();
            locateControls();

            Resize += new EventHandler(TALLALORTabControl_Resize);
            Layout += new LayoutEventHandler(TALLALORTabControl_Layout);
        }

        private void TALLALORTabControl_Layout(object sender, LayoutEventArgs e)
        {
            if (!_firstPageActivated)
            {
                if (null != _tabPageControls)
                {
                    // With an empty list, no page becomes active.
                    if (_tabPageControls.Count > 0)
                        this.activeTabPage = (Control)_tabPageControls[0];
                }

                _firstPageActivated = true;
            }
        }

        private void TALLALORTabControl_Resize(object sender, EventArgs e)
        {
            locateControls();
            if (null != _activeTControl)
                this.activeTabPage = _activeTControl;   // fit the page to the new size
            // Invalidates so that OnPaint redraws the border for the new width and height.
            Invalidate();
        }

        /// <summary>
        /// Builds one header per page in list order, linking each header to the one before it so
        /// that activating a header can tell its left neighbour to redraw its right edge. A null
        /// list leaves no headers.
        /// </summary>
        private void initControls()
        {
            if (null == _tabPageControls)
                return;

            _tabHeaders.RemoveRange(0, _tabHeaders.Count);

            TALLALORTabHeader prevTHeader = null;

            foreach(Control cntrl in _tabPageControls)
            {
                TALLALORTabHeader th = new TALLALORTabHeader(cntrl);
                th.brush = _borderBrush; 

                th.prevTabHeader = prevTHeader;

                _tabHeaders.Add(th);
                this.Controls.AddRange(new Control[] { th });

                th.Click += new EventHandler(th_Click); 

                prevTHeader = th;
            }
        }

        private void th_Click(object sender, EventArgs e)
        {
            TALLALORTabHeader th = (TALLALORTabHeader)sender;

            if (null == th)
                return;

            this.activeTabPage = th.tabPageControl; 
        }

        /// <summary>
        /// The getter returns the page currently shown. A null value is ignored. Otherwise one pass
        /// over the headers clears every active flag, and at the matching header it removes the old
        /// page from Controls, adds the new page and fits it below the headers. A page with no
        /// header only clears the flags and leaves the current page shown.
        /// </summary>
        public Control activeTabPage
        {
            get { return _activeTControl; }
            set
            {
                Control cntrl = value;
                if (null == cntrl)
                    return;

                foreach (TALLALORTabHeader thead in _tabHeaders)
                {
                    if (thead.isActive)
                    {
                        thead.isActive = false;
                        thead.Invalidate();
                    }

                    if (thead.tabPageControl == cntrl)
                    {
                        if (null != _activeTControl)
                            Controls.Remove(_activeTControl);

                        _activeTControl = cntrl;
                        thead.isActive = true;
                        thead.Invalidate();

                        this.Controls.AddRange(new Control[] { cntrl });

                        // Example: at 292 by 270 the page gets 292 - 30 = 262 for width and 270 -
                        // 25 - 25 = 220 for height. It is placed at (15, 35), just inside the
                        // border.
                        cntrl.Size = new Size(
                            this.Width - 3 * this._XSpacing,
                            this.Height - 5 * this._YSpacing - this._tabHeadY);

                        
                        cntrl.Location = new Point (
                            this._XSpacing + 5,
                            this._YSpacing + this._tabHeadY + 5);
                    }
                }   
            }
        }

        /// <summary>
        /// Splits the width minus both margins evenly, and integer division drops the remainder.
        /// Example: a width of 292 with three headers gives (292 - 20) / 3 = 90 per header, at x =
        /// 10, 100 and 190 and y = 5.
        /// </summary>
        private void locateControls()
        {
            int noOfHeaders = _tabHeaders.Count;

            for(int i=0; i<noOfHeaders; ++i)
            {
                TALLALORTabHeader th = (TALLALORTabHeader)_tabHeaders[i];
                if (null == th)
                    continue;

                th.Size = new Size((Width - 2*_XSpacing)/noOfHeaders, _tabHeadY);

                th.Location = new Point(th.Width * i + _XSpacing, _YSpacing);
            }
        }

        /// <summary>
        /// Draws the page border as an open path down the left side, along the bottom and up the
        /// right side; the headers form the top.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            this.BackColor = Color.AliceBlue;
            base.OnPaint(pe);

            Graphics g = pe.Graphics;

            _bPoints.RemoveRange(0, _bPoints.Count);

            GraphicsPath borderPath = new GraphicsPath();

            _bPoints.Add(new PointF(_XSpacing, _YSpacing + _tabHeadY));
            // The bottom edge uses _XSpacing as its margin, so at a height of 270 it sits at y =
            // 260.
            _bPoints.Add(new PointF(_XSpacing, this.Height - _XSpacing));
            int noOfHeaders = _tabHeaders.Count;

            // Uses the same truncated header width so the right edge lines up with the last
            // header: 90 * 3 + 10 - 1 = 279 for a width of 292.
            int bWidth = ((Width - 2 * _XSpacing) / noOfHeaders) * noOfHeaders + _XSpacing - 1;
            _bPoints.Add(new PointF(bWidth, this.Height - _XSpacing));
            _bPoints.Add(new PointF(bWidth, _YSpacing + _tabHeadY));
            borderPath.AddLines(_bPoints.ToArray());

            Pen pen = new Pen(_borderBrush, 1);
            g.DrawPath(pen, borderPath);
            pen.Dispose();
            borderPath.Dispose();

        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TALLALORTabControl
            // 
            this.Name = "TALLALORTabControl";
            this.Size = new System.Drawing.Size(392, 248);
            this.ResumeLayout(false);

        }

        #endregion
      
    }      
}
