/*
 * Fills a modal dialog with one tile per embedded plan template, found from the executing
 * assembly's resource names. Clicking a tile raises mlmFileSelectedCB with that tile as sender, so
 * the handler can read its fileStream; the dialog then closes. The dialog lives in _dlg so the
 * click handler can close the form that execute is still waiting on.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using TALLALORResource;

namespace FRNMLMQuickStart
{
    // shows the plan templates that ship in the program; picking one hands it on with mlmFileSelectedCB
    public class FRNMLMQuickStartCmd : TalmeRex.FRNMLMCommand
    {
        private const string _resPrefix = "FRNMLMQuickStart.";
        private Form _dlg = null;

        public FRNMLMQuickStartCmd()
        {
        }

        public override void execute()
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            FRNImages images = new FRNImages();
            images.initImages(asm);
            images.postFix = _resPrefix;

            FlowLayoutPanel panel = new FlowLayoutPanel();
            panel.AutoScroll = true;
            panel.BackColor = System.Drawing.Color.White;
            panel.Dock = DockStyle.Fill;

            // Sorting the names puts the tiles in name order, since the panel lays them out in the
            // order they are added.
            string[] names = asm.GetManifestResourceNames();
            Array.Sort(names);
            foreach (string resName in names)
            {
                // Only names that both start with the prefix and end in .mlm become tiles; other
                // resources, such as the pictures, are skipped.
                if (!resName.StartsWith(_resPrefix) || !resName.EndsWith(".mlm"))
                    continue;

                // The prefix and the 4 characters of ".mlm" are cut off. For
                // "FRNMLMQuickStart.Binary.mlm" (27 chars), Substring(17, 27 - 17 - 4 = 6) gives
                // "Binary", and the picture is then looked up as "Binary.png".
                string templateName = resName.Substring(_resPrefix.Length, resName.Length - _resPrefix.Length - 4);
                FRNMLMQTHolder qth = new FRNMLMQTHolder(templateName, resName, images.getImage4PostFixName(templateName + ".png"));
                qth.Click += new EventHandler(qth_Click);
                panel.Controls.Add(qth);
            }

            _dlg = new Form();
            _dlg.ClientSize = new System.Drawing.Size(480, 200);
            _dlg.Controls.Add(panel);
            _dlg.FormBorderStyle = FormBorderStyle.FixedDialog;
            _dlg.MaximizeBox = false;
            _dlg.MinimizeBox = false;
            _dlg.Name = "FRNMLMQuickStartDlg";
            _dlg.ShowIcon = false;
            _dlg.ShowInTaskbar = false;
            _dlg.StartPosition = FormStartPosition.CenterParent;
            _dlg.Text = "Quick start Templates";
            // ShowDialog blocks until a tile click or the close box ends it, and only then is the
            // form disposed.
            _dlg.ShowDialog();
            _dlg.Dispose();
        }

        private void qth_Click(object sender, EventArgs e)
        {
            // The clicked tile is passed as cntrl and the EventArgs are null. With no handler, the
            // click only closes the dialog.
            if (null != mlmFileSelectedCB)
                mlmFileSelectedCB(sender, null);

            _dlg.Close();
        }

        public delegate void mlmFileSelectedHandler(object cntrl, EventArgs e);
        public event mlmFileSelectedHandler mlmFileSelectedCB = null;
    }
}
