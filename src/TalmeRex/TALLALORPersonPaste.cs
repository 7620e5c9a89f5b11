/*
 * Pastes onto a person through the model and reports a paste overflow with an error box.
 */
using System;

namespace TalmeRex
{
    public class TALLALORPersonPaste : FRNMLMCommand
    {
        private AldeZo.FRNMLMPerson _person = null;
        private AldeZo.TALLALORModel _mdl = null;
        public TALLALORPersonPaste(AldeZo.FRNMLMPerson per, AldeZo.TALLALORModel mdl)
        {
            _person = per;
            _mdl = mdl;
        }

        public override void execute()
        {
            if (null == _mdl)
                return;

            // The handler is attached only around this paste, so overflows from other model
            // callers show no box here; removing a fresh delegate works because delegates with the
            // same target and method are equal.
            _mdl.pasteOverflowCB += new AldeZo.TALLALORModel.pasteOverflowHandler(_mdl_pasteOverflowCB);
            _mdl.paste(_person);
            _mdl.pasteOverflowCB -= new AldeZo.TALLALORModel.pasteOverflowHandler(_mdl_pasteOverflowCB);
        }

        private void _mdl_pasteOverflowCB(object parent, EventArgs e)
        {
            System.Windows.Forms.MessageBox.Show("Cannot paste more than the available levels",
                                    "Paste Error", System.Windows.Forms.MessageBoxButtons.OK,
                                    System.Windows.Forms.MessageBoxIcon.Error);
        }
    }
}
