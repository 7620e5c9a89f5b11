/*
 * Base for actions that do all their work in a parameterless execute.
 */
namespace TalmeRex
{
    public abstract class FRNMLMCommand
    {
        public FRNMLMCommand()
        {
        }

        public abstract void execute();
    }
}
