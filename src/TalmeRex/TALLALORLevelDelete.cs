/*
 * Deletes one level from the model, but only if getPersonAt finds no person at that level's number
 * and the user confirms in a Yes/No box.
 */
namespace TalmeRex
{
    public class TALLALORLevelDelete : FRNMLMCommand
    {
        private AldeZo.FRNMLMLevel _level = null;
        private AldeZo.TALLALORModel _mdl = null;

        public TALLALORLevelDelete(AldeZo.FRNMLMLevel tp, AldeZo.TALLALORModel mdl)
        {
            _level = tp;
            _mdl = mdl;
        }

        public override void execute()
        {
            if (null == _level || null == _mdl)
                return;

            // Unlike deleting the child levels, the check is on this level's own number; a null
            // list counts as no persons.
            System.Collections.ArrayList list = _mdl.getPersonAt(_level.level);
            int childrenCount = 0;
            if (null != list)
                childrenCount = list.Count;

            if (0 < childrenCount)
            {
                System.Windows.Forms.MessageBox.Show("Cannot delete level " + _level.name + " as mbmber exists", 
                    "Member Exists");
                return;
            }

            System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show("Do you want to delete level " + _level.name, "Delete", System.Windows.Forms.MessageBoxButtons.YesNo);

            // Any answer other than No, which with Yes/No buttons means Yes, removes the level.
            if (System.Windows.Forms.DialogResult.No == result)
            {
                return;
            }

            _mdl.removeLevel(_level);
        }
    }
}
