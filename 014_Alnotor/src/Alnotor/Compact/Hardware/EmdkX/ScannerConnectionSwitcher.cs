/*
 * Holds at most one of two scanner implementations, EMDK or DataWedge, and picks between them
 * using the shared preference "scanner_connection_method". GetScanner is the only entry point. On
 * its first call, or on every call when runtimeSwitch is set, it reads the expected method from
 * preferences. When that differs from the current method, it disposes the old scanner, builds the
 * new one through the supplied factory, and writes the choice back to preferences. The static
 * Create helper lets callers omit the type arguments.
 */
using Android.Content;
using Android.OS;
using Android.Preferences;
using Alnotor.Warehouse.Compact;
using System;

namespace Alnotor.Compact.Hardware.EmdkX
{
    internal class ScannerConnectionSwitcher<EmdkScanner, DataWedgeScanner> where EmdkScanner : BarcodeScanner where DataWedgeScanner : BarcodeScanner
    {
        private readonly Context context;
        private readonly Func<EmdkScanner> createEmdkScanner;
        private readonly Func<DataWedgeScanner> createDataWedgeScanner;
        /// <summary>
        /// When false, preferences are read only while currentConnection is still None, so the
        /// first choice sticks for this instance.
        /// </summary>
        private readonly bool runtimeSwitch;
        private EmdkScanner emdkScanner;
        private DataWedgeScanner dataWedgeScanner;
        /// <summary>
        /// Starts as None, and GetScanner treats that as "not yet chosen".
        /// </summary>
        private ConnectionMethod currentConnection;
        private ConnectionMethod defaultConnection;

        public ScannerConnectionSwitcher(Context context, Func<EmdkScanner> createEmdkScanner, Func<DataWedgeScanner> createDataWedgeScanner, bool runtimeSwitch = false, ConnectionMethod defaultConnection = ConnectionMethod.DataWedge)
        {
            this.context = context;
            this.createEmdkScanner = createEmdkScanner;
            this.createDataWedgeScanner = createDataWedgeScanner;
            this.runtimeSwitch = runtimeSwitch;
            this.currentConnection = ConnectionMethod.None;
            this.defaultConnection = defaultConnection;
        }

        private ConnectionMethod ExpectedConnectionMethod()
        {
            var sp = PreferenceManager.GetDefaultSharedPreferences(context);
            // A missing key yields defaultConnection; a present key must hold exactly "EMDK" or
            // "Data Wedge", and any other text throws.
            if (sp.Contains("scanner_connection_method"))
            {
                var connectionMethod = sp.GetString("scanner_connection_method", defaultConnection.ToString());

                if (connectionMethod == "EMDK")
                {
                    return ConnectionMethod.Emdk;
                }
                else if (connectionMethod == "Data Wedge")
                {
                    return ConnectionMethod.DataWedge;
                }
                else
                {
                    throw new Exception("Unexpected 'scanner_connection_method' preference value.");
                }
            }
            else
            {
                return defaultConnection;
            }
        }
        private void ChangeConnectionMethod(ConnectionMethod expectedConnection)
        {
            // Callers must pass a method different from the current one; GetScanner checks this
            // first, so the throw below only fires on misuse.
            if (expectedConnection != currentConnection)
            {
                if (expectedConnection == ConnectionMethod.Emdk)
                {
                    // The old scanner is disposed before the new one is built, so both never exist
                    // at once.
                    dataWedgeScanner?.Dispose();
                    dataWedgeScanner = null;
                    emdkScanner = createEmdkScanner();
                    currentConnection = expectedConnection;
                    Log.LogCatDiag($"Scanner changed to {currentConnection}, value {((emdkScanner == null) ? "is NULL" : "exists")}.", "MS-ScanSwitch", "ChangeConnectionMethod");
                }
                else if (expectedConnection == ConnectionMethod.DataWedge)
                {
                    emdkScanner?.Dispose();
                    emdkScanner = null;
                    dataWedgeScanner = createDataWedgeScanner();
                    currentConnection = expectedConnection;
                    Log.LogCatDiag($"Scanner changed to {currentConnection}, value {((dataWedgeScanner == null) ? "is NULL" : "exists")}.", "MS-ScanSwitch", "ChangeConnectionMethod");
                }
                else
                {
                    // None is ignored without saving or changing state.
                    return;
                }

                // After the first switch the key is always present, so later reads return the
                // saved method instead of defaultConnection.
                SaveConnectionTypeToShared();

            }
            else
            {
                throw new InvalidOperationException($"{nameof(expectedConnection)} has same value as {nameof(currentConnection)}:'{currentConnection}'.");
            }
        }

        /// <summary>
        /// Checks if connection type differs (from setting preferences) from current connection
        /// and switches current connection to preferred one if needed.
        /// </summary>
        public BarcodeScanner GetScanner()
        {
            // Example with runtimeSwitch false and no saved key: the first call sees None, gets
            // DataWedge, builds it and saves "Data Wedge"; later calls skip straight to returning
            // it.
            if (runtimeSwitch || currentConnection == ConnectionMethod.None)
            {
                var expectedConnection = ExpectedConnectionMethod();
                if (expectedConnection != currentConnection)
                {
                    ChangeConnectionMethod(expectedConnection);
                }
            }
            // A factory that returned null leaves currentConnection set but no scanner, and this
            // method then throws.
            if (currentConnection == ConnectionMethod.DataWedge && dataWedgeScanner != null)
            {
                return dataWedgeScanner;
            }
            else if (currentConnection == ConnectionMethod.Emdk && emdkScanner != null)
            {
                return emdkScanner;
            }
            throw new Exception("Connection state is invalid.");
        }

        private void SaveConnectionTypeToShared()
        {
            // Only Emdk and DataWedge are written, as the same strings ExpectedConnectionMethod
            // parses back.
            if (currentConnection == ConnectionMethod.None) { return; }

            string connectionMethod = string.Empty;
            if (currentConnection == ConnectionMethod.Emdk)
            {
                connectionMethod = "EMDK";
            }
            else if (currentConnection == ConnectionMethod.DataWedge)
            {
                connectionMethod = "Data Wedge";
            }

            var preferencesEditor = PreferenceManager.GetDefaultSharedPreferences(context).Edit();
            preferencesEditor.PutString("scanner_connection_method", connectionMethod);
            // Apply writes asynchronously, while the in-memory preferences reflect the change at
            // once.
            preferencesEditor.Apply();
        }
    }

    /// <summary>
    /// The non-generic class lets the compiler infer both scanner types from the factory lambdas.
    /// </summary>
    internal static class ScannerConnectionSwitcher
    {
        public static ScannerConnectionSwitcher<TEmdkScanner, TDataWedgeScanner> Create<TEmdkScanner, TDataWedgeScanner>(
            Context context,
            Func<TEmdkScanner> createEmdkScanner, 
            Func<TDataWedgeScanner> createDataWedgeScanner,
            bool runtimeSwitch = false,
            ConnectionMethod defaultConnection = ConnectionMethod.DataWedge) where TEmdkScanner : BarcodeScanner where TDataWedgeScanner : BarcodeScanner
        {
            return new ScannerConnectionSwitcher<TEmdkScanner, TDataWedgeScanner>(context, createEmdkScanner, createDataWedgeScanner, runtimeSwitch, defaultConnection);
        }
    }
}
