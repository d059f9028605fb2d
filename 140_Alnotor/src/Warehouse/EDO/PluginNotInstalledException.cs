/*
 * Defines an exception type that simply passes its message to the base Exception.
 */
using System;

namespace Alnotor.Warehouse.EDO {
    public class PluginNotInstalledException : Exception {
        public PluginNotInstalledException(String message) : base(message)
        {
        }
    }
}
