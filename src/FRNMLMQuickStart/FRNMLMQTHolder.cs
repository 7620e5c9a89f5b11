/*
 * Draws one clickable quick start tile, a square picture with the template name centred below it,
 * and hands out its .mlm resource as a stream. The constructor stores the resource name and
 * picture. OnPaint sizes everything from Width, and InitializeComponent fixes the size that this
 * layout relies on.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace FRNMLMQuickStart
{
    // one quick start template: its picture and name; its plan is an embedded .mlm resource
    public class FRNMLMQTHolder : Control
    {
        private string _resourceName = null;
        private Bitmap _image = null;
        private Font _cfont = new Font("Arial", 9, FontStyle.Bold);
        private Brush _fontBrush = Brushes.Green;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The name goes into Text after InitializeComponent, so the layout code cannot overwrite
        /// it, and OnPaint draws it from there.
        /// </summary>
        public FRNMLMQTHolder(string templateName, string resourceName, Bitmap image)
        {
            _resourceName = resourceName;
            _image = image;

            InitializeComponent();
            this.Text = templateName;
        }

        /// <summary>
        /// Each get opens the stream anew from the executing assembly. It is null when no resource
        /// has that name. This class neither keeps nor closes the stream.
        /// </summary>
        public Stream fileStream
        {
            get { return Assembly.GetExecutingAssembly().GetManifestResourceStream(_resourceName); }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);

            Graphics gps = pe.Graphics;
            // The picture fills a square of Width - 10 with a 5 px margin. At the 140 px width
            // that is 130 x 130, covering y 5 to 135. A null picture leaves the square blank.
            if (null != _image)
                gps.DrawImage(_image, 5, 5, Width - 10, Width - 10);

            SizeF strsize = gps.MeasureString(this.Text, _cfont);
            // The text starts at y = Width, so at 140 it sits in the 25 px below the picture,
            // inside the 165 px height. x centres it: a 60 px wide name starts at (140 - 60) / 2 =
            // 40.
            gps.DrawString(this.Text, _cfont, _fontBrush, (Width - strsize.Width) / 2, Width);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Only the font is disposed, because this control created it; Brushes.Green is a
            // shared system brush.
            if (disposing)
                _cfont.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Size = new System.Drawing.Size(140, 165);
        }
    }
}
