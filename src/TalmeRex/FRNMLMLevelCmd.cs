/*
 * On execute, shows the level dialog modally for the stored level and model, then disposes it once
 * it closes. A null level makes execute do nothing.
 */
namespace TalmeRex
{
    public class FRNMLMLevelCmd : FRNMLMCommand
    {
        private AldeZo.FRNMLMLevel _level = null;
        private AldeZo.TALLALORModel _mdl = null;

        public FRNMLMLevelCmd(AldeZo.FRNMLMLevel lvl, AldeZo.TALLALORModel mdl)
        {
            _level = lvl;
            _mdl = mdl;
        }

        public override void execute()
        {
            if (null == _level)
                return;

            FRNMLMLevelDlg dlg = new FRNMLMLevelDlg(_level, _mdl);
            dlg.ShowDialog();
            dlg.Dispose();
        }
    }
}
