/*
 * Saves a model, first asking for a target file in a save dialog when a save-as is requested or
 * the model has no file name yet. Cancelling that dialog leaves the model unsaved.
 */
namespace TalmeRex
{
    public class FRNMLMSaveCmd : FRNMLMCommand
    {
        private AldeZo.TALLALORModel _mdl = null;
        private bool _saveAs = false;

        public FRNMLMSaveCmd(AldeZo.TALLALORModel mdl, bool saveAs)
        {
            _mdl = mdl;
            _saveAs = saveAs;
        }

        public override void execute()
        {
            if (null == _mdl)
                return;

            // Either condition opens the dialog, so a model that has never been named cannot reach
            // save() without a file name.
            if (_saveAs || null == _mdl.filename)
            {
                System.Windows.Forms.SaveFileDialog dlg = new System.Windows.Forms.SaveFileDialog();
                dlg.Filter = "Commission Banker file(*.mlm)|*.mlm";

                if (System.Windows.Forms.DialogResult.OK != dlg.ShowDialog())
                    return;

                _mdl.filename = dlg.FileName;
            }

            _mdl.save();
        }
    }
}
