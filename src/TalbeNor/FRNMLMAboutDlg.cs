/*
 * Shows a fixed-size dialog with three text pages inside the custom tab control.
 * myInitializeComponent creates the support, about and credits pages and hands them, in that
 * order, to the tab control. InitializeComponent then lays them out and docks the tab control into
 * the form. The constructor fills each page's rich text box, wires the support link handler and
 * selects the support tab. Each page's Name doubles as its tab caption, because the header draws
 * that Name.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace TalbeNor
{
    public class FRNMLMAboutDlg : Form
    {
        /// <summary>
        /// The three pages are created in myInitializeComponent, and their list order fixes the
        /// order of the tab headers.
        /// </summary>
        private FRNMLMSupportCntrl sPg;
        private FRNMLMAboutCntrl aPg;
        private FRNMLMCreditsCntrl cPg;

        private TALLALORTabControl _tabCntrl = null;

        public FRNMLMAboutDlg()
        {
            // myInitializeComponent has to run first, because InitializeComponent sets properties
            // on the pages and on the tab control, which would still be null otherwise.
            this.myInitializeComponent();
            this.InitializeComponent();

            // This is set after InitializeComponent, which assigns "sPg", so this later value is
            // the caption the tab header draws.
            this.sPg.Name = "Support";
            this.sPg.richTextBox1.DetectUrls = true;
            this.sPg.richTextBox1.Text = "Thank you for being our valued client!\n\nWe are dedicated to making your experience the best possible so in addition to a comprehensive Help System,we also offer a dedicated support team. If you discover an issue that you would like assistance with, please visit our Dedicated Support Request System at:\n\n http://support.example/Support.htm \n\nYour success matters!";
            // Clicking a detected link in the support text goes to the handler below.
            this.sPg.richTextBox1.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.richTextBox1_LinkClicked);

            this.aPg.Name = "About";
            this.aPg.richTextBox1.Text = "We believe that Network Marketing is the very best business venture on the planet. And, if you find the right opportunity, the sky is the limit.\n\nCommission Banker was created to help you recruit new members, plan your earnings and track your profits.We know that with this software and the right opportunity, you have unlimited potential. Enjoy it!\n\nVersion 1.0 CommissionBanker";

            this.cPg.Name = "Credits";
            this.cPg.richTextBox1.Text = "We would like to take a moment to introduce the people who brought you Commission Banker...\n\nAlex Sample • Project Manager\n\nJordan Example • Corporate Relations\n\nCasey Placeholder • Lead Architect/Developer\n\nWith special thanks to Robin and Sam.";
            this._tabCntrl.activeTabPage = this.sPg;
            Resize += new EventHandler(FRNMLMAboutDlg_Resize);
        }

        private void richTextBox1_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            // Starts a process for the clicked link text, so the system opens it with whatever
            // handler is registered for that kind of address.
            System.Diagnostics.Process.Start(e.LinkText);
        }

        private void FRNMLMAboutDlg_Resize(object sender, EventArgs e)
        {
            // Any resize snaps the dialog back to the 300 by 300 set in InitializeComponent, so
            // the dialog keeps a single size.
            this.Size = new Size(300, 300);
        }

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void myInitializeComponent()
        {
            this.sPg = new FRNMLMSupportCntrl();
            this.aPg = new FRNMLMAboutCntrl();
            this.cPg = new FRNMLMCreditsCntrl();

            System.Collections.ArrayList cntrls = new System.Collections.ArrayList();
            cntrls.Add(sPg); cntrls.Add(aPg); cntrls.Add(cPg);
            
            _tabCntrl = new TALLALORTabControl(cntrls);
        }

        /// <summary>
        /// Expects myInitializeComponent to have created the pages and the tab control already.
        /// </summary>
        private void InitializeComponent()
        {
            this._tabCntrl.SuspendLayout();

            this.SuspendLayout();

            // 
            // sPg
            //
            this.sPg.Location = new System.Drawing.Point(15, 35);
            this.sPg.Name = "sPg";
            this.sPg.Size = new System.Drawing.Size(150, 150);
            this.sPg.TabIndex = 3;
            
            // 
            // aPg
            // 
            this.aPg.Location = new System.Drawing.Point(0, 0);
            this.aPg.Name = "aPg";
            this.aPg.Size = new System.Drawing.Size(150, 150);
            this.aPg.TabIndex = 0;
            // 
            // cPg
            // 
            this.cPg.Location = new System.Drawing.Point(0, 0);
            this.cPg.Name = "cPg";
            this.cPg.Size = new System.Drawing.Size(150, 150);
            this.cPg.TabIndex = 0;
            // 
            // _tabCntrl
            // 
            this._tabCntrl.BackColor = System.Drawing.Color.AliceBlue;
            this._tabCntrl.Controls.Add(this.sPg);
            this._tabCntrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tabCntrl.Location = new System.Drawing.Point(0, 0);
            this._tabCntrl.Name = "_tabCntrl";
            this._tabCntrl.Size = new System.Drawing.Size(292, 270);
            this._tabCntrl.TabIndex = 0;


            // 
            // FRNMLMAboutDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(210)))), ((int)(((byte)(160)))));
            this.Size = new System.Drawing.Size(300, 300);
            this.Controls.Add(this._tabCntrl);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "FRNMLMAboutDlg";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.Text = "About Commission banker 2.0";
        this._tabCntrl.ResumeLayout(false);
        this.ResumeLayout(false);
        
        }

        #endregion

        private IContainer components = null;
    }        
}
