/*
 * Enums for the setup wizard's choices: product version, connection method, reason for quitting
 * and quit-dialog result. NotSelected is set far apart from v0 and v1.
 */
using System.Windows;

namespace Alnotor.ZalvaVik.Desktop
{
    public enum VersionProductWizard
    {
        v0,
        v1,
        NotSelected = 99999999,
    }

    public enum ConnectionMethodType
    {
        notChosen,
        localOneCConfiguring,
        RemoteOneCConfiguring,
        OneCFreshConfiguring,
        HelpWithConfiguring,
    }

    public enum QuittingReason
    {
        SetupLater,
        ConfigureAnotherWay
    }

    public enum QuitSetupWizardResult
    {
        Ok,
        Cancel
    }
}
