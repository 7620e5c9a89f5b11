/*
 * Edits a member's name, sales, flag, date of birth, contact details and notes. The constructor
 * copies the person into the controls. OK checks the sales text with the model's isValidAmount,
 * writes every field back in a fixed order, raises okPressedCB with the person and closes with OK.
 * Cancel closes through CancelButton without touching the person.
 */
using System;
using System.Windows.Forms;

namespace TalmeRex
{
    public class FRNMLMPersonDlg : Form
    {
        private AldeZo.FRNMLMPerson _person = null;
        private AldeZo.TALLALORModel _mdl = null;

        public FRNMLMPersonDlg(AldeZo.FRNMLMPerson per, AldeZo.TALLALORModel mdl)
        {
            _person = per;
            _mdl = mdl;

            InitializeComponent();

            // With no person the controls keep their defaults, and OK returns at once, so only
            // Cancel closes the dialog.
            if (null == _person)
                return;

            nameTextBox.Text = _person.name;
            salesTextBox.Text = _person.sales.ToString();
            flaggedCheckBox.Checked = _person.isFlagged;
            // dob has to lie between the picker's MinDate and MaxDate, or this assignment throws
            // and the dialog is not built.
            dobDateTimePicker.Value = _person.dob;
            address1TextBox.Text = _person.address1;
            address2TextBox.Text = _person.address2;
            cityTextBox.Text = _person.city;
            stateTextBox.Text = _person.state;
            zipTextBox.Text = _person.zip;
            phoneTextBox.Text = _person.phone;
            emailTextBox.Text = _person.email;
            notesTextBox.Text = _person.notes;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (null == _person || null == _mdl)
                return;

            // Only the sales text is validated. A failure shows a message and keeps the dialog
            // open with nothing written. The other fields are taken as typed, empty ones included.
            if (false == _mdl.isValidAmount(salesTextBox.Text))
            {
                MessageBox.Show("Invalid amount entered", "Member");
                return;
            }

            // the name last: its modifiedCB repaints the member with the flag and the contact details
            _person.isFlagged = flaggedCheckBox.Checked;
            // Date drops the time of day, so a picker value of 14:30 on a day is stored as
            // midnight of that day.
            _person.dob = dobDateTimePicker.Value.Date;
            _person.address1 = address1TextBox.Text;
            _person.address2 = address2TextBox.Text;
            _person.city = cityTextBox.Text;
            _person.state = stateTextBox.Text;
            _person.zip = zipTextBox.Text;
            _person.phone = phoneTextBox.Text;
            _person.email = emailTextBox.Text;
            _person.notes = notesTextBox.Text;
            // Sales is handed over as the same text that isValidAmount just accepted.
            _person.salesStr = salesTextBox.Text;
            _person.name = nameTextBox.Text;

            // By now every field is written, so handlers receive the updated person as obj, with
            // null EventArgs.
            if (null != okPressedCB)
                okPressedCB(_person, null);

            // Setting the result makes ShowDialog return OK, which tells the caller the member
            // changed.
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
            this.salesTextBox = new System.Windows.Forms.TextBox();
            this.flaggedCheckBox = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.dobDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.label4 = new System.Windows.Forms.Label();
            this.address1TextBox = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.address2TextBox = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cityTextBox = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.stateTextBox = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.zipTextBox = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.phoneTextBox = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.emailTextBox = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.notesTextBox = new System.Windows.Forms.TextBox();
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
            this.nameTextBox.Size = new System.Drawing.Size(220, 20);
            this.nameTextBox.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 45);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(90, 20);
            this.label2.TabIndex = 2;
            this.label2.Text = "Sales";
            // 
            // salesTextBox
            // 
            this.salesTextBox.Location = new System.Drawing.Point(110, 42);
            this.salesTextBox.Name = "salesTextBox";
            this.salesTextBox.Size = new System.Drawing.Size(100, 20);
            this.salesTextBox.TabIndex = 3;
            // 
            // flaggedCheckBox
            // 
            this.flaggedCheckBox.Location = new System.Drawing.Point(230, 42);
            this.flaggedCheckBox.Name = "flaggedCheckBox";
            this.flaggedCheckBox.Size = new System.Drawing.Size(100, 20);
            this.flaggedCheckBox.TabIndex = 4;
            this.flaggedCheckBox.Text = "Flagged";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(12, 75);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(90, 20);
            this.label3.TabIndex = 5;
            this.label3.Text = "Date of birth";
            // 
            // dobDateTimePicker
            // 
            this.dobDateTimePicker.Location = new System.Drawing.Point(110, 72);
            this.dobDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dobDateTimePicker.Name = "dobDateTimePicker";
            this.dobDateTimePicker.Size = new System.Drawing.Size(220, 20);
            this.dobDateTimePicker.TabIndex = 6;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(12, 105);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(90, 20);
            this.label4.TabIndex = 7;
            this.label4.Text = "Address 1";
            // 
            // address1TextBox
            // 
            this.address1TextBox.Location = new System.Drawing.Point(110, 102);
            this.address1TextBox.Name = "address1TextBox";
            this.address1TextBox.Size = new System.Drawing.Size(220, 20);
            this.address1TextBox.TabIndex = 8;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(12, 135);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(90, 20);
            this.label5.TabIndex = 9;
            this.label5.Text = "Address 2";
            // 
            // address2TextBox
            // 
            this.address2TextBox.Location = new System.Drawing.Point(110, 132);
            this.address2TextBox.Name = "address2TextBox";
            this.address2TextBox.Size = new System.Drawing.Size(220, 20);
            this.address2TextBox.TabIndex = 10;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(12, 165);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(90, 20);
            this.label6.TabIndex = 11;
            this.label6.Text = "City";
            // 
            // cityTextBox
            // 
            this.cityTextBox.Location = new System.Drawing.Point(110, 162);
            this.cityTextBox.Name = "cityTextBox";
            this.cityTextBox.Size = new System.Drawing.Size(220, 20);
            this.cityTextBox.TabIndex = 12;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(12, 195);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(90, 20);
            this.label7.TabIndex = 13;
            this.label7.Text = "State";
            // 
            // stateTextBox
            // 
            this.stateTextBox.Location = new System.Drawing.Point(110, 192);
            this.stateTextBox.Name = "stateTextBox";
            this.stateTextBox.Size = new System.Drawing.Size(220, 20);
            this.stateTextBox.TabIndex = 14;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(12, 225);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(90, 20);
            this.label8.TabIndex = 15;
            this.label8.Text = "Zip";
            // 
            // zipTextBox
            // 
            this.zipTextBox.Location = new System.Drawing.Point(110, 222);
            this.zipTextBox.Name = "zipTextBox";
            this.zipTextBox.Size = new System.Drawing.Size(220, 20);
            this.zipTextBox.TabIndex = 16;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(12, 255);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(90, 20);
            this.label9.TabIndex = 17;
            this.label9.Text = "Phone";
            // 
            // phoneTextBox
            // 
            this.phoneTextBox.Location = new System.Drawing.Point(110, 252);
            this.phoneTextBox.Name = "phoneTextBox";
            this.phoneTextBox.Size = new System.Drawing.Size(220, 20);
            this.phoneTextBox.TabIndex = 18;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(12, 285);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(90, 20);
            this.label10.TabIndex = 19;
            this.label10.Text = "Email";
            // 
            // emailTextBox
            // 
            this.emailTextBox.Location = new System.Drawing.Point(110, 282);
            this.emailTextBox.Name = "emailTextBox";
            this.emailTextBox.Size = new System.Drawing.Size(220, 20);
            this.emailTextBox.TabIndex = 20;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(12, 315);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(90, 20);
            this.label11.TabIndex = 21;
            this.label11.Text = "Notes";
            // 
            // notesTextBox
            // 
            this.notesTextBox.Location = new System.Drawing.Point(110, 312);
            this.notesTextBox.Multiline = true;
            this.notesTextBox.Name = "notesTextBox";
            this.notesTextBox.Size = new System.Drawing.Size(220, 60);
            this.notesTextBox.TabIndex = 22;
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(174, 382);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 23;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(255, 382);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 24;
            this.cancelButton.Text = "Cancel";
            // 
            // FRNMLMPersonDlg
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(344, 417);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.salesTextBox);
            this.Controls.Add(this.flaggedCheckBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.dobDateTimePicker);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.address1TextBox);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.address2TextBox);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.cityTextBox);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.stateTextBox);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.zipTextBox);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.phoneTextBox);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.emailTextBox);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.notesTextBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FRNMLMPersonDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Member";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox salesTextBox;
        private System.Windows.Forms.CheckBox flaggedCheckBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.DateTimePicker dobDateTimePicker;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox address1TextBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox address2TextBox;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox cityTextBox;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox stateTextBox;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox zipTextBox;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox phoneTextBox;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox emailTextBox;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox notesTextBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
