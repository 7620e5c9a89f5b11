/*
 * Deletes all children of a person once the user confirms in a Yes/No box listing who will go. A
 * null or empty child list does nothing and shows no message.
 */
namespace TalmeRex
{
    public class TALLALORPersonAllChildrenDelete : FRNMLMCommand
    {
        private AldeZo.FRNMLMPerson _person = null;
        private AldeZo.TALLALORModel _mdl = null;

        public TALLALORPersonAllChildrenDelete(AldeZo.FRNMLMPerson tp, AldeZo.TALLALORModel mdl)
        {
            _person = tp;
            _mdl = mdl;
        }

        public override void execute()
        {
            if (null != _person && null != _mdl)
            {
                System.Collections.ArrayList children = _person.getAllChildren();
                if (null != children)
                {
                    int len = children.Count;
                    if (0 < len)
                    {
                        string str = "Do you want to delete all the following members";
                        // One child gets a short question by name; several are listed one name per
                        // line under a heading, so three non-null children give four lines.
                        if (1 == len)
                            str = "Do you want to delete " + ((AldeZo.FRNMLMBasePerson)children[0]).name;
                        else
                        {
                            for (int i = 0; i < len; ++i)
                            {
                                AldeZo.FRNMLMBasePerson p = (AldeZo.FRNMLMBasePerson)children[i];
                                // Null entries are left out of the text but still counted in len,
                                // so they still pick the multi-name form.
                                if (null != p)
                                {
                                    str = str + '\n' + p.name;
                                }
                            }
                        }

                        // The title names the parent whose children are removed.
                        System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(str, "Delete all member of " + _person.name, System.Windows.Forms.MessageBoxButtons.YesNo);
                        if (System.Windows.Forms.DialogResult.No == result)
                            return;

                        _mdl.removeAllPersonChildren(_person);
                    }
                }
            }
        }
    }
}
