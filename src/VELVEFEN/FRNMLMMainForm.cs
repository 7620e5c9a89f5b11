/*
 * Main window of a desktop app that holds at most one loaded model. Through a menu bar, and a
 * toolbar whose buttons forward to the menu handlers, the user can create, open, drop, save, print
 * and close that model. A show-tip-at-startup flag is kept in an XML file next to the executable.
 * The constructor reads that flag, builds the controls, swaps in embedded images, optionally loads
 * a file named on the command line, then wires the remaining events. Every path that installs a
 * read model goes through cCmd_modelReadCB, which stores it, hands it to the panel and refreshes
 * title and menus. The first layout pass closes the splash form and activates the window,
 * activation shows the tip dialog at most once per run, and closing writes the flag back.
 */
namespace VELVEFEN
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using AldeZo;
    using TALLALORResource;
    using TalmeRex;
    using System.IO;
    using System.Reflection;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Resources;
    using System.Diagnostics;
    using System.Xml;
    using FRNMLMQuickStart;
    using TalbeNor;

    public class FRNMLMMainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem printPreviewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem quickStartToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pickOfThedayToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpMLMTreasureToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton newStripButton1;
        private System.Windows.Forms.ToolStripButton openStripButton1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton closeStripButton1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton saveStripButton1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton printStripButton1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripButton qstartStripButton1;
        private System.Windows.Forms.ToolStripButton helpStripButton1;
        private System.Windows.Forms.ToolStripButton exitStripButton1;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private FRNMLMPanel frnmlmPanel1;
        private System.Windows.Forms.ToolStripButton printPreviewStripButton1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem showTipMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem quickStartTemplatesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem quickreferenceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printWithoutImageToolStripMenuItem;

        /// <summary>
        /// The single model the form works on. Null means nothing is open: enableDisableMenu then
        /// disables the model-dependent items, setTitle shows the bare title and FormClosing exits
        /// without asking. Handlers that discard the model call removeAll before dropping the
        /// reference.
        /// </summary>
        private TALLALORModel _model = null;

        public FRNMLMMainForm(string[] args)
        {
            // Runs before InitializeComponent because it only sets the static tip flags and
            // touches no control.
            readCBSettings();

            InitializeComponent();

            // initImages assigns to toolbar buttons and menu items, so it must follow
            // InitializeComponent.
            initImages();

            // Only the first argument is used. loadFile reaches cCmd_modelReadCB, which sets
            // frnmlmPanel1.model, so the panel must already exist. Exceptions from opening or
            // reading that file are not caught here and leave the constructor.
            if(args.Length > 0)
                loadFile(args[0]);

            this.DragEnter += new DragEventHandler(FRNMLMMainForm_DragEnter);
            this.DragDrop += new DragEventHandler(FRNMLMMainForm_DragDrop);
            this.Scroll += new ScrollEventHandler(FRNMLMMainForm_Scroll);
            this.FormClosing += new FormClosingEventHandler(FRNMLMMainForm_FormClosing);
            this.Layout += new LayoutEventHandler(FRNMLMMainForm_Layout);

            // Runs last so the menus reflect whether the command-line load produced a model, and
            // the tip item's text matches the flag read from settings.
            enableDisableMenu();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FRNMLMMainForm));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.printPreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.quickStartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.quickStartTemplatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.quickreferenceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pickOfThedayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMLMTreasureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.showTipMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.newStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.openStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.closeStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.saveStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.printPreviewStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.printStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.qstartStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.helpStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.exitStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.frnmlmPanel1 = new FRNMLMPanel();
            this.printWithoutImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.quickStartToolStripMenuItem,
            this.pickOfThedayToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(913, 24);
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.openToolStripMenuItem,
            this.toolStripSeparator1,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.toolStripSeparator2,
            this.printPreviewToolStripMenuItem,
            this.printToolStripMenuItem,
            this.printWithoutImageToolStripMenuItem,
            this.toolStripSeparator3,
            this.closeToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.newToolStripMenuItem.Text = "&New";
            this.newToolStripMenuItem.Click += new System.EventHandler(this.NewToolStripMenuItem_Click);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.openToolStripMenuItem.Text = "&Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(174, 6);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.saveToolStripMenuItem.Text = "&Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.saveAsToolStripMenuItem.Text = "Save &As";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(174, 6);
            // 
            // printPreviewToolStripMenuItem
            // 
            this.printPreviewToolStripMenuItem.Name = "printPreviewToolStripMenuItem";
            this.printPreviewToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.printPreviewToolStripMenuItem.Text = "Print P&review";
            this.printPreviewToolStripMenuItem.Click += new System.EventHandler(this.printPreviewToolStripMenuItem_Click);
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.printToolStripMenuItem.Text = "&Print";
            this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(174, 6);
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.closeToolStripMenuItem.Text = "&Close";
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.exitToolStripMenuItem.Text = "&Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // quickStartToolStripMenuItem
            // 
            this.quickStartToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.quickStartTemplatesToolStripMenuItem,
            this.quickreferenceToolStripMenuItem});
            this.quickStartToolStripMenuItem.Name = "quickStartToolStripMenuItem";
            this.quickStartToolStripMenuItem.Size = new System.Drawing.Size(72, 20);
            this.quickStartToolStripMenuItem.Text = "&Quick Start";
            // 
            // quickStartTemplatesToolStripMenuItem
            // 
            this.quickStartTemplatesToolStripMenuItem.Name = "quickStartTemplatesToolStripMenuItem";
            this.quickStartTemplatesToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.quickStartTemplatesToolStripMenuItem.Text = "Quick start &Templates";
            this.quickStartTemplatesToolStripMenuItem.Click += new System.EventHandler(this.quickStartTemplatesToolStripMenuItem_Click);
            // 
            // quickreferenceToolStripMenuItem
            // 
            this.quickreferenceToolStripMenuItem.Name = "quickreferenceToolStripMenuItem";
            this.quickreferenceToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.quickreferenceToolStripMenuItem.Text = "Quick &reference";
            this.quickreferenceToolStripMenuItem.Click += new System.EventHandler(this.quickreferenceToolStripMenuItem_Click);
            // 
            // pickOfThedayToolStripMenuItem
            // 
            this.pickOfThedayToolStripMenuItem.Name = "pickOfThedayToolStripMenuItem";
            this.pickOfThedayToolStripMenuItem.Size = new System.Drawing.Size(91, 20);
            this.pickOfThedayToolStripMenuItem.Text = "Pick of the &Day";
            this.pickOfThedayToolStripMenuItem.Click += new System.EventHandler(this.pickOfThedayToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpMLMTreasureToolStripMenuItem,
            this.toolStripSeparator8,
            this.showTipMenuItem,
            this.toolStripSeparator9,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            this.helpToolStripMenuItem.Click += new System.EventHandler(this.helpToolStripMenuItem_Click);
            // 
            // helpMLMTreasureToolStripMenuItem
            // 
            this.helpMLMTreasureToolStripMenuItem.Name = "helpMLMTreasureToolStripMenuItem";
            this.helpMLMTreasureToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this.helpMLMTreasureToolStripMenuItem.Text = "Help &Commision Banker";
            this.helpMLMTreasureToolStripMenuItem.Click += new System.EventHandler(this.helpMLMTreasureToolStripMenuItem_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(192, 6);
            // 
            // showTipMenuItem
            // 
            this.showTipMenuItem.Name = "showTipMenuItem";
            this.showTipMenuItem.Size = new System.Drawing.Size(195, 22);
            this.showTipMenuItem.Text = "Show tip at &startup";
            this.showTipMenuItem.Click += new System.EventHandler(this.showTipMenuItem_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(192, 6);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this.aboutToolStripMenuItem.Text = "&About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(22, 22);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newStripButton1,
            this.openStripButton1,
            this.toolStripSeparator4,
            this.closeStripButton1,
            this.toolStripSeparator5,
            this.saveStripButton1,
            this.toolStripSeparator6,
            this.printPreviewStripButton1,
            this.printStripButton1,
            this.toolStripSeparator7,
            this.qstartStripButton1,
            this.helpStripButton1,
            this.exitStripButton1});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(913, 29);
            this.toolStrip1.Stretch = true;
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.TabStop = true;
            this.toolStrip1.Tag = "";
            this.toolStrip1.Text = "toolStrip1";
            // 
            // newStripButton1
            // 
            this.newStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.newStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("newStripButton1.Image")));
            this.newStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.newStripButton1.Name = "newStripButton1";
            this.newStripButton1.Size = new System.Drawing.Size(26, 26);
            this.newStripButton1.Text = "New";
            this.newStripButton1.Click += new System.EventHandler(this.newStripButton1_Click);
            // 
            // openStripButton1
            // 
            this.openStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.openStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("openStripButton1.Image")));
            this.openStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.openStripButton1.Name = "openStripButton1";
            this.openStripButton1.Size = new System.Drawing.Size(26, 26);
            this.openStripButton1.Text = "Open";
            this.openStripButton1.Click += new System.EventHandler(this.openStripButton1_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 29);
            // 
            // closeStripButton1
            // 
            this.closeStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.closeStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("closeStripButton1.Image")));
            this.closeStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.closeStripButton1.Name = "closeStripButton1";
            this.closeStripButton1.Size = new System.Drawing.Size(26, 26);
            this.closeStripButton1.Text = "Close";
            this.closeStripButton1.Click += new System.EventHandler(this.closeStripButton1_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 29);
            // 
            // saveStripButton1
            // 
            this.saveStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.saveStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("saveStripButton1.Image")));
            this.saveStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.saveStripButton1.Name = "saveStripButton1";
            this.saveStripButton1.Size = new System.Drawing.Size(26, 26);
            this.saveStripButton1.Text = "Save";
            this.saveStripButton1.Click += new System.EventHandler(this.saveStripButton1_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 29);
            // 
            // printPreviewStripButton1
            // 
            this.printPreviewStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.printPreviewStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("printPreviewStripButton1.Image")));
            this.printPreviewStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.printPreviewStripButton1.Name = "printPreviewStripButton1";
            this.printPreviewStripButton1.Size = new System.Drawing.Size(26, 26);
            this.printPreviewStripButton1.Text = "Print Preview";
            this.printPreviewStripButton1.Click += new System.EventHandler(this.printPreviewStripButton1_Click);
            // 
            // printStripButton1
            // 
            this.printStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.printStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("printStripButton1.Image")));
            this.printStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.printStripButton1.Name = "printStripButton1";
            this.printStripButton1.Size = new System.Drawing.Size(26, 26);
            this.printStripButton1.Text = "Print";
            this.printStripButton1.Click += new System.EventHandler(this.printStripButton1_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 29);
            // 
            // qstartStripButton1
            // 
            this.qstartStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.qstartStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("qstartStripButton1.Image")));
            this.qstartStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.qstartStripButton1.Name = "qstartStripButton1";
            this.qstartStripButton1.Size = new System.Drawing.Size(26, 26);
            this.qstartStripButton1.Text = "Quick start templates";
            this.qstartStripButton1.Click += new System.EventHandler(this.qstartStripButton1_Click);
            // 
            // helpStripButton1
            // 
            this.helpStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.helpStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("helpStripButton1.Image")));
            this.helpStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.helpStripButton1.Name = "helpStripButton1";
            this.helpStripButton1.Size = new System.Drawing.Size(26, 26);
            this.helpStripButton1.Text = "Help";
            this.helpStripButton1.Click += new System.EventHandler(this.helpStripButton1_Click);
            // 
            // exitStripButton1
            // 
            this.exitStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.exitStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("exitStripButton1.Image")));
            this.exitStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.exitStripButton1.Name = "exitStripButton1";
            this.exitStripButton1.Size = new System.Drawing.Size(26, 26);
            this.exitStripButton1.Text = "Exit";
            this.exitStripButton1.Click += new System.EventHandler(this.exitStripButton1_Click);
            // 
            // toolStripContainer1
            // 
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.frnmlmPanel1);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(913, 525);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 24);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new System.Drawing.Size(913, 554);
            this.toolStripContainer1.TabIndex = 3;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip1);
            this.toolStripContainer1.TopToolStripPanel.Tag = "";
            // 
            // frnmlmPanel1
            // 
            this.frnmlmPanel1.AutoScroll = true;
            this.frnmlmPanel1.BackColor = System.Drawing.Color.White;
            this.frnmlmPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.frnmlmPanel1.Location = new System.Drawing.Point(0, 0);
            this.frnmlmPanel1.Name = "frnmlmPanel1";
            this.frnmlmPanel1.Size = new System.Drawing.Size(913, 525);
            this.frnmlmPanel1.TabIndex = 0;
            // 
            // printWithoutImageToolStripMenuItem
            // 
            this.printWithoutImageToolStripMenuItem.Name = "printWithoutImageToolStripMenuItem";
            this.printWithoutImageToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.printWithoutImageToolStripMenuItem.Text = "Print without &image";
            this.printWithoutImageToolStripMenuItem.Click += new System.EventHandler(this.printWithoutImageToolStripMenuItem_Click);
            // 
            // FRNMLMMainForm
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.ClientSize = new System.Drawing.Size(913, 578);
            this.Controls.Add(this.toolStripContainer1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "FRNMLMMainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Commission Banker 2.0";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region CBUserSettings
        /// <summary>
        /// Process-wide flag that is persisted as the show attribute. The tip dialog callbacks can
        /// clear it, the menu item toggles it, and it is saved on closing.
        /// </summary>
        static private bool _showTips = true;
        /// <summary>
        /// Set only when the settings file exists and says True, so on a run with no settings file
        /// the tip dialog does not appear even though _showTips is true. OnActivated clears it
        /// after the first showing.
        /// </summary>
        static private bool _tipsNotShownYet = false;

        /// <summary>
        /// Guards FRNMLMMainForm_Layout so the splash is closed and the window activated only on
        /// the first layout pass.
        /// </summary>
        private bool _bLayoutCalled = false;
        /// <summary>
        /// BaseDirectory ends with a directory separator, so plain concatenation yields a path
        /// inside the application folder.
        /// </summary>
        private string _usrSettingsFileName = System.AppDomain.CurrentDomain.BaseDirectory + "CBUserSettings.xml";
        /// <summary>
        /// Expects a root element named CBSettings whose first child carries show as its first
        /// attribute. Any other shape, or a missing or unparsable file, returns early and keeps the
        /// defaults.
        /// </summary>
        private void readCBSettings()
        {
            FileInfo fI = new FileInfo(_usrSettingsFileName);
            bool bDocExists = fI.Exists;
            if(!bDocExists)
            {
                return;
            }

            XmlTextReader cXmlTxtRdr = new XmlTextReader(_usrSettingsFileName);
            bDocExists = !(null == cXmlTxtRdr);
            if(!bDocExists)
                return;
            // A null resolver stops the reader from fetching any external DTD or entity the file
            // refers to.
            cXmlTxtRdr.XmlResolver = null;

            XmlDocument cXmlDoc = new XmlDocument();
            try
            {
                cXmlDoc.Load(cXmlTxtRdr);
            }
            catch(XmlException)
            {
                return;     // a damaged file keeps the defaults, as a missing one; exit writes it anew
            }
            finally
            {
                cXmlTxtRdr.Close();
            }

            XmlNode cDocEle = cXmlDoc.DocumentElement;
            bDocExists = !(null == cDocEle);
            if(!bDocExists)
                return;

            // The name comparison is case-sensitive, so a root named cbsettings is ignored.
            if("CBSettings" != cDocEle.Name)
                return;

            XmlNode cSub = cDocEle.FirstChild;
            if (null == cSub)
                return;

            XmlNamedNodeMap attrMap = cSub.Attributes;
            // Item(0) returns null when the child has no attributes, which leaves show at its
            // default of "True".
            XmlNode fAttr = attrMap.Item(0);

            string show = "True";
            if(null != fAttr)
            {
                if("show" == fAttr.Name)
                    show = fAttr.Value;
            }

            // Compared against the exact text bool.ToString writes in saveCBSettings. "True" arms
            // the one-time dialog, while "False", or any other value such as "true" in lower case,
            // turns tips off.
            if(show == "True")
                _tipsNotShownYet = true;
            else
                _showTips = false;
        } // readCBSettings(){


        /// <summary>
        /// Rebuilds the whole document from _showTips and overwrites the file, so any other content
        /// in it is lost. With _showTips false, the result is a CBSettings root holding one
        /// ShowTipAtStartUp element with show="False".
        /// </summary>
        private void saveCBSettings()
        {
            XmlDocument cXmlDoc = new XmlDocument();

            XmlDeclaration cDecl = cXmlDoc.CreateXmlDeclaration("1.0", null, null);
            cXmlDoc.AppendChild(cDecl);

            XmlElement cTopEle = cXmlDoc.CreateElement("CBSettings");
            cXmlDoc.AppendChild(cTopEle);

            XmlElement cShow = cXmlDoc.CreateElement("ShowTipAtStartUp");
            cShow.SetAttribute("show",_showTips.ToString());
            cXmlDoc.DocumentElement.AppendChild(cShow);

            // A null encoding makes the writer use UTF-8 and omit the encoding attribute from the
            // declaration.
            XmlTextWriter cTxtWriter = new XmlTextWriter(_usrSettingsFileName, null);
            cTxtWriter.Formatting = Formatting.Indented;

            cXmlDoc.WriteContentTo(cTxtWriter);
            cTxtWriter.Close();
        }//saveCBSettings()
        #endregion CBUserSettings

        #region EventHandlers

        /// <summary>
        /// With no model, the window closes at once after saving settings. With a model, No cancels
        /// the close and skips the settings save. Yes offers to save modified data through
        /// FRNMLMSaveCmd, then writes settings and lets the close go ahead.
        /// </summary>
        private void FRNMLMMainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if(null == _model)
            {
                saveCBSettings();
            }
            else
            {
                DialogResult rslt = MessageBox.Show("Are you sure you want to exit?"
                                               ,"Exit"
                                               ,MessageBoxButtons.YesNo
                                               );
                if(rslt == DialogResult.Yes)
                {
                    if(_model.isModified)
                    {
                        DialogResult rslt2 = MessageBox.Show("Do you want to save?"
                                               ,"MLM data modified"
                                               ,MessageBoxButtons.YesNo
                                               );
                        if(rslt2 == DialogResult.Yes)
                        {
                            FRNMLMSaveCmd cmdSave = new FRNMLMSaveCmd(_model, false);
                            cmdSave.execute();
                        }
                    }

                    saveCBSettings();
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }
        /// <summary>
        /// Layout fires many times; the flag makes the splash close and the activation happen once.
        /// Activate triggers OnActivated, which may show the tip dialog.
        /// </summary>
        private void FRNMLMMainForm_Layout(object sender, LayoutEventArgs e)
        {
            if(!_bLayoutCalled)
            {
                _bLayoutCalled = true;
                VELVEFEN.TALLALORSplashForm.CloseForm();

                this.Activate();
            }
        }

        #region Tips
        protected override void OnActivated(EventArgs eArgs)
        {
            base.OnActivated(eArgs);

            // Both flags must hold. The second is cleared before the modal dialog opens because
            // the main window is activated again when the dialog closes; without clearing it
            // first, the dialog would reopen.
            if(_showTips && _tipsNotShownYet)
            {
                _tipsNotShownYet = false;
                TalmeRex.FRNTODDlg tDlg = new TalmeRex.FRNTODDlg();

                tDlg.referencePressedCB += new TalmeRex.FRNTODDlg.referencePressedHandler(tDlg_referencePressedCB);
                tDlg.templatePressedCB += new TalmeRex.FRNTODDlg.templatePressedHandler(tDlg_templatePressedCB);
                tDlg.CancelPressedCB += new TalmeRex.FRNTODDlg.CancelPressedHandler(tDlg_CancelPressedCB);

                tDlg.ShowDialog();
            }
        }//OnActivated()

        /// <summary>
        /// Each of the three dialog callbacks reads the dialog's startup check and can only turn
        /// tips off, never back on. Within a run, only the menu item sets the flag true again.
        /// </summary>
        private void tDlg_templatePressedCB(object obj, EventArgs e)
        {
            TalmeRex.FRNTODDlg tDlg = (TalmeRex.FRNTODDlg)obj;
            if(null == tDlg)
                return;

            FRNMLMQuickStartCmd cmd = new FRNMLMQuickStartCmd();
            cmd.mlmFileSelectedCB += new FRNMLMQuickStartCmd.mlmFileSelectedHandler(cmd_mlmFileSelectedCB);
            cmd.execute();

            if(!tDlg.canShowAtStartUp())
                _showTips = false;
        }

        private void tDlg_referencePressedCB(object obj, EventArgs e)
        {
            TalmeRex.FRNTODDlg tDlg = (TalmeRex.FRNTODDlg)obj;
            if (null == tDlg)
                return;

            // Same file as quickreferenceToolStripMenuItem_Click. Unlike in the template and
            // cancel callbacks, the startup choice is read only when the file exists.
            string fileName = System.AppDomain.CurrentDomain.BaseDirectory + "QuickStart.chm";

            FileInfo fI = new FileInfo(fileName);
            bool bOK = fI.Exists;
            if(!bOK)
            {
                MessageBox.Show("Quick start help file missing!"
                                    , "Quick start not found"
                                    );
            }
            else
            {
                // Process.Start on a document path opens it in whatever program the system
                // associates with its extension.
                System.Diagnostics.Process.Start(fileName);

                if(!tDlg.canShowAtStartUp())
                    _showTips = false;
            }

        }
        private void tDlg_CancelPressedCB (object obj, EventArgs e)
        {
            TalmeRex.FRNTODDlg tDlg = (TalmeRex.FRNTODDlg)obj;
            if (null == tDlg)
                return;

            if(!tDlg.canShowAtStartUp())
                _showTips = false;
        }
        #endregion Tips

        /// <summary>
        /// Walks every embedded resource name and, for each of nine exact names, loads the image
        /// and puts it on a toolbar button. For all but the quick start image it also puts it on
        /// the matching menu item, sharing one Bitmap between both. A name absent from the assembly
        /// leaves the designer image in place.
        /// </summary>
        private void initImages()
        {
            Assembly cAsm = Assembly.GetExecutingAssembly();
            if(null == cAsm)
                return;

            string[] names = cAsm.GetManifestResourceNames();

            Stream cStrm = null;
            Bitmap  bMap = null;

            foreach(string Nm in names)
            {
                if("VELVEFEN.new.GIF" == Nm)
                {
                    // The stream is left open because Image.FromStream needs its source stream to
                    // stay open for the life of the image.
                    cStrm = cAsm.GetManifestResourceStream(Nm);
                    bMap  = Image.FromStream(cStrm) as Bitmap;
                    newStripButton1.Image = bMap;
                    newStripButton1.ImageScaling = ToolStripItemImageScaling.SizeToFit;
                    // Black becomes the transparent colour, replacing the magenta the designer
                    // set.
                    newStripButton1.ImageTransparentColor = Color.FromArgb(0,0,0);
                    newToolStripMenuItem.Image = bMap;
                }

                if("VELVEFEN.open.GIF" == Nm)
                {
                    cStrm = cAsm.GetManifestResourceStream(Nm);
                    bMap  = Image.FromStream(cStrm) as Bitmap;
                    openStripButton1.Image = bMap;
                    openStripButton1.ImageScaling = ToolStripItemImageScaling.SizeToFit;
                    openStripButton1.ImageTransparentColor = Color.FromArgb(0,0,0);
                    openToolStripMenuItem.Image = bMap;
                }

                if("VELVEFEN.print.GIF" == Nm)
                {
                    cStrm = cAsm.GetManifestResourceStream(Nm);
                    bMap  = Image.FromStream(cStrm) as Bitmap;
                    printStripButton1.Image = bMap;
                    printStripButton1.ImageScaling = ToolStripItemImageScaling.SizeToFit;
                    printStripButton1.ImageTransparentColor = Color.FromArgb(0,0,0);
                    printToolStripMenuItem.Image = bMap;
                }

                if("VELVEFEN.printpreview.GIF" == Nm)
                {
                    cStrm = cAsm.GetManifestResourceStream(Nm);
                    bMap  = Image.FromStream(cStrm) as Bitmap;
                    printPreviewStripButton1.Image = bMap;
                    printPreviewStripButton1.ImageScaling = ToolStripItemImageScaling.SizeToFit;
                    printPreviewStripButton1.ImageTransparentColor = Color.FromArgb(0,0,0);
                    printPreviewToolStripMenuItem.Image = bMap;
                }

                if("VELVEFEN.save.GIF" == Nm)
                {
                    cStrm = cAsm.GetManifestResourceStream(Nm);
                    bMap  = Image.FromStream(cStrm) as Bitmap;
                    saveStripButton1.Image = bMap;
                    saveStripButton1.ImageScaling = ToolStripItemImageScaling.SizeToFit;
                    saveStripButton1.ImageTransparentColor = Color.FromArgb(0,0,0);
                    saveToolStripMenuItem.Image = bMap;
                }

                if("VELVEFEN.help.GIF" == Nm)
                {
                    cStrm = cAsm.GetManifestResourceStream(Nm);
                    bMap  = Image.FromStream(cStrm) as Bitmap;
                    helpStripButton1.Image = bMap;
                    helpStripButton1.ImageScaling = ToolStripItemImageScaling.SizeToFit;
                    helpStripButton1.ImageTransparentColor = Color.FromArgb(0,0,0);
                    helpMLMTreasureToolStripMenuItem.Image = bMap;
                }

                if("VELVEFEN.exit.GIF" == Nm)
                {
                    cStrm = cAsm.GetManifestResourceStream(Nm);
                    bMap  = Image.FromStream(cStrm) as Bitmap;
                    exitStripButton1.Image = bMap;
                    exitStripButton1.ImageScaling = ToolStripItemImageScaling.SizeToFit;
                    exitStripButton1.ImageTransparentColor = Color.FromArgb(0,0,0);
                    exitToolStripMenuItem.Image = bMap;
                }

                if("VELVEFEN.close.bmp" == Nm)
                {
                    cStrm = cAsm.GetManifestResourceStream(Nm);
                    bMap  = Image.FromStream(cStrm) as Bitmap;
                    closeStripButton1.Image = bMap;
                    closeStripButton1.ImageScaling = ToolStripItemImageScaling.SizeToFit;
                    closeStripButton1.ImageTransparentColor = Color.FromArgb(0,0,0);
                    closeToolStripMenuItem.Image = bMap;
                }

                // This image goes only to the toolbar button; no menu item receives it.
                if("VELVEFEN.QStart.bmp" == Nm)
                {
                    cStrm = cAsm.GetManifestResourceStream(Nm);
                    bMap  = Image.FromStream(cStrm) as Bitmap;
                    qstartStripButton1.Image = bMap;
                    qstartStripButton1.ImageScaling = ToolStripItemImageScaling.SizeToFit;
                    qstartStripButton1.ImageTransparentColor = Color.FromArgb(0,0,0);
                }
            } //foreach


        }

        /// <summary>
        /// Repaints the whole form on every scroll event so drawn content follows the scroll
        /// position.
        /// </summary>
        private void FRNMLMMainForm_Scroll(object sender, ScrollEventArgs e)
        {
            this.Refresh();
        }

        /// <summary>
        /// Items that act on a model are enabled only while _model is non-null; new, open, quick
        /// start, help and exit are not touched. The print-without-image item is not toggled here
        /// and relies on its handler's null check. The tip item's text offers the opposite of the
        /// current flag.
        /// </summary>
        private void enableDisableMenu()
        {
            bool bEnabled = true;
            if(null == _model)
                bEnabled = false;

            this.saveToolStripMenuItem.Enabled = bEnabled;
            this.saveStripButton1.Enabled = bEnabled;

            this.saveAsToolStripMenuItem.Enabled = bEnabled;

            this.printPreviewStripButton1.Enabled = bEnabled;
            this.printPreviewToolStripMenuItem.Enabled = bEnabled;
            this.printStripButton1.Enabled = bEnabled;
            this.printToolStripMenuItem.Enabled = bEnabled;

            this.closeStripButton1.Enabled = bEnabled;
            this.closeToolStripMenuItem.Enabled = bEnabled;

            if(_showTips)
                this.showTipMenuItem.Text = "Do not show tip at &startup";
            else
                this.showTipMenuItem.Text = "Show tip at &startup";
        }

        /// <summary>
        /// Deserializes the model object from the file and installs it through cCmd_modelReadCB.
        /// Then model.read consumes the rest of the same stream with the same formatter, so the two
        /// reads must stay in this order on one open stream. The finally only closes the stream:
        /// exceptions still propagate, and the filename and title are then not updated.
        /// </summary>
        private void loadFile(string filename)
        {
            if(null == filename)
                return;

            // FileMode.Open throws if the file does not exist, before the try block, so no stream
            // is left to close.
            Stream fileStream = File.Open(filename, FileMode.Open, FileAccess.Read);
            TALLALORModel model = null;
            try
            {
                BinaryFormatter formatterIn = new BinaryFormatter();
                // The binder decides which types the formatter may create while reading the file.
                formatterIn.Binder = new TALLALORModelBinder();

                model = (TALLALORModel)formatterIn.Deserialize(fileStream);
                cCmd_modelReadCB(model, null);
                model.read(formatterIn, fileStream);
            }
            finally
            {
                fileStream.Close();
            }
            // Set after reading, then the title is refreshed a second time so it shows the path
            // instead of "Not saved yet".
            model.filename = filename;

            setTitle();
            enableDisableMenu();
        }
        /// <summary>
        /// Only the first dropped path is loaded. The user is asked only when the current model has
        /// unsaved changes; an unmodified model is discarded without a prompt.
        /// </summary>
        private void FRNMLMMainForm_DragDrop(object sender, DragEventArgs e)
        {
            string[] files = (string[]) e.Data.GetData(DataFormats.FileDrop, false);

            if(null == files)
                return;

            if(files.Length <= 0)
                return;

            if(null  != _model)
            {
                if(_model.isModified)
                {
                    DialogResult rslt = MessageBox.Show("You will lose the unsaved data by opening new MLM file. Do you want to continue?"
                                                   , "Unsaved MLM data exist"
                                                   , MessageBoxButtons.YesNo
                                                   );
                    if(rslt == DialogResult.No)
                        return;
                }
            }

            // The old model is cleared and dropped before loading, so if loadFile throws, the form
            // is left with no model and the bare title.
            if(null  != _model)
                _model.removeAll();
            _model = null;
            setTitle();

            loadFile(files[0]);
        }

        /// <summary>
        /// Any file drop is accepted regardless of extension; loadFile decides whether the content
        /// can be read.
        /// </summary>
        private void FRNMLMMainForm_DragEnter(object sender, DragEventArgs e)
        {
            if(e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.All;
            else
                e.Effect= DragDropEffects.None;
        }

        /// <summary>
        /// Unlike open and close, this asks only for confirmation and never offers to save, so
        /// modified data is discarded on Yes.
        /// </summary>
        private void NewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if(null != _model)
            {
                DialogResult rslt = MessageBox.Show("Do you want to continue?"
                                               , "Existing data will be removed"
                                               , MessageBoxButtons.YesNo
                                               );
                if(rslt == DialogResult.No)
                    return;

                _model.removeAll();
                _model = null;
            }
            if(null != _model)
                _model.removeAll();
            _model = new TALLALORModel();
            // The panel gets the model before FRNMLMNewCommand runs on it.
            frnmlmPanel1.model = _model;

            FRNMLMNewCommand cCmd = new FRNMLMNewCommand(_model);
            cCmd.execute();

            setTitle();

            enableDisableMenu();
        }

        /// <summary>
        /// The user must confirm and may save modified data, and the old model is discarded before
        /// FRNMLMReadCmd runs. The new model arrives only through modelReadCB, so if the command
        /// raises no callback, _model stays null and title and menus show the empty state.
        /// </summary>
        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if(null != _model)
            {
                DialogResult rslt = MessageBox.Show("Before opening you have to close the existing MLM data. Do you want to continue?"
                                               , "MLM Data exist"
                                               , MessageBoxButtons.YesNo
                                               );
                if(rslt == DialogResult.No)
                    return;

                if(_model.isModified)
                {
                    DialogResult rslt2 = MessageBox.Show("Unsaved MLM data exist. Do you want to save?"
                                               ,"MLM data modified"
                                               ,MessageBoxButtons.YesNo
                                               );
                    if(rslt2 == DialogResult.Yes)
                    {
                        FRNMLMSaveCmd cmdSave = new FRNMLMSaveCmd(_model, false);
                        cmdSave.execute();
                    }
                }
            }

            if(null  != _model)
                _model.removeAll();
            _model = null;
            
            FRNMLMReadCmd cCmd = new FRNMLMReadCmd();
            cCmd.modelReadCB += new FRNMLMReadCmd.modelReadHandler(cCmd_modelReadCB);
            cCmd.execute();
            setTitle();

            enableDisableMenu();
        }

        /// <summary>
        /// Shared entry point for every newly read model, from FRNMLMReadCmd, loadFile and the
        /// quick start stream; obj must be a TALLALORModel or the cast throws. In loadFile it runs
        /// before model.read, so the panel already holds the model while its remaining data is
        /// read.
        /// </summary>
        private void cCmd_modelReadCB(object obj, EventArgs e)
        {
            _model = (TALLALORModel)obj;
            frnmlmPanel1.model = _model;
            setTitle();

            enableDisableMenu();
        }

        /// <summary>
        /// The title is refreshed afterwards so it shows whatever file name the model holds once
        /// the command has run.
        /// </summary>
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FRNMLMSaveCmd cmd = new FRNMLMSaveCmd(_model,false);
            cmd.execute();
            setTitle();
        }

        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same as save, except the command receives true.
            FRNMLMSaveCmd cmd = new FRNMLMSaveCmd(_model,true);
            cmd.execute();
            setTitle();
        }

        /// <summary>
        /// Does nothing without a model. Otherwise it asks for confirmation, offers to save if
        /// modified, then clears the model and returns the menus to the empty state.
        /// </summary>
        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if(null == _model)
                return;

            DialogResult rslt = MessageBox.Show("Are you sure you want to close?"
                                              , "Close"
                                              , MessageBoxButtons.YesNo
                                              );
            if(rslt == DialogResult.No)
                return;

            if(_model.isModified)
            {
                DialogResult rslt2 = MessageBox.Show("Do you want to save?"
                                               ,"MLM data modified"
                                               ,MessageBoxButtons.YesNo
                                               );
                if(rslt2 == DialogResult.Yes)
                {
                    FRNMLMSaveCmd cmdSave = new FRNMLMSaveCmd(_model, false);
                    cmdSave.execute();
                }
            }
            _model.removeAll();
            _model = null;
            setTitle();

            enableDisableMenu();
        }

        /// <summary>
        /// A model whose filename is C:\data\team.mlm gives the base title followed by "
        /// [C:\data\team.mlm]". A model with a null filename gives " [Not saved yet]", and no model
        /// gives the base title alone.
        /// </summary>
        private void setTitle()
        {
            if(null == _model)
            {
                this.Text = "Commission Banker 2.0";
            }
            else
            {
                string sTitle = "Not saved yet";
                if(null != _model.filename)
                    sTitle = _model.filename;
                this.Text = "Commission Banker 2.0 [" + sTitle+ "]";
            }
        }

        private void printPreviewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if(null == _model)
                return;

            // Passes true; the print-without-image entry calls the same method with false.
            _model.printPreview(true);
        }

        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if(null == _model)
                return;

            _model.print();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void pickOfThedayToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens a fixed web page in the system's default handler and then minimizes this
            // window.
            System.Diagnostics.Process.Start("http://www.daily-pick.example/pick.htm");
            WindowState = FormWindowState.Minimized;
        }

        private void helpMLMTreasureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Looks for the help file in the application folder and shows a message instead of
            // starting a process when it is missing.
            string fileName = System.AppDomain.CurrentDomain.BaseDirectory + "mlmtreasure.chm";
            FileInfo fI = new FileInfo(fileName);
            if(!fI.Exists)
            {
                MessageBox.Show("Help file missing!"
                                    , "Help not found"
                                    );
            }
            else
                System.Diagnostics.Process.Start(fileName);
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FRNMLMAboutDlg aDlg = new TalbeNor.FRNMLMAboutDlg();

            aDlg.ShowDialog();
        }

        /// <summary>
        /// The toolbar buttons forward to the menu handlers, so each action's prompts and checks
        /// live in one place.
        /// </summary>
        private void newStripButton1_Click(object sender, EventArgs e)
        {
            NewToolStripMenuItem_Click(sender, e);
        }

        private void openStripButton1_Click(object sender, EventArgs e)
        {
            openToolStripMenuItem_Click(sender, e);
        }

        private void closeStripButton1_Click(object sender, EventArgs e)
        {
            closeToolStripMenuItem_Click(sender, e);
        }

        private void saveStripButton1_Click(object sender, EventArgs e)
        {
            saveToolStripMenuItem_Click(sender, e);
        }

        private void printStripButton1_Click(object sender, EventArgs e)
        {
            printToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// The handler is attached before execute so a selection made during the command reaches
        /// cmd_mlmFileSelectedCB. The same path serves the menu item and the tip dialog's template
        /// callback.
        /// </summary>
        private void qstartStripButton1_Click(object sender, EventArgs e)
        {
            FRNMLMQuickStartCmd cmd = new FRNMLMQuickStartCmd();
            cmd.mlmFileSelectedCB += new FRNMLMQuickStartCmd.mlmFileSelectedHandler(cmd_mlmFileSelectedCB);
 
            cmd.execute();

        }

        /// <summary>
        /// Receives the chosen template as an FRNMLMQTHolder and reads a model from its fileStream
        /// as loadFile reads a file: object first, then install, then the rest through model.read.
        /// Before that, the user confirms and may save modified data. This handler closes the
        /// holder's stream, so it cannot be read again afterwards.
        /// </summary>
        private void cmd_mlmFileSelectedCB(object cntrl, EventArgs e)
        {
            FRNMLMQTHolder qth = (FRNMLMQTHolder) cntrl;
            if(null == qth)
                return;

            if(null  != _model)
            {
                DialogResult rslt = MessageBox.Show("Do you want to continue?"
                                               , "Existing data will be removed"
                                               , MessageBoxButtons.YesNo
                                               );
                if(rslt == DialogResult.No)
                    return;

                if(_model.isModified)
                {
                    DialogResult rslt2 = MessageBox.Show("Do you want to save?"
                                               ,"MLM data modified"
                                               ,MessageBoxButtons.YesNo
                                               );
                    if(rslt2 == DialogResult.Yes)
                    {
                        FRNMLMSaveCmd cmdSave = new FRNMLMSaveCmd(_model, false);
                        cmdSave.execute();
                    }
                }
            }

            if(null  != _model)
                _model.removeAll();
            _model = null;

            Stream fileStream = qth.fileStream;
            try
            {
                BinaryFormatter formatterIn = new BinaryFormatter();

                TALLALORModel model = (TALLALORModel)formatterIn.Deserialize(fileStream);
                cCmd_modelReadCB(model, null);
                model.read(formatterIn, fileStream);
            }
            finally
            {
                fileStream.Close();
            }

            enableDisableMenu();
        }
        private void helpStripButton1_Click(object sender, EventArgs e)
        {
            helpMLMTreasureToolStripMenuItem_Click(sender, e);
        }

        private void exitStripButton1_Click(object sender, EventArgs e)
        {
            exitToolStripMenuItem_Click(sender, e);
        }

        private void printPreviewStripButton1_Click(object sender, EventArgs e)
        {
            printPreviewToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// The text is set for the new state before the flag flips: with tips on, clicking turns
        /// them off and the item then offers to show them again.
        /// </summary>
        private void showTipMenuItem_Click(object sender, EventArgs e)
        {
            if(_showTips)
                this.showTipMenuItem.Text = "Show tip at &startup";
            else
                this.showTipMenuItem.Text = "Do not show tip at &startup";
            _showTips = !_showTips;
        }

        /// <summary>
        /// Refreshes the tip item's text when the Help menu is clicked, since the tip dialog
        /// callbacks can clear _showTips without touching the menu.
        /// </summary>
        private void helpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if(_showTips)
                this.showTipMenuItem.Text = "Do not show tip at &startup";
            else
                this.showTipMenuItem.Text = "Show tip at &startup";
        }

        private void quickStartTemplatesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            qstartStripButton1_Click(sender, e);
        }

        private void quickreferenceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string fileName = System.AppDomain.CurrentDomain.BaseDirectory + "QuickStart.chm";
            FileInfo fI = new FileInfo(fileName);
            if(!fI.Exists)
            {
                MessageBox.Show("Quick start help file missing!"
                                    , "Quick start not found"
                                    );
            }
            else
                System.Diagnostics.Process.Start(fileName);
        }

        /// <summary>
        /// Same guard as the print handlers; calls printPreview with false.
        /// </summary>
        private void printWithoutImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if(null == _model)
                return;

            _model.printPreview(false);
        }
        #endregion EventHandlers


    } // class
} // namespace
