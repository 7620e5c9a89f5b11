/*
 * Removes every child level under a level after two checks and a confirmation: no person may sit
 * one level below it, and it must have at least one child level.
 */
namespace TalmeRex
{
    public class TALLALORLevelAllChildrenDelete : FRNMLMCommand
    {
        private AldeZo.FRNMLMLevel _level = null;
        private AldeZo.TALLALORModel _mdl = null;


        public TALLALORLevelAllChildrenDelete(AldeZo.FRNMLMLevel tp, AldeZo.TALLALORModel mdl)
        {
            _level = tp;
            _mdl = mdl;
        }

        public override void execute()
        {
            if (null == _level || null == _mdl)
                return;

            //deleting all the children levels
            System.Collections.ArrayList list = _mdl.getPersonAt(_level.level + 1);

            int childrenCount = 0;
            if (null != list)
                childrenCount = list.Count;

            if (0 < childrenCount)
            {
                System.Windows.Forms.MessageBox.Show("Cannot delete member level of " + _level.name + " as mbmber exists",
                    "Member Exists");
                return;
            }

            // With no child levels the user is told and nothing changes.
            if (1 > _level.childCount)
            {
                System.Windows.Forms.MessageBox.Show("No level to delete", "Member level doesnot exist");
                return;
            }

            System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show("Do you want to delete all existing member levels?", "Delete all member levels", System.Windows.Forms.MessageBoxButtons.YesNo);

            if (System.Windows.Forms.DialogResult.No == result)
                return;

            _mdl.removeAllLevelChildren(_level);
        }
    }
}
