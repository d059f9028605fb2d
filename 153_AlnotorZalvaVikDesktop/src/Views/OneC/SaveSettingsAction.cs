/*
 * Bit flags for actions after settings are saved; they combine, and None means no action.
 */
using System;

namespace Alnotor.ZalvaVik.Desktop.Views.OneC
{
    [Flags]
    public enum SaveSettingsAction
    {
        None = 0,
        Launch1C = 1,
        WriteConnector = 2,
    }
}
