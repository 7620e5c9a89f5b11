/*
 * Edits one level's name, percentage and Gross/Net choice. The constructor copies the level into
 * the controls, and netRadioButton_CheckedChanged keeps the net box enabled only while Net is
 * chosen. OK validates the percentage strings through the model, writes the level, raises
 * okPressedCB with it and closes with OK. Cancel closes through CancelButton and leaves the level
 * untouched.
 */
using System;
using System.Windows.Forms;

namespace TalmeRex
{
    public class FRNMLMLevelDlg : Form
    {
        private AldeZo.FRNMLMLevel _level = null;
        private AldeZo.TALLALORModel _mdl = null;

        public FRNMLMLevelDlg(AldeZo.FRNMLMLevel lvl, AldeZo.TALLALORModel mdl)
        {
            _level = lvl;
            _mdl = mdl;

            InitializeComponent();

            // With no level the controls stay empty, and OK then returns without closing, so only
            // Cancel ends the dialog.
            if (null == _level)
                return;

            nameTextBox.Text = _level.name;
            percentageTextBox.Text = _level.percentage.ToString();
            netPercentageTextBox.Text = _level.netPercentage.ToString();
            grossRadioButton.Checked = _level.isGross;
            netRadioButton.Checked = !_level.isGross;
            // This starts the net box in the same state that the CheckedChanged handler keeps it
            // in afterwards.
            netPercentageTextBox.Enabled = !_level.isGross;
        }

        private void netRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // The handler runs on both check and uncheck. Picking Gross unchecks Net, since the
            // two radio buttons share a container, and that disables the box.
            netPercentageTextBox.Enabled = netRadioButton.Checked;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (null == _level || null == _mdl)
                return;

            if (false == _mdl.isValidPercentage(percentageTextBox.Text))
            {
                MessageBox.Show("Invalid percentage entered", "Level");
                return;
            }

            // The net percentage is checked only when Net is chosen. Either failure shows a
            // message and keeps the dialog open with nothing written.
            if (netRadioButton.Checked && false == _mdl.isValidPercentage(netPercentageTextBox.Text))
            {
                MessageBox.Show("Invalid net percentage entered", "Level");
                return;
            }

            // isGross first: the percentages raise levelInfoModifiedCB, and the members read isGross then
            _level.name = nameTextBox.Text;
            _level.isGross = grossRadioButton.Checked;
            _level.netPercentageStr = netPercentageTextBox.Text;
            _level.percentageStr = percentageTextBox.Text;

            // This runs only after every field is written, so handlers see the finished level as
            // obj, with null EventArgs.
            if (null != okPressedCB)
                okPressedCB(_level, null);

            // OK sets the result so that ShowDialog returns OK to the caller.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        public delegate void okPressedHandler(object obj, EventArgs e);
        public event okPressedHandler okPressedCB = null;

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
            this.label1 = new System.Windows.Forms.Label();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.percentageTextBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.grossRadioButton = new System.Windows.Forms.RadioButton();
            this.netRadioButton = new System.Windows.Forms.RadioButton();
            this.label4 = new System.Windows.Forms.Label();
            this.netPercentageTextBox = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(90, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "Name";
            // 
            // nameTextBox
            // 
            this.nameTextBox.Location = new System.Drawing.Point(110, 12);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(150, 20);
            this.nameTextBox.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 45);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(90, 20);
            this.label2.TabIndex = 2;
            this.label2.Text = "Percentage";
            // 
            // percentageTextBox
            // 
            this.percentageTextBox.Location = new System.Drawing.Point(110, 42);
            this.percentageTextBox.Name = "percentageTextBox";
            this.percentageTextBox.Size = new System.Drawing.Size(56, 20);
            this.percentageTextBox.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(170, 45);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(20, 20);
            this.label3.TabIndex = 4;
            this.label3.Text = "%";
            // 
            // grossRadioButton
            // 
            this.grossRadioButton.Location = new System.Drawing.Point(110, 72);
            this.grossRadioButton.Name = "grossRadioButton";
            this.grossRadioButton.Size = new System.Drawing.Size(70, 20);
            this.grossRadioButton.TabIndex = 5;
            this.grossRadioButton.Text = "Gross";
            // 
            // netRadioButton
            // 
            this.netRadioButton.Location = new System.Drawing.Point(190, 72);
            this.netRadioButton.Name = "netRadioButton";
            this.netRadioButton.Size = new System.Drawing.Size(70, 20);
            this.netRadioButton.TabIndex = 6;
            this.netRadioButton.Text = "Net";
            this.netRadioButton.CheckedChanged += new System.EventHandler(this.netRadioButton_CheckedChanged);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(12, 105);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(90, 20);
            this.label4.TabIndex = 7;
            this.label4.Text = "Net percentage";
            // 
            // netPercentageTextBox
            // 
            this.netPercentageTextBox.Location = new System.Drawing.Point(110, 102);
            this.netPercentageTextBox.Name = "netPercentageTextBox";
            this.netPercentageTextBox.Size = new System.Drawing.Size(56, 20);
            this.netPercentageTextBox.TabIndex = 8;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(170, 105);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(60, 20);
            this.label5.TabIndex = 9;
            this.label5.Text = "% Gross";
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(104, 140);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 10;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(185, 140);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 11;
            this.cancelButton.Text = "Cancel";
            // 
            // FRNMLMLevelDlg
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(274, 176);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.percentageTextBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.grossRadioButton);
            this.Controls.Add(this.netRadioButton);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.netPercentageTextBox);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FRNMLMLevelDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Level";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox percentageTextBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.RadioButton grossRadioButton;
        private System.Windows.Forms.RadioButton netRadioButton;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox netPercentageTextBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
