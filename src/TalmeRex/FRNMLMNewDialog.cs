/*
 * Collects the levels of a new plan into the given model. levelCountUpDown (1 to 10, starting at
 * 3) drives setLevelRowCount, which keeps _levelRows and levelsPanel holding the same rows in the
 * same order. OK first checks every row's percentage and only then adds one level per row, each
 * linked to the one before it.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace TalmeRex
{
    public class FRNMLMNewDialog : Form
    {
        private AldeZo.TALLALORModel _model = null;
        private ArrayList _levelRows = new ArrayList();

        public FRNMLMNewDialog(AldeZo.TALLALORModel mdl)
        {
            _model = mdl;

            InitializeComponent();

            // The designer sets Value to 3 before hooking ValueChanged, so the first rows must be
            // built here.
            setLevelRowCount((int)levelCountUpDown.Value);
        }

        /// <summary>
        /// Rows are added and removed only at the end, so the remaining rows keep their names and
        /// typed values. Going from 3 to 5 adds "Level 4" and "Level 5"; going from 5 to 2 drops
        /// Level 5, 4 and 3 in that order.
        /// </summary>
        private void setLevelRowCount(int count)
        {
            while (_levelRows.Count < count)
            {
                TALLALORLevelInfoCntrl row = new TALLALORLevelInfoCntrl();
                row.levelName = "Level " + (_levelRows.Count + 1).ToString();
                // Each row is placed at its index times the row height. With rows 30 px high, the
                // fourth row (index 3) sits at y = 90.
                row.Location = new System.Drawing.Point(0, _levelRows.Count * row.Height);
                row.TabIndex = _levelRows.Count;
                _levelRows.Add(row);
                levelsPanel.Controls.Add(row);
            }

            while (_levelRows.Count > count)
            {
                TALLALORLevelInfoCntrl row = (TALLALORLevelInfoCntrl)_levelRows[_levelRows.Count - 1];
                _levelRows.Remove(row);
                levelsPanel.Controls.Remove(row);
                // A row taken out of the panel is no longer disposed with the form, so it is
                // disposed here.
                row.Dispose();
            }
        }

        private void levelCountUpDown_ValueChanged(object sender, EventArgs e)
        {
            setLevelRowCount((int)levelCountUpDown.Value);
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (null == _model)
                return;

            // All rows are validated before any level is created, so one bad row leaves the model
            // unchanged.
            foreach (TALLALORLevelInfoCntrl row in _levelRows)
            {
                if (false == _model.isValidPercentage(row.percentageStr))
                {
                    MessageBox.Show("Invalid percentage entered for " + row.levelName, "New plan");
                    return;
                }
            }

            // The first row is added with a null previous level, and each later row gets the level
            // built just before it.
            AldeZo.FRNMLMLevel prevLevel = null;
            foreach (TALLALORLevelInfoCntrl row in _levelRows)
            {
                AldeZo.FRNMLMLevel level = new AldeZo.FRNMLMLevel();
                level.name = row.levelName;
                level.percentageStr = row.percentageStr;
                _model.addLevel(level, prevLevel);
                prevLevel = level;
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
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
            this.label1 = new System.Windows.Forms.Label();
            this.levelCountUpDown = new System.Windows.Forms.NumericUpDown();
            this.levelsPanel = new System.Windows.Forms.Panel();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.levelCountUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "Number of levels";
            // 
            // levelCountUpDown
            // 
            this.levelCountUpDown.Location = new System.Drawing.Point(118, 12);
            this.levelCountUpDown.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.levelCountUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.levelCountUpDown.Name = "levelCountUpDown";
            this.levelCountUpDown.Size = new System.Drawing.Size(50, 20);
            this.levelCountUpDown.TabIndex = 1;
            this.levelCountUpDown.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.levelCountUpDown.ValueChanged += new System.EventHandler(this.levelCountUpDown_ValueChanged);
            // 
            // levelsPanel
            // 
            this.levelsPanel.AutoScroll = true;
            this.levelsPanel.Location = new System.Drawing.Point(12, 45);
            this.levelsPanel.Name = "levelsPanel";
            this.levelsPanel.Size = new System.Drawing.Size(390, 260);
            this.levelsPanel.TabIndex = 2;
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(246, 315);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 3;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(327, 315);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "Cancel";
            // 
            // FRNMLMNewDialog
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(414, 350);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.levelCountUpDown);
            this.Controls.Add(this.levelsPanel);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FRNMLMNewDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "New plan";
            ((System.ComponentModel.ISupportInitialize)(this.levelCountUpDown)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown levelCountUpDown;
        private System.Windows.Forms.Panel levelsPanel;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
