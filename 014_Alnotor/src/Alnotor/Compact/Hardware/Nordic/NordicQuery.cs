/*
 * Builds one imager configuration string for the reader's barcode accessory and sends it. A fixed
 * set of commands and the prefix commands from NordicCommands are queued at construction.
 * Barcode-type commands go into a second list that drops duplicates and contradicting commands,
 * and SendCommand joins both lists between fixed start and end markers. The result is kept in a
 * static field and resent by a static handler on every ConnectedCallBack, so the reader gets the
 * latest configuration after each reconnect even if it was offline when SendCommand ran. Dispose
 * removes that subscription.
 */
using Alnotor.Barcoding;
using MelleVia;

using Com.Nordicid.Nurapi;

using System;
using System.Collections.Generic;
using System.Linq;
using static Alnotor.Compact.Hardware.Nordic.NordicCommands;

namespace Alnotor.Compact.Hardware.Nordic
{
    internal class NordicQuery : IDisposable
    {
        private List<string> _commands;

        private List<BarcodeTypeCommand> _readableTypesCommands;

        /// <summary>
        /// Shared by all instances: the latest SendCommand from any NordicQuery is what gets resent
        /// on connect.
        /// </summary>
        private static string _currentImagerCmd = string.Empty;

        internal NordicQuery()
        {
            _commands = new List<string>();

            _readableTypesCommands = new List<BarcodeTypeCommand>();

            addCommand("OG", "YZ", "BLX", "X/Q");

            addCommand(GetPrefixesCommand().ToArray());

            // Removing before adding keeps the static handler from being subscribed twice.
            NordicApi.ApiListener.ConnectedCallBack -= sendCommandToReader;
            NordicApi.ApiListener.ConnectedCallBack += sendCommandToReader;
        }

        public void Dispose()
        {
            NordicApi.ApiListener.ConnectedCallBack -= sendCommandToReader;
        }

        /// <summary>
        /// Enable only one barcodeType, other barcode type disable
        /// </summary>
        /// <param name="barcodeType">Barcode type for activate</param>
        public void EnableSingleBarcodeType(BarcodeType barcodeType)
        {
            // Clearing first leaves only the EnableOnly command; First throws if
            // SingleEnableCommands has no matching entry.
            _readableTypesCommands.Clear();
            var singleEnable = SingleEnableCommands.Values.First(command => command.BarcodeType == barcodeType && command.Type == BarcodeTypeCommand.CommandType.EnableOnly);

            addCommand(singleEnable);
        }

        public void EnableBarcodeType(BarcodeType barcodeType)
        {
            togleBarcodeType(barcodeType, BarcodeTypeCommand.CommandType.Enable);
        }

        public void DisableBarcodeType(BarcodeType barcodeType)
        {
            togleBarcodeType(barcodeType, BarcodeTypeCommand.CommandType.Disable);
        }

        public void EnableAllBarcodeType()
        {
            addCommand(BarcodeTypes.Enable.All);
        }

        public void DisableAllBarcodeType()
        {
            addCommand(BarcodeTypes.Disable.All);
        }

        public void SendCommand()
        {
            // Stored even when disconnected, so the ConnectedCallBack handler can send it later.
            _currentImagerCmd = commandsToString();

            if (NordicApi.ScannerState == RfidReaderState.Connected)
            {
                sendCommandToReader();
            }
        }

        private void togleBarcodeType(BarcodeType barcodeType, BarcodeTypeCommand.CommandType commandType)
        {
            // First throws InvalidOperationException when RevertableCommands has no command of
            // this type and kind.
            var command = RevertableCommands.Values.First(command => command.BarcodeType == barcodeType && command.Type == commandType);

            addCommand(command);
        }

        private void addCommand(params string[] commands)
        {
            foreach (var command in commands)
            {
                _commands.Add(command);
            }
        }

        private void addCommand(BarcodeTypeCommand btCommand)
        {
            // Null commands and exact duplicates are ignored, so enabling the same type twice adds
            // one entry.
            if (btCommand == null || _readableTypesCommands.Contains(btCommand))
            {
                return;
            }

            // An all-types command starts a new list, dropping every earlier type command.
            if (btCommand == BarcodeTypes.Disable.All || btCommand == BarcodeTypes.Enable.All)
            {
                _readableTypesCommands = new List<BarcodeTypeCommand>();
            }
            else
            {
                // Removing the reverse keeps at most one of enable and disable for a type. For
                // example, enabling a type after disabling it leaves only the enable command,
                // appended at the end.
                var revCmd = NordicCommands.GetReverseCommand(btCommand);

                if (revCmd != null && _readableTypesCommands.Contains(revCmd))
                {
                    _readableTypesCommands.Remove(revCmd);
                }
            }

            _readableTypesCommands.Add(btCommand);
        }

        private string commandsToString()
        {
            List<string> cList = new List<string>();
            cList.Add("@MENU_OPTO@ZZ");
            cList.AddRange(_commands);

            _readableTypesCommands.ForEach(btCommand =>
            {
                cList.Add(btCommand.ToString());
            });

            cList.Add("ZZ@OTPO_UNEM@");

            return string.Join("@", cList);
        }

        private static void sendCommandToReader()
        {
            // Nothing is sent before the first SendCommand, because the static string starts
            // empty; send errors are logged and swallowed.
            if (!String.IsNullOrEmpty(_currentImagerCmd))
            {
                try
                {
                    NordicApi.NurAcces.ImagerCmd(_currentImagerCmd, ACC_IMAGER_TYPE.Opticon);
                }
                catch (Exception ex)
                {
                    Alnotor.Log.Write(LR.Get("Send nordic command error!"), ex);
                }
            }
        }
    }
}
