/*
 * A read-only, borderless RichTextBox fills this control. It is exposed through richTextBox1 so
 * the caller can put the about text into it.
 */
using System.Windows.Forms;

namespace TalbeNor
{
    public class FRNMLMAboutCntrl : UserControl
    {
        private RichTextBox _richTextBox1 = null;

        public FRNMLMAboutCntrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns the box itself rather than its text, so callers can load or format content
        /// directly.
        /// </summary>
        public RichTextBox richTextBox1
        {
            get { return _richTextBox1; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this._richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // _richTextBox1
            // 
            this._richTextBox1.BackColor = System.Drawing.Color.AliceBlue;
            this._richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._richTextBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._richTextBox1.Name = "_richTextBox1";
            this._richTextBox1.ReadOnly = true;
            this._richTextBox1.TabIndex = 0;
            // 
            // FRNMLMAboutCntrl
            // 
            this.Controls.Add(this._richTextBox1);
            this.Name = "FRNMLMAboutCntrl";
            this.Size = new System.Drawing.Size(150, 150);
            this.ResumeLayout(false);
        }

        #endregion

        private System.ComponentModel.IContainer components = null;
    }
}
