/*
 * Opens the new-model dialog modally on the given model; execute returns only after the dialog
 * closes.
 */
namespace TalmeRex
{
    public class FRNMLMNewCommand : FRNMLMCommand
    {
        private AldeZo.TALLALORModel _model;
        public FRNMLMNewCommand(AldeZo.TALLALORModel mdl)
        {
            _model = mdl;
        }
        public override void execute()
        {
            FRNMLMNewDialog newDlg = new FRNMLMNewDialog(_model);
            newDlg.ShowDialog();
        }
    }
}
