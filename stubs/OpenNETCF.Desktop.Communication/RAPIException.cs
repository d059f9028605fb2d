// Stand-in for OpenNETCF.Desktop.Communication, the desktop RAPI library (no registry serves it): only RAPIException,
// the error of a RAPI call that 097's TerminalConnector catches around a file copy to a docked terminal. The docked
// terminal here is the model's Terminal over the System.Devices stand-in, whose errors are ordinary exceptions.
namespace OpenNETCF.Desktop.Communication
{
    public class RAPIException : System.Exception
    {
    }
}
