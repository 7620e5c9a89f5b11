/*
 * Shows a tip beside a picture, with a show-at-startup check box and three buttons. Each button's
 * click handler raises its own event if anything subscribed, then closes the dialog, so
 * subscribers run while the form is still open. The caller reads canShowAtStartUp to get the check
 * box state.
 */
using System;
using System.Windows.Forms;

namespace TalmeRex
{
    // the tip of the day
    public class FRNTODDlg : Form
    {
        public FRNTODDlg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns true unless the user unchecked the box, because the designer creates it checked.
        /// </summary>
        public bool canShowAtStartUp()
        {
            return showAtStartUpCheckBox.Checked;
        }

        private void referenceButton_Click(object sender, EventArgs e)
        {
            // Handlers receive this form as the sender and null, not EventArgs.Empty, as the event
            // data.
            if (null != referencePressedCB)
                referencePressedCB(this, null);
            this.Close();
        }

        private void templateButton_Click(object sender, EventArgs e)
        {
            if (null != templatePressedCB)
                templatePressedCB(this, null);
            this.Close();
        }

        /// <summary>
        /// Escape also reaches this handler, because the form's CancelButton is set to this button.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            if (null != CancelPressedCB)
                CancelPressedCB(this, null);
            this.Close();
        }

        public delegate void referencePressedHandler(object obj, EventArgs e);
        public event referencePressedHandler referencePressedCB = null;

        public delegate void templatePressedHandler(object obj, EventArgs e);
        public event templatePressedHandler templatePressedCB = null;

        public delegate void CancelPressedHandler(object obj, EventArgs e);
        public event CancelPressedHandler CancelPressedCB = null;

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
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.tipLabel = new System.Windows.Forms.Label();
            this.showAtStartUpCheckBox = new System.Windows.Forms.CheckBox();
            this.referenceButton = new System.Windows.Forms.Button();
            this.templateButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::VELVEFEN.Properties.Resources.mlm_hotspot;
            this.pictureBox1.Location = new System.Drawing.Point(12, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(120, 120);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // tipLabel
            // 
            this.tipLabel.Location = new System.Drawing.Point(145, 12);
            this.tipLabel.Name = "tipLabel";
            this.tipLabel.Size = new System.Drawing.Size(255, 120);
            this.tipLabel.TabIndex = 1;
            this.tipLabel.Text = "Did you know...\n\nA right click on a level or on a member opens its menu: insert, delete, cut and paste. A double click edits it, and the blank check of the top member shows the downline commission.";
            // 
            // showAtStartUpCheckBox
            // 
            this.showAtStartUpCheckBox.Checked = true;
            this.showAtStartUpCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.showAtStartUpCheckBox.Location = new System.Drawing.Point(12, 145);
            this.showAtStartUpCheckBox.Name = "showAtStartUpCheckBox";
            this.showAtStartUpCheckBox.Size = new System.Drawing.Size(180, 20);
            this.showAtStartUpCheckBox.TabIndex = 2;
            this.showAtStartUpCheckBox.Text = "Show tips at startup";
            // 
            // referenceButton
            // 
            this.referenceButton.Location = new System.Drawing.Point(12, 175);
            this.referenceButton.Name = "referenceButton";
            this.referenceButton.Size = new System.Drawing.Size(120, 23);
            this.referenceButton.TabIndex = 3;
            this.referenceButton.Text = "Quick reference";
            this.referenceButton.Click += new System.EventHandler(this.referenceButton_Click);
            // 
            // templateButton
            // 
            this.templateButton.Location = new System.Drawing.Point(145, 175);
            this.templateButton.Name = "templateButton";
            this.templateButton.Size = new System.Drawing.Size(150, 23);
            this.templateButton.TabIndex = 4;
            this.templateButton.Text = "Quick start templates";
            this.templateButton.Click += new System.EventHandler(this.templateButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(325, 175);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 5;
            this.cancelButton.Text = "Close";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // FRNTODDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(412, 210);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.tipLabel);
            this.Controls.Add(this.showAtStartUpCheckBox);
            this.Controls.Add(this.referenceButton);
            this.Controls.Add(this.templateButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FRNTODDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Tip of the day";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label tipLabel;
        private System.Windows.Forms.CheckBox showAtStartUpCheckBox;
        private System.Windows.Forms.Button referenceButton;
        private System.Windows.Forms.Button templateButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
