/*
 * Shows the person dialog for one person and model, and re-raises the dialog's OK callback as its
 * own okPressedCB event.
 */
using System;

namespace TalmeRex
{
    public class FRNMLMPersonCmd : FRNMLMCommand
    {
        private AldeZo.FRNMLMPerson _per = null;
        private AldeZo.TALLALORModel _mdl = null;

        public FRNMLMPersonCmd(AldeZo.FRNMLMPerson tp, AldeZo.TALLALORModel mdl)
        {
            _per = tp;
            _mdl = mdl;
        }

        public override void execute()
        {
            FRNMLMPersonDlg dlg = new FRNMLMPersonDlg(_per, _mdl);
            dlg.okPressedCB += new FRNMLMPersonDlg.okPressedHandler(dlg_okPressedCB);
            dlg.ShowDialog();
        }

        public event okPressedHandler okPressedCB = null;
        private void dlg_okPressedCB(object obj, EventArgs e)
        {
            // Listeners receive the person as sender and null event arguments; with no subscribers
            // the OK press is ignored.
            if (null != okPressedCB)
                okPressedCB(_per, null);
        }

        public delegate void okPressedHandler(object obj, EventArgs e);
    }
}
