/*
 * Runs card payments and payment reversals through the PMEngine SDK for the pinpad service base
 * class. Before either operation, InitSync logs in and blocks on a ManualResetEvent until a login
 * callback signals it or 30 seconds pass. SDK callbacks arrive through the nested Events class,
 * which forwards them to this instance. Its _login flag sends errors either to the login handler
 * or to the purchase handler. PMEngine.Events is static shared state, so each operation installs a
 * new Events object before calling the SDK. Payment status updates drive the on-screen state, the
 * signature step and the final FinishByOk or FinishByError. On success the slip cheque is fetched
 * and copied into a PinpadPurchaseResult.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;

using Alnotor.Pinpad;
using Alnotor.Warehouse.Compact.Pinpad;
using Alnotor.CompactForms;

using Paymedebug.RU.Payme.PMCore;
using Paymedebug.RU.Payme.PMCore.Devices.Readers;
using Paymedebug.RU.Payme.PMCore.Network.Rest.Models;
using Paymedebug.RU.Payme.PMCore.Network.Rest.Models.Responses;

using Newtonsoft.Json;
using Com.Google.Gson;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Alnotor.Warehouse.Compact.PayMeDebug
{
    public class PayMePinpad : Alnotor.Warehouse.Compact.Pinpad.PinpadServiceBase
    {
        /// <summary>
        /// Milliseconds InitSync waits for a login callback: 30000 ms is 30 seconds.
        /// </summary>
        const int LoginTimeout = 30000;

        /// <summary>
        /// Set when the SDK reports SignatureRequired, then copied into the purchase result.
        /// </summary>
        bool _requiredSign = false;
        /// <summary>
        /// Set only when the user confirms the on-screen signature with OK.
        /// </summary>
        bool _wasScreenSign = false;

        /// <summary>
        /// Reset by InitSync before login and set by both the success and the error login
        /// callbacks; this lets the login thread wait for the SDK.
        /// </summary>
        ManualResetEvent _loginWaiter = new ManualResetEvent(false);
        readonly string PackageName;
        readonly string Token;
        readonly string Login;
        readonly string Password;

        /// <summary>
        /// True only after a LoginSuccess callback. Purchase and PaymentReversal use it to skip
        /// login or to stop early.
        /// </summary>
        bool _wasLogined;

        public PayMePinpad(IPinpadAction pinpadAction) : base(pinpadAction)
        {
            // Takes the package name from the application info and falls back to a fixed name when
            // any part of that chain is null; it is later sent to PMEngine.Init with the app
            // version.
            PackageName = Android.App.Application.Context?.ApplicationContext?.ApplicationInfo?.PackageName ?? "com.alnotor.android.ZalvaVik.v3";
            GlobalVars.GetOne();
            Token = "<PAYME_TOKEN>";
            Login = GetFromGlobalVars("PayMeLogin", "");
            // The stored password is passed through DecryptPassword before use; an empty string is
            // the default when the global var is missing.
            Password = DecryptPassword(GetFromGlobalVars("PayMePassword", ""));
        }

        public override void Purchase()
        {
            try
            {
                // The second check returns quietly, because a failed or timed-out login has
                // already called FinishByError.
                if (!_wasLogined)
                    InitSync();
                if (!_wasLogined)
                    return;

                // The false flag sends SDK errors to PurchaceErrorOccured from here on, not to the
                // login handler.
                PMEngine.Events = new Events(this, false);

                Decimal amount = GetAmount();
                String description = GetDescription();
                String device = "";
                var findTemplateValue = _pinpadAction.Session.FindTemplateValue(_pinpadAction.BluetoothDevice);
                
                // The device name comes from either a WirelessDeviceView or a plain string
                // template value; any other value ends the operation with an error.
                if (findTemplateValue is WirelessDeviceView)
                {
                    device = (findTemplateValue as WirelessDeviceView).Name;
                }
                else if (findTemplateValue is string)
                {
                    device = findTemplateValue as string;
                }
                else
                {
                    FinishByError(LR.Get("Определить устройство не удалось"));
                    return;
                }

                // The reader type is looked up by name among the static properties of Readers,
                // with Vi218 as the default.
                var readerTypeStr = GetFromGlobalVars("PayMeReaderType", "Vi218");

                Readers readerType = null;
                try
                {
                    // Reflection errors are swallowed, so a bad name shows up only as null and
                    // triggers the exception below. The outer catch passes that exception to
                    // ProcessException.
                    readerType = Reflection.GetStaticPropertyValue(typeof(Readers), readerTypeStr) as Readers;
                }
                catch
                {
                }

                if (readerType == null)
                {
                    throw new System.Exception(LR.Get("Тип считывателя PayMeReaderType задан неверно. Возможные значения: AudioCombo, IcrK2, RP750x, Vi218"));
                }

                String email = _pinpadAction.Session.ProcessTemplateToString(_pinpadAction.ClientEmail).ToString();
                String phone = _pinpadAction.Session.ProcessTemplateToString(_pinpadAction.ClientPhone).ToString();

                var pmStartPurchaseModel = new PMStartPurchaseModel();
                // The decimal amount is narrowed to double, the type the SDK model uses.
                pmStartPurchaseModel.Amount = (Double)amount;
                pmStartPurchaseModel.Describe = description;
                pmStartPurchaseModel.Email = email;
                pmStartPurchaseModel.Phone = phone;
                pmStartPurchaseModel.Device = device;
                pmStartPurchaseModel.ReaderModel = readerType;

                // Validation runs before Purchase, so an invalid model throws into
                // ProcessException before anything is sent. The outcome of Purchase arrives later
                // through PaymentStatusUpdated.
                PMEngine.ValidatePurchaseModel(pmStartPurchaseModel);
                PMEngine.Purchase(Alnotor.Common.Context, pmStartPurchaseModel);
            }
            catch (System.Exception ex)
            {
                ProcessException(ex);
            }
        }

        public override void PaymentReversal(PinpadPaymentReversalArgs args)
        {
            try
            {
                // transId is null if args is null, and is passed on as is.
                var transId = args?.TransId;
                if (!_wasLogined)
                    InitSync();
                if (!_wasLogined)
                    return;

                // The result comes back through Events.ReversalPaymentResult, which calls
                // FinishPaymentReversal.
                PMEngine.Events = new Events(this, false);
                ShowStatus(LR.Get("Отмена транзакции ") + transId);
                PMEngine.PaymentReversal(transId);
            }
            catch (System.Exception ex)
            {
                ProcessException(ex);
            }
        }

		void InitSync()
        {
            // The true flag routes SDK errors to LoginErrorOccured during this phase.
            PMEngine.Events = new Events(this, true);
            // Reset before Login, so a Set left over from an earlier login cannot release the wait
            // at once.
            _loginWaiter.Reset();
            _pinpadAction.ShowState(LR.Get("Авторизация"));
            var v = GetVersion();
            PMEngine.Init(Token, $"{PackageName} {v}", "ru");
            DoLogin();
            // Blocks the calling thread until LoginSuccess or LoginErrorOccured calls Set. On
            // timeout _wasLogined stays false, so the caller returns after this error.
            if (!_loginWaiter.WaitOne(LoginTimeout)) // ждем пока проапдейтится статус
            {
                var error = LR.Get("Авторизация не прошла - завершено время ожидания");
                FinishByError(error);
            }
        }

        void DoLogin()
        {
            PMEngine.Login(Login, Password);
        }

        /// <summary>
        /// Turns each SDK payment status into a state message or into an end of the operation;
        /// statuses not listed here are ignored. Exceptions go to ProcessException, not back into
        /// the SDK.
        /// </summary>
        void PaymentStatusUpdated(PayMePinpad pinpad, PMEngine.PMStatus status, Java.Lang.Object info)
        {
            try
            {
                if (status == PMEngine.PMStatus.Payment)
                {
                    _pinpadAction.ShowState(LR.Get("Оплата"));
                }
                else if (status == PMEngine.PMStatus.PaymentFailed)
                {
                    // The failure message gets the SDK message and code appended only when info is
                    // a PurchaseResult.
                    var purchResult = info as PurchaseResult;
                    var err = LR.Get("Платёж отменён");
                    if (purchResult != null)
                        err = $"{err}: {purchResult.Message} (code:{purchResult.Code})";
                    FinishByError(err);
                }
                else if (status == PMEngine.PMStatus.PaymentSuccess)
                {
                    var purchResult = info as PurchaseResult;
                    ProcessSuccess(pinpad, purchResult);
                }
                else if (status == PMEngine.PMStatus.ProcessingData)
                {
                    _pinpadAction.ShowState(LR.Get("Обмен данными"));
                }
                else if (status == PMEngine.PMStatus.ReaderConnecting)
                {
                    _pinpadAction.ShowState(LR.Get("Подключение к PinPad-у"));
                }
                else if (status == PMEngine.PMStatus.ReaderConnectionSuccess)
                {
                    _pinpadAction.ShowState(LR.Get("PinPad подключен. Ожидание оплаты..."));
                }
                else if (status == PMEngine.PMStatus.SignatureRequired)
                {
                    // The signature step continues the purchase either with a drawn signature or
                    // with a 1-pixel image, depending on the action's setting.
                    _requiredSign = true;
                    if (_pinpadAction.RequestScreenSignature)
                        RequestSignature();
                    else
                        SkipSignature();
                }
            }
            catch (System.Exception ex)
            {
                ProcessException(ex);
            }
        }

        /// <summary>
        /// A failure to fetch the slip still ends with FinishByError, and the message names the
        /// transaction id so the completed payment can be found.
        /// </summary>
        void ProcessSuccess(PayMePinpad pinpad, PurchaseResult info)
        {
            PinpadPurchaseResult result = null;
            try
            {
                _pinpadAction.ShowState(LR.Get("Получение слип-чека"));
                result = pinpad.GetPinpadPurchaseResult(info);
                result.RequiredSign = _requiredSign;
                result.WasScreenSign = _wasScreenSign;
            }
            catch (System.Exception ex)
            {
                var error = string.Format(LR.Get("Транзакция {0} завершена, но возникла ошибка при получении слип-чека"), info?.TransId);
                Log.Write(error, ex);
                FinishByError(error);
                return;
            }
            FinishByOk(result);
        }

        /// <summary>
        /// Forwards each SDK callback to the parent first, then to the base implementation.
        /// </summary>
        class Events : PMEngineEvents
        {
            private PayMePinpad _parent;
            private bool _login = true;
            public Events(PayMePinpad parent, bool login)
            {
                _login = login;
                _parent = parent;
            }
            public override void LoginSuccess(LoginResponse loginResponse)
            {
                _parent.LoginSuccess(_parent, loginResponse);
                base.LoginSuccess(loginResponse);
            }
            /// <summary>
            /// Routes the error by the flag given at construction: true during login, false during
            /// purchase and reversal.
            /// </summary>
            public override void ErrorOccured(int code, String desc)
            {
                if (_login)
                    _parent.LoginErrorOccured(_parent, code, desc);
                else
                    _parent.PurchaceErrorOccured(_parent, code, desc);
                base.ErrorOccured(code, desc);
            }

            public override void ReversalPaymentResult(string trans_id, int result)
            {
                _parent.ReversalPaymentResult(trans_id, result);
                base.ReversalPaymentResult(trans_id, result);
            }

            public override void PaymentStatusUpdated(PMEngine.PMStatus status, Java.Lang.Object info)
            {
                _parent.PaymentStatusUpdated(_parent, status, info);
                base.PaymentStatusUpdated(status, info);
            }
        }

        /// <summary>
        /// A result of 0 means success; any other value is reported with its code.
        /// </summary>
        void ReversalPaymentResult(string trans_id, int result)
        {
            if (result == 0)
                _pinpadAction.FinishPaymentReversal(true, "");
            else
                _pinpadAction.FinishPaymentReversal(false, string.Format(LR.Get("Ошибка (код {0})"), result));
        }

        /// <summary>
        /// PMEngine.ContinuePurchase takes PNG bytes, so an embedded 1-pixel image is sent when no
        /// screen signature is wanted. The buffer is sized from the stream length and filled with
        /// one Read.
        /// </summary>
        void SkipSignature()
        {
            // PayMe требует передать png, так что придется его из ресурса получить
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Alnotor.Warehouse.Compact.Images.1px.png"))
            {
                Byte[] imageBytes = new Byte[stream.Length];
                stream.Read(imageBytes, 0, imageBytes.Length);
                PMEngine.ContinuePurchase(imageBytes);
            }
        }

        void RequestSignature()
        {
            // The dialog is built through FormStack.InvokeIfNeeded because it creates Android
            // views.
            FormStack.InvokeIfNeeded(() =>
            {
                LinearLayout layout = new LinearLayout(Alnotor.Common.Context);
                layout.Orientation = Orientation.Vertical;
                // The weights give the signature view all the remaining height, while the label
                // and the button row keep their natural size.
                layout.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent,
                        1.0f);

                TextView textView = new TextView(Alnotor.Common.Context);
                textView.Text = LR.Get("Подпись:");
                textView.TextAlignment = TextAlignment.Center;
                textView.TextSize = 24; // sp
                textView.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent,
                        0.0f);

                PMSignatureView signatureView = new PMSignatureView(Alnotor.Common.Context);
                signatureView.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent,
                        1.0f);

                Dialog dialog = new Dialog(Alnotor.Common.Context, Resource.Style.SplashScreen_Fullscreen);

                // OK closes the dialog, marks the sign as taken on screen and passes the drawn
                // view to the SDK to continue the purchase.
                var okButton = GetButton(LR.Get("ОК"), () =>
                {
                    if (dialog.IsShowing)
                        dialog.Dismiss();
                    _wasScreenSign = true;
                    PMEngine.ContinuePurchase(signatureView);
                });
                // Cancel stops the SDK purchase and then ends the operation with an error.
                var cancelButton = GetButton(LR.Get("Отмена"), () =>
                {
                    if (dialog.IsShowing)
                        dialog.Dismiss();
                    PMEngine.CancelPurchase();
                    FinishByError(LR.Get("Подпись отменена"));
                });

                LinearLayout buttonLayout = new LinearLayout(Alnotor.Common.Context);
                buttonLayout.Orientation = Orientation.Horizontal;
                buttonLayout.AddView(okButton);
                buttonLayout.AddView(cancelButton);
                buttonLayout.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent,
                        0.0f);
                buttonLayout.SetGravity(GravityFlags.Bottom);

                layout.AddView(textView);
                layout.AddView(signatureView);
                layout.AddView(buttonLayout);

                string desc = GetDescription();
                dialog.SetTitle(desc);
                dialog.SetContentView(layout);
                // The dialog cannot be dismissed by the back button, so only OK or Cancel end it.
                dialog.SetCancelable(false);
                dialog.Show();
            });
        }

        /// <summary>
        /// Fetches the slip for the transaction and converts it in two steps: Gson turns the Java
        /// slip object into JSON, and Newtonsoft reads that JSON into PayMeSlip. IsSuccess is true
        /// only for code 0, and Amount comes from info rather than from the slip.
        /// </summary>
        PinpadPurchaseResult GetPinpadPurchaseResult(PurchaseResult info)
        {
            SlipChequeResult result = PMEngine.GetSlipCheque(info.TransId);
            SlipCheque slip = result.Cheque;
            GsonClass gson = new GsonClass();
            string json = gson.ToJson(slip);
            PayMeSlip payMeSlip = JsonConvert.DeserializeObject<PayMeSlip>(json);
            return new PinpadPurchaseResult()
            {
                IsSuccess = info.Code == 0,
                TransId = info.TransId,
                Message = info.Message,
                Code = info.Code,
                Amount = (Decimal)info.Amount,

                ActionName = payMeSlip.actionName,
                ClientName = payMeSlip.clientName,
                Address = payMeSlip.address,
                OperatorName = payMeSlip.operatorName,
                Date = payMeSlip.date,
                Terminal = payMeSlip.terminal,
                Id = payMeSlip.id,
                Card = payMeSlip.card,
                Cardholder = payMeSlip.cardholder,
                Commission = payMeSlip.commission,
                Description = payMeSlip.description,
                ApprovalNumber = payMeSlip.approvalNumber,
                Rrn = payMeSlip.rrn,
                Aid = payMeSlip.aid,
                ApplicationName = payMeSlip.applicationName,
                AppVersion = payMeSlip.appVersion
            };
        }

        #region JSON

        /// <summary>
        /// The property names must match the keys of the JSON made from SlipCheque. With
        /// Newtonsoft's default settings, a key with no matching property is skipped, and a
        /// property with no key keeps its default.
        /// </summary>
        class PayMeSlip
        {
            public string actionName { get; set; }
            public string clientName { get; set; }
            public string address { get; set; }
            public string operatorName { get; set; }
            public string date { get; set; }
            public string terminal { get; set; }
            public string id { get; set; }
            public string card { get; set; }
            public string cardholder { get; set; }
            public Double amount { get; set; }
            public Double commission { get; set; }
            public string description { get; set; }
            public string approvalNumber { get; set; }
            public string rrn { get; set; }
            public string aid { get; set; }
            public string applicationName { get; set; }
            public string appVersion { get; set; }
        }

        #endregion JSON

        /// <summary>
        /// The flag is set before the waiter is signalled, so the thread blocked in InitSync sees
        /// it as true.
        /// </summary>
        void LoginSuccess(PayMePinpad pinpad, LoginResponse loginResponse)
        {
            _wasLogined = true;
            _loginWaiter.Set();
        }

        /// <summary>
        /// Releases the waiting thread as well, so InitSync returns at once instead of waiting for
        /// the timeout.
        /// </summary>
        void LoginErrorOccured(PayMePinpad pinpad, int code, String error)
        {
            _wasLogined = false;
            _loginWaiter.Set(); 
            FinishByError(error);
        }

        void PurchaceErrorOccured(PayMePinpad pinpad, int code, String error)
        {
            FinishByError(error);
        }

    }
}
