/*
 * Holds the settings of a payment terminal action, derived from the plain Action rather than
 * VisualAction. The device and provider default to brace templates naming GlobalVars entries, and
 * the purchase result key defaults to PinpadPurchaseResult. The amount, texts, contact fields and
 * error direction start empty. PinpadTransactionIdKey starts null, RequestScreenSignature starts
 * false, and OperationType starts at its enum default.
 */
using System;
using Alnotor.DataCollection;
using Alnotor.Warehouse;
using Alnotor.Execution;
using System.ComponentModel.DataAnnotations;


namespace Alnotor.Warehouse
{
	public class PinpadAction : Action
	{
		public PinpadAction()
		{
            BluetoothDevice = "{GlobalVars.PinPad}";
            Amount = "";
            Description = "";
            ClientEmail = "";
            ClientPhone = "";
            ErrorDirection = "";
            PinpadPurchaseResultKey = "PinpadPurchaseResult";
            PinpadProvider = "{GlobalVars.PinPadProvider}";
        }

        public string BluetoothDevice { get; set; } 
        public string Amount { get; set; }
        public string Description { get; set; }
        public string ClientEmail { get; set; }
        public string ClientPhone { get; set; }
        public string ErrorDirection { get; set; }
        public bool RequestScreenSignature { get; set; }
        public string PinpadPurchaseResultKey { get; set; }
        public PinpadOperationType OperationType { get; set; }
        public string PinpadTransactionIdKey { get; set; }
        public string PinpadProvider { get; set; }
	}
}
