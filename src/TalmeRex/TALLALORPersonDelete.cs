/*
 * Removes a person from a model after a Yes/No confirmation that names the person. If the person
 * or the model is missing, the command ends without asking.
 */
namespace TalmeRex
{
    public class TALLALORPersonDelete : FRNMLMCommand
    {
        private AldeZo.FRNMLMPerson _person = null;
        private AldeZo.TALLALORModel _mdl = null;

        public TALLALORPersonDelete(AldeZo.FRNMLMPerson tp, AldeZo.TALLALORModel mdl)
        {
            _person = tp;
            _mdl = mdl;
        }

        public override void execute()
        {
            if (null == _person || null == _mdl)
                return;

            System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show("Do you want to delete " + _person.name, "Delete", System.Windows.Forms.MessageBoxButtons.YesNo);

            // Only an explicit No stops the removal; Yes falls through to removePerson.
            if (System.Windows.Forms.DialogResult.No == result)
                return;

            _mdl.removePerson(_person);
        }
    }
}
