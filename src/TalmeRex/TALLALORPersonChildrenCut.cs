/*
 * Passes a person to the model's cutChildren; only the model is checked, so a null person is
 * passed on as is.
 */
namespace TalmeRex
{
    public class TALLALORPersonChildrenCut : FRNMLMCommand
    {
        private AldeZo.FRNMLMPerson _person = null;
        private AldeZo.TALLALORModel _mdl = null;

        //cut all the person's children
        public TALLALORPersonChildrenCut(AldeZo.FRNMLMPerson per, AldeZo.TALLALORModel mdl)
        {
            _person = per;
            _mdl = mdl;
        }

        public override void execute()
        {
            if( null != _mdl)
                _mdl.cutChildren(_person);
        }
    }
}
