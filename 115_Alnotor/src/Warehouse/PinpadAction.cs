/*
 * Declares the settings of a POS pin-pad payment action. The constructor seeds the string
 * properties with defaults, and everything else is a plain auto-property without logic.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Alnotor.Warehouse.Design;
using MultiLang;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
    [ComVisible(false)]
    [ml_DisplayTypeName("BLL76w-488", "POS: PinPad payment")]
    [ml_DisplayGroup("BMG4ow-839", "POS")]
    public class PinpadAction : Action
    {
        public PinpadAction()
        {
            // The device and provider defaults are literal texts in braces naming global
            // variables, and this class stores them without resolving them. Amount, description,
            // the client contact fields and the error transition start empty rather than null.
            BluetoothDevice = "{GlobalVars.PinPad}";
            Amount = "";
            Description = "";
            ClientEmail = "";
            ClientPhone = "";
            ErrorDirection = "";
            // The purchase result key defaults to a fixed name. PinpadTransactionIdKey is not set
            // here and stays null, OperationType keeps its enum's default value, and
            // RequestScreenSignature stays false.
            PinpadPurchaseResultKey = "PinpadPurchaseResult";
            PinpadProvider = "{GlobalVars.PinPadProvider}";
        }

        public string BluetoothDevice
        {
            get; set;
        }

        public string Amount
        {
            get; set;
        }

        public string Description
        {
            get; set;
        }

        public string ClientEmail
        {
            get; set;
        }

        public string ClientPhone
        {
            get; set;
        }

        [Editor("Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        [TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
        public string ErrorDirection
        {
            get; set;
        }

        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool RequestScreenSignature
        {
            get; set;
        }

        public string PinpadPurchaseResultKey
        {
            get; set;
        }

        public PinpadOperationType OperationType
        {
            get; set;
        }

        public string PinpadTransactionIdKey
        {
            get; set;
        }

        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string PinpadProvider
        {
            get; set;
        }
    }
}
