/*
 * Flags values combine, so 3 means Launch1C plus WriteConnector.
 */
using System;

namespace Alnotor.ZalvaVik.Desktop.Views.OneC
{
    [Flags]
    public enum SaveSettinsAction
    {
        Undefined = 0,
        Launch1C = 1,
        WriteConnector = 2,
    }
}
