/*
 * Runs one card-terminal operation as a workflow step: a purchase, a payment reversal or a
 * reconciliation. BeginImpl asks PinpadServiceFactory for a provider, passing this action as its
 * IPinpadAction, and then calls the provider method that matches OperationType. The provider
 * reports progress through ShowState and ends the step through one of the Finish methods. These
 * methods hide the wait message and write the result into the session under the configurable keys.
 * On success the step continues normally; on failure they set ErrorMessage, show it and leave
 * along ErrorDirection. The amount and the transaction id are each read either from a plain
 * session key or from a "{...}" template.
 */
using System;
using Alnotor.CompactForms;
using Alnotor.DataCollection;
using Alnotor.Warehouse.Compact.Model;
using Alnotor.Warehouse.Compact.Pinpad;

namespace Alnotor.Warehouse.Compact
{
    public class PinpadAction : Action, IPinpadAction
    {
        public PinpadAction()
        {
            Amount = "";
            Description = "";
            ClientEmail = "";
            ClientPhone = "";
            ErrorDirection = "";
            // Later steps read the results through these session key names, so changing one also
            // changes where those steps must look.
            PinpadSlipKey = "PinpadSlipText";
            PinpadPurchaseResultKey = "PinpadPurchaseResult";
            PinpadTransactionIdKey = "PinpadTransactionId";
            PinpadPaymentReversalAmountKey = "PinpadPaymentReversalAmount";
            BluetoothDevice = "{GlobalVars.PinPad}";
            // This default is a template expression that GetPinpadProvider resolves through the
            // session.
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
        public string PinpadSlipKey { get; set; }
        public string PinpadTransactionIdKey { get; set; }
        public string PinpadPaymentReversalAmountKey { get; set; }
        public string PinpadProvider { get; set; }

        /// <summary>
        /// This overload stores a bool under PinpadPurchaseResultKey, while the other stores a
        /// PinpadPurchaseResult, so readers of that key can get either type.
        /// </summary>
        public void Finish(bool OK, string errorMessage)
        {
            WaitMessage.Hide(this);
            Session[PinpadPurchaseResultKey] = OK;
            if (OK)
            {
                Session["ErrorMessage"] = "";
                OnFinished();
            }
            else
            {
                Session["ErrorMessage"] = errorMessage;
                Baloon.ShowErrorAnyway(errorMessage);
                OnFinished(ErrorDirection, false);
            }
        }

        /// <summary>
        /// Besides the result, this stores the transaction id and amount, so a later reversal step
        /// can find the id through its own PinpadTransactionIdKey.
        /// </summary>
        public void Finish(PinpadPurchaseResult result)
        {
            WaitMessage.Hide(this);
            Session[PinpadPurchaseResultKey] = result;
            Session[PinpadTransactionIdKey] = result.TransId;
            Session[PinpadPaymentReversalAmountKey] = result.Amount;

            if (result.IsSuccess)
            {
                Session["ErrorMessage"] = "";
                OnFinished();
            }
            else
            {
                Session["ErrorMessage"] = result.ErrorMessage;
                Baloon.ShowErrorAnyway(result.ErrorMessage);
                OnFinished(ErrorDirection, false);
            }
        }

        /// <summary>
        /// The earlier wait message is hidden first, so only one stays on screen. When a cancel
        /// callback is given, the message gets an Abort button that runs it.
        /// </summary>
        void IPinpadAction.ShowState(string message, System.Action cancel)
        {
            WaitMessage.Hide(this);
            if (cancel == null)
                WaitMessage.Show(message, this, false, false, null, null);
            else
                WaitMessage.Show(message, this, true, false, LR.Get("Abort"), cancel);
        }

        void IPinpadAction.FinishPaymentReversal(bool success, string errorMessage)
        {
            WaitMessage.Hide(this);
            // Unlike in the Finish overloads, ErrorMessage is written from errorMessage on success
            // too, with null stored as an empty string.
            Session["ErrorMessage"] = errorMessage ?? "";
            if (success)
            {
                OnFinished();
            }
            else
            {
                Baloon.ShowErrorAnyway(errorMessage);
                OnFinished(ErrorDirection, false);
            }
        }

        ActionSession IPinpadAction.Session
        {
            get { return Session; }
        }

        /// <summary>
        /// A built-in pinpad is used only when the device offers nothing else and returns a
        /// provider. Otherwise the PinpadProvider template is resolved from the session.
        /// </summary>
        public object GetPinpadProvider()
        {
            if (CommonDevice.Current.IsBuiltInPinpadOnly)
            {
                var builtin = CommonDevice.Current.GetBuiltInPinpadProvider();
                if (builtin != null)
                {
                    return builtin;
                }
            }

            return Session.FindTemplateValue(PinpadProvider);
        }

        /// <summary>
        /// A value without a leading "{" is first tried as a session key and converted as found,
        /// with no rounding. Otherwise the template path is used and the result is rounded to 2
        /// places with banker's rounding, so a template value of 12.345 gives 12.34.
        /// </summary>
        public decimal GetAmount()
        {
            string val = null;

            // The trimmed copy only decides the path; the key lookup and the template still use
            // Amount untrimmed.
            string amount = Amount.Trim();

            if (!amount.StartsWith("{"))
            {
                // GetAtKey returns null for a missing key, which falls through to the template
                // path.
                object atKey = GetAtKey(Amount);
                val = atKey != null ? atKey.ToString() : null;
            }

            if (val != null)
            {
                return Convertion.ToDecimal(val);
            }
            else
            {
                return decimal.Round(Convertion.ToDecimal(Session.FindTemplateValue(Amount)), 2);
            }
        }

        /// <summary>
        /// Resolves the id the same way as GetAmount but leaves it as text. Returns null when
        /// neither the key nor the template yields a value.
        /// </summary>
        private string GetTransID(string pinpadTransactionIdKey)
        {
            string val = null;

            string transId = pinpadTransactionIdKey.Trim();

            if (!transId.StartsWith("{"))
            {
                object atKey = GetAtKey(pinpadTransactionIdKey);
                val = atKey != null ? atKey.ToString() : null;
            }

            if (val != null)
            {
                return val;
            }
            else
            {
                object templateValue = Session.FindTemplateValue(pinpadTransactionIdKey);
                return templateValue != null ? templateValue.ToString() : null;
            }
        }

        public string GetDescription()
        {
            return Session.ProcessTemplateToString(Description).ToString();
        }

        /// <summary>
        /// Any exception while resolving the amount or description is swallowed, so the error is
        /// still reported with 0 and an empty description. The result then goes through Finish like
        /// a provider result.
        /// </summary>
        public PinpadPurchaseResult FinishByError(string errorMessage, bool needChip = false, int code = 0)
        {
            decimal am = 0;
            string d = "";
            try
            {
                am = GetAmount();
                d = GetDescription();
            }
            catch
            {
            }

            var res = PinpadPurchaseResult.CreateError(am, d, errorMessage);
            res.NeedChip = needChip;
            res.Code = code;
            Finish(res);
            return res;
        }

        protected override void BeginImpl()
        {
            base.BeginImpl();

            // The provider gets this action so it can call back into ShowState, SetSlipText and
            // the Finish methods.
            var provider = PinpadServiceFactory.Instance.Create(this);
            if (provider == null)
            {
                FinishByError(LR.Get("Failed to create a provider"));
                return;
            }

            switch (OperationType)
            {
                case PinpadOperationType.Purchase:
                    provider.Purchase();
                    break;
                case PinpadOperationType.PaymentReversal:
                    var reversalArgs = CreateReversalArgs();
                    // A reversal without a transaction id ends as an error without reaching the
                    // provider.
                    if (string.IsNullOrEmpty(reversalArgs.TransId))
                    {
                        FinishByError(LR.Get(
                            "Data could not be obtained to cancel the transaction; the 'Transaction ID' may not be set"));
                        break;
                    }

                    provider.PaymentReversal(reversalArgs);
                    break;
                case PinpadOperationType.Reconciliation:
                    provider.Reconciliation();
                    break;
            }
        }

        private PinpadPaymentReversalArgs CreateReversalArgs()
        {
            var res = new PinpadPaymentReversalArgs();
            var transId = GetTransID(PinpadTransactionIdKey);
            // Null is mapped to empty, so the IsNullOrEmpty check in BeginImpl covers both a
            // missing id and an empty one.
            res.TransId = transId ?? string.Empty;

            res.Amount = GetAmount();

            return res;
        }

        /// <summary>
        /// Returns null both when the key is absent and when it holds null, so callers cannot tell
        /// these cases apart.
        /// </summary>
        public object GetAtKey(string key)
        {
            if (Session.Contains(key))
            {
                return Session[key];
            }

            return null;
        }

        /// <summary>
        /// Hiding here removes the wait message whenever the action finishes through this override,
        /// whatever path led there.
        /// </summary>
        protected override void OnFinished(ActionEventArgs ea)
        {
            WaitMessage.Hide(this);
            base.OnFinished(ea);
        }

        protected override void DisposeInternalResources()
        {
        }

        /// <summary>
        /// Stores the receipt text under PinpadSlipKey for later steps to read.
        /// </summary>
        public void SetSlipText(string txt)
        {
            Session[PinpadSlipKey] = txt;
        }
    }
}
