/*
 * Builds an FB command: empty, from a parsed name and source line, or from a FEEDBACK_PORT value.
 */
namespace MelleVia.Printing.PPLE.Commands
{
    public class FB_INSTALL_FEEDBACK_PORT : PPLECommand
    {
        public FB_INSTALL_FEEDBACK_PORT()
        {
            Name = "FB";
        }
        public FB_INSTALL_FEEDBACK_PORT(string name, string sourceString)
        {
            Name = name;
            SourceString = sourceString;
        }

        public FB_INSTALL_FEEDBACK_PORT(FEEDBACK_PORT feedbackPort) : this()
        {
            // Adds the enum's underlying number as text, not its member name.
            StringParameters.Add(((int)feedbackPort).ToString());
        }
    }
}
