/*
 * Forwards a person to the model's cut, doing nothing when the model is null; the person itself is
 * not checked.
 */
namespace TalmeRex
{
    public class TALLALORPersonCut : FRNMLMCommand
    {
        private AldeZo.FRNMLMPerson _person = null;
        private AldeZo.TALLALORModel _mdl = null;

        public TALLALORPersonCut(AldeZo.FRNMLMPerson per, AldeZo.TALLALORModel mdl)
        {
            _person = per;
            _mdl = mdl;
        }

        public override void execute()
        {
            if (null != _mdl)
                _mdl.cut(_person);
        }

    }
}
