/*
 * Creates an empty level, lets the user edit it in the level dialog, and inserts it into the model
 * only when the dialog raises its OK callback.
 */
using System;

namespace TalmeRex
{
    public class FRNMLMInsertLevel : FRNMLMCommand
    {
        private AldeZo.FRNMLMLevel _newLevel = null;
        private AldeZo.FRNMLMLevel _prevlevel = null;
        private AldeZo.TALLALORModel _mdl = null;

        public FRNMLMInsertLevel(AldeZo.FRNMLMLevel lvl, AldeZo.TALLALORModel mdl, bool insertBelow)
        {
            if (null == lvl)
                return;

            _mdl = mdl;

            // Inserting below passes the given level itself to insertLevel; otherwise its father
            // is passed, and that father must be a level for the cast to succeed.
            if (insertBelow)
                _prevlevel = lvl;
            else
                _prevlevel = (AldeZo.FRNMLMLevel)lvl.father;

            _newLevel = new AldeZo.FRNMLMLevel();
        }

        public override void execute()
        {
            if( null == _newLevel)
                return;

            FRNMLMLevelDlg dlg = new FRNMLMLevelDlg(_newLevel, _mdl);
            dlg.okPressedCB += new FRNMLMLevelDlg.okPressedHandler(dlg_okPressedCB);
            dlg.ShowDialog();
        }

        private void dlg_okPressedCB(object obj, EventArgs e)
        {
            if(null == _newLevel || null==_mdl)
                return;

            _mdl.insertLevel(_newLevel, _prevlevel);
        }
    }
}
