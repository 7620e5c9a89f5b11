/*
 * Draws one tab header: a slanted-corner outline, a gradient over its top half, and its page's
 * Name as a centred caption that is bold when active. The tab control creates one header per page,
 * sets its border brush and links it to its left neighbour. Setting isActive also sets that
 * neighbour's isNextActive and repaints it, so the neighbour's right edge slants in toward the
 * active tab. Every paint rebuilds the outline from the current size and these two flags.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;


namespace TalbeNor
{
    internal class TALLALORTabHeader : System.Windows.Forms.Control
    {
      #region Private Members
         /// <summary>
         /// The page this header selects; the header draws the page's Name as its caption.
         /// </summary>
         private System.Windows.Forms.Control _pageControl = null;
         private GraphicsPath _regionPath = new GraphicsPath();
         private GraphicsPath _borderPath = new GraphicsPath();
         private List<PointF> _rPoints = new List<PointF>();
         /// <summary>
         /// Points of the drawn border, rebuilt at every paint.
         /// </summary>
         private List<PointF> _dPoints = new List<PointF>();
         private Font _cfont = new Font("Arial", 8);
         private Font _cboldfont = new Font("Arial", 8, FontStyle.Bold);

         private Brush _brush = Brushes.Black;
         private Brush _fontBrush = Brushes.Black;

         private bool _isActive = false;
         
         /// <summary>
         /// The left neighbour. It is null for the first header, and only that header draws its
         /// left side down to the bottom.
         /// </summary>
         private TALLALORTabHeader _prevTHeader = null;
         /// <summary>
         /// Set by the header to the right when that header becomes active or inactive.
         /// </summary>
         private bool _isNextActive = false;
         #endregion

        private IContainer components = null;



        /// <summary>
        /// A null control returns early, which skips InitializeComponent and the resize hookup;
        /// such a header draws no caption.
        /// </summary>
        public TALLALORTabHeader(System.Windows.Forms.Control cntrl)
        {
            if (null == cntrl)
                return;

            _pageControl = cntrl;
            InitializeComponent();
            
            this.Resize += new EventHandler(TALLALORTabPage_Resize);
        }

        public System.Windows.Forms.Control tabPageControl
        {
            get {
                return _pageControl;
            }
        }

        /// <summary>
        /// Only invalidates, because the outline is rebuilt in OnPaint and the new size takes
        /// effect at the next paint.
        /// </summary>
        private void TALLALORTabPage_Resize(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);

            // the tab is drawn on the control's own background: no Region, for under Mono a header
            // whose Region is set again at its next paint is not drawn any more
            createPath();

            Graphics g = pe.Graphics;

            // fill a gradient brush in the region
            Rectangle rect = new Rectangle(0,0, this.Width, this.Height/2);
            // Fades from light blue at the top to the control's own background colour at half
            // height.
            LinearGradientBrush gb = new LinearGradientBrush(rect, Color.LightBlue, this.BackColor, LinearGradientMode.Vertical);

            g.FillRectangle(gb, rect);
            gb.Dispose();

            if(null != _borderPath)
            {
                Pen pen = new Pen(_brush, 1);
                g.DrawPath(pen, _borderPath);
                pen.Dispose();
            }

            if (null != _pageControl)
            {
                // The measured caption width is truncated to whole pixels.
                uint tWidth = (uint)(g.MeasureString(_pageControl.Name, _cfont).Width);

                int x = 0;
                // Centres the caption, and text wider than the header starts at x = 0. Example: a
                // width of 90 with a measured width of 40 gives x = 45 - 20 = 25.
                if (Width > tWidth)
                    x = (int)(Width / 2 - (tWidth/2)) ;


                if (_isActive)
                    g.DrawString(_pageControl.Name, _cboldfont, _fontBrush, x, 5);
                else
                    g.DrawString(_pageControl.Name, _cfont, _fontBrush, x, 5);
            }
        }


        /// <summary>
        /// Rebuilds both point lists from the current size. Example at 90 by 25: Height / 2.5 = 10,
        /// so the border runs through (0,12), (1,11), (9,3), (15,1), (89,1) and (89,13). That gives
        /// a slanted top-left corner and a square top-right corner, with the points set one pixel
        /// in so the 1-pixel pen stays inside the control.
        /// </summary>
        private void createPath()
        {
            _regionPath.Reset();
            _borderPath.Reset();
            _rPoints.RemoveRange(0, _rPoints.Count);
            _dPoints.RemoveRange(0, _dPoints.Count);

            // Only the first header starts at the bottom-left. The others begin at the corner,
            // where the previous header's right edge already runs.
            if (null == _prevTHeader)
            {
                _dPoints.Add(new PointF(0, Height - 1));
            }

            PointF oP = new PointF(0, (float)(Height / 2.5));
            _rPoints.Add(oP);
            _dPoints.Add(new PointF(oP.X, oP.Y + 2));
            _dPoints.Add(new PointF(oP.X + 1, oP.Y + 1));

            PointF tP = new PointF(8, 2);
            _rPoints.Add(tP);
            _dPoints.Add(new PointF(tP.X + 1, tP.Y + 1));

            PointF tP2 = new PointF(14, 0);
            _rPoints.Add(tP2);
            _dPoints.Add(new PointF(tP2.X + 1, tP2.Y + 1));

            _rPoints.Add(new PointF(Width, 0));
            _dPoints.Add(new PointF(Width - 1, 1));

            PointF wP = new PointF(Width, oP.Y + 3);
            _rPoints.Add(wP);
            _dPoints.Add(new PointF(wP.X - 1, wP.Y));

            // When the right neighbour is active, the right edge cuts diagonally in to (Width -
            // 13, Height), for example (77, 25) then (77, 24) at a width of 90; otherwise it drops
            // straight to (89, 24).
            if (_isNextActive)
            {
                PointF hP1 = new PointF(Width - 13, Height);
                _rPoints.Add(hP1);
                _dPoints.Add(new PointF(hP1.X, hP1.Y));
                _dPoints.Add(new PointF(hP1.X, hP1.Y - 1));
            }
            else
            {
                PointF gP = new PointF(Width, Height);
                _rPoints.Add(gP);
                _dPoints.Add(new PointF(gP.X - 1, gP.Y - 1));
            }

            _rPoints.Add(new PointF(0, Height));

            // An inactive header closes along its bottom at Height - 1, while the active one
            // leaves its bottom open so it joins the page area below.
            if (!_isActive)
                _dPoints.Add(new PointF(0, Height - 1));

            if (_rPoints.Count > 1)
                _regionPath.AddLines(_rPoints.ToArray());

            // AddLines needs at least two points.
            if (_dPoints.Count > 1)
                _borderPath.AddLines(_dPoints.ToArray());
        }

        public bool isActive
        {
            // Also updates the left neighbour and repaints it, because that neighbour's right edge
            // depends on this header's state.
            set
            {
                _isActive = value;

                if (null != _prevTHeader)
                {
                    _prevTHeader.isNextActive = value;
                    _prevTHeader.Invalidate();
                }
            }

            get { return _isActive; }
        }

        public bool isNextActive
        {
            set { _isNextActive = value; }
            get { return _isNextActive; }
        }

        public TALLALORTabHeader prevTabHeader
        {
            set {_prevTHeader = value;}
        }

        /// <summary>
        /// Pen colour for the border; the tab control passes the same brush it uses for the page
        /// border.
        /// </summary>
        public Brush brush
        {
            set { _brush = value; }
        }


        #region Windows Form Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

    }
}
