/*
 * Runs contactless card purchases and payment reversals through the PayMe engine on Android, as a
 * pinpad service. Purchase and PaymentReversal first log in synchronously if needed, blocking on a
 * reset event until a login callback arrives or 30 seconds pass. They then start the engine
 * operation and return. The outcome arrives later through the nested Events subclass, which
 * forwards engine callbacks into the private handlers. Those handlers report progress, ask for or
 * skip a signature, build the slip result, and end the action with FinishByOk or FinishByError.
 */
using System;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact.Pinpad;
using Java.Lang;
using Newtonsoft.Json;
using PayMeRelease.Com.Google.Gson;
using PayMeRelease.Ru.Payme.PMCore;
using PayMeRelease.Ru.Payme.PMCore.Devices.Readers;
using PayMeRelease.Ru.Payme.PMCore.Network.Rest.Models;
using PayMeRelease.Ru.Payme.PMCore.Network.Rest.Models.Responses;
using Exception = System.Exception;
using Readers = PayMeRelease.Ru.Payme.PMCore.Devices.Readers.Readers;
using Object = Java.Lang.Object;
using String = System.String;
using WS = Alnotor.Warehouse.WirelessDeviceView;

namespace Alnotor.Warehouse.Compact.PayMeRelease
{
	/// <summary>
	/// Чтение Бесконтактных карт.
	/// </summary>
	public class PayMePinpad : PinpadServiceBase
	{
		/// <summary>
		/// Forwards each engine callback to the owning pinpad before calling the base
		/// implementation. A new instance is assigned to PMEngine.Events before every login,
		/// purchase or reversal.
		/// </summary>
		private class Events : PMEngineEvents
		{
			private PayMePinpad _parent;
			/// <summary>
			/// Chooses how ErrorOccured is routed: true sends errors to the login handler, false
			/// sends them to the purchase handler.
			/// </summary>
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

			public override void ErrorOccured(int code, string desc)
			{
				if(_login)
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

			public override void PaymentStatusUpdated(PMEngine.PMStatus status, Object info)
			{
				_parent.PaymentStatusUpdated(_parent, status, info);
				base.PaymentStatusUpdated(status, info);
			}
		}

		private const int LoginTimeout = 30000;
		private bool _requiredSign;
		/// <summary>
		/// Manual-reset event that InitSync waits on. Either login callback sets it, so success and
		/// failure both release the waiting thread.
		/// </summary>
		private ManualResetEvent _loginWaiter = new ManualResetEvent(false);
		/// <summary>
		/// Set only by the OK button of the signature dialog and copied into the purchase result.
		/// </summary>
		private bool _wasScreenSign = false;

		private readonly string PackageName;
		private readonly string Token;
		private readonly string Login;
		private readonly string Password;

		private bool _wasLogined;

		private class PayMeSlip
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
#pragma warning disable 0108
			public double amount { get; set; }
#pragma warning restore 0108
			public double commission { get; set; }
			public string description { get; set; }
			public string approvalNumber { get; set; }
			public string rrn { get; set; }
			public string aid { get; set; }
			public string applicationName { get; set; }
			public string appVersion { get; set; }
		}

		public PayMePinpad(IPinpadAction pinpadAction) : base(pinpadAction)
		{
			PackageName = Android.App.Application.Context?.ApplicationContext?.ApplicationInfo?.PackageName ?? "com.alnotor.android.ZalvaVik.v3";
			GlobalVars.GetOne();

			Token = "YOUR_PAYME_TOKEN";
			Login = GetFromGlobalVars("PayMeLogin", "");
			// The stored password is passed through DecryptPassword before being kept for DoLogin.
			Password = DecryptPassword(GetFromGlobalVars("PayMePassword", ""));
		}

		public override void Purchase()
		{
			try
			{
				// A failed login has already ended the action, through LoginErrorOccured or the
				// timeout branch in InitSync. In that case the second check just returns.
				if(!this._wasLogined)
				{
					this.InitSync();
				}

				if(!this._wasLogined)
					return;

				// Swapped to non-login events so later engine errors are treated as purchase
				// errors rather than login errors.
				PMEngine.Events = new Events(this, false);
				decimal amount = this.GetAmount();
				String describe = this.GetDescription();
				
				String device = "";
				// The configured device template may resolve to a device view, whose Name is used,
				// or to a plain string. Any other value ends the action with an error.
				object template = _pinpadAction.Session.FindTemplateValue(_pinpadAction.BluetoothDevice);
				if(template is WS)
					device = ((WS) template).Name;
				else
				if(template is string)
					device = (string) template;
				else
				{
					this.FinishByError(LR.Get("Failed to identify the device "), false);
					return;
				}
				
				String readerType = GetFromGlobalVars("PayMeReaderType", "Vi218");
				Readers reader = null;
				try
				{
					// Resolves the reader by looking up a static property of Readers with that
					// name. A lookup failure is swallowed, so a bad name just leaves reader null
					// and triggers the exception below.
					reader = Reflection.GetStaticPropertyValue(typeof(Readers), readerType) as Readers;
				}
				catch
				{
				}

				if(reader == null)
					throw new Exception(LR.Get("The PayMeReaderType reader type is set incorrectly. Possible values: AudioCombo, IcrK2, RP750x, Vi218"));

				String email = _pinpadAction.Session.ProcessTemplateToString(_pinpadAction.ClientEmail).ToString();
				String phone = _pinpadAction.Session.ProcessTemplateToString(_pinpadAction.ClientPhone).ToString();

				PMStartPurchaseModel purchaseModel = new PMStartPurchaseModel();
				purchaseModel.Amount = (double) amount;
				purchaseModel.Describe = describe;
				purchaseModel.Email = email;
				purchaseModel.Phone = phone;
				purchaseModel.Device = device;
				purchaseModel.ReaderModel = reader;
				PMEngine.ValidatePurchaseModel(purchaseModel);
				// Only starts the purchase. Progress, success and failure come back asynchronously
				// through PaymentStatusUpdated and ErrorOccured.
				PMEngine.Purchase(Common.Context, purchaseModel);
			}
			catch(Exception ex)
			{
				this.ProcessException(ex);
			}
		}

		public override void PaymentReversal(PinpadPaymentReversalArgs args)
		{
			try
			{
				// A null args gives a null transaction id, which is still shown and passed to the
				// engine.
				var transId = args?.TransId;
				if(!this._wasLogined)
				{
					this.InitSync();
				}

				if(!this._wasLogined)
					return;

				PMEngine.Events = new Events(this, false);
				ShowStatus(LR.Get("Canceling transaction ") + transId);
				// The result arrives later through ReversalPaymentResult.
				PMEngine.PaymentReversal(transId);
			}
			catch(Exception ex)
			{
				this.ProcessException(ex);
			}
		}

		private void InitSync()
		{
			// The events are installed before Init and Login so the login callbacks reach
			// LoginSuccess or LoginErrorOccured.
			PMEngine.Events = new Events(this, true);
			// Resetting clears any signal left by an earlier login, so the wait below blocks until
			// this attempt answers.
			this._loginWaiter.Reset();
			this._pinpadAction.ShowState(LR.Get("Authorization"));
			var version = GetVersion();
			PMEngine.Init(Token, PackageName + " " + version, "ru");
			this.DoLogin();

			// Waits at most LoginTimeout ms (30 seconds). On timeout _wasLogined stays false, so
			// the caller returns after the error is reported.
			if(!this._loginWaiter.WaitOne(LoginTimeout))
			{
				String mes = LR.Get("Authorization timeout ");
				this.FinishByError(mes, false);
			}
		}

		private void DoLogin()
		{
			PMEngine.Login(Login, Password);
		}

		private void PaymentStatusUpdated(PayMePinpad pinpad, PMEngine.PMStatus status, Object arg3)
		{
			try
			{
				// Maps engine statuses to state messages or final outcomes. Statuses not listed
				// here are ignored.
				if(status == PMEngine.PMStatus.Payment)
					this._pinpadAction.ShowState(LR.Get("Payment"));
				else if(status == PMEngine.PMStatus.PaymentFailed)
				{
					PurchaseResult purchaseResult = arg3 as PurchaseResult;
					string mes = LR.Get("Payment canceled");
					if(purchaseResult != null)
					{
						// For example, a result with message "Declined" and code 5 gives "Payment
						// canceled: Declined (code:5)".
						mes = string.Format("{0}: {1} (code:{2})", mes, purchaseResult.Message, purchaseResult.Code);
					}

					this.FinishByError(mes, false);
				}
				else if(status == PMEngine.PMStatus.PaymentSuccess)
				{
					PurchaseResult purchaseResult = arg3 as PurchaseResult;
					this.ProcessSuccess(pinpad, purchaseResult);
				}
				else if(status == PMEngine.PMStatus.ProcessingData)
					this._pinpadAction.ShowState(LR.Get("Data exchange"));
				else if(status == PMEngine.PMStatus.ReaderConnecting)
					this._pinpadAction.ShowState(LR.Get("Connecting to Chip&PIN device"));
				else if(status == PMEngine.PMStatus.ReaderConnectionSuccess)
					this._pinpadAction.ShowState(LR.Get("Chip&Pin device connected. Waiting for payment... "));
				else if(status == PMEngine.PMStatus.SignatureRequired)
				{
					// This flag is copied into the purchase result by ProcessSuccess.
					this._requiredSign = true;
					
					if(this._pinpadAction.RequestScreenSignature)
						this.RequestSignature();
					else
						this.SkipSignature();
				}
			}
			catch(Exception ex)
			{
				this.ProcessException(ex);
			}
		}

		private void ProcessSuccess(PayMePinpad pinpad, PurchaseResult info)
		{
			PinpadPurchaseResult result = null;
			try
			{
				this._pinpadAction.ShowState(LR.Get("Getting a slip receipt"));
				// At this point the transaction is already approved, so a failure while fetching
				// the slip is reported as such, with its transaction id, instead of as a payment
				// failure.
				result = pinpad.GetPinpadPurchaseResult(info);
				result.RequiredSign = this._requiredSign;
				result.WasScreenSign = _wasScreenSign;
			}
			catch(Exception ex)
			{
				string msg = string.Format(LR.Get("Transaction {0} was completed, but an error occurred when receiving the slip receipt"), info?.TransId);
				Log.Write(msg, ex);
				this.FinishByError(msg, false);
				return;
			}

			this.FinishByOk(result);
		}

		private void ReversalPaymentResult(string trans_id, int result)
		{
			// Zero means the reversal succeeded. Any other value, for example 3, finishes with
			// "Error (code 3)".
			if(result == 0)
			{
				this._pinpadAction.FinishPaymentReversal(true, "");
			}
			else
			{
				string mes = string.Format(LR.Get("Error (code {0})"), result);
				this._pinpadAction.FinishPaymentReversal(false, mes);
			}
		}

		private void SkipSignature()
		{
			// Sends the bytes of an embedded one-pixel image as the signature so the engine can
			// continue the purchase without a drawn signature.
			using(var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Alnotor.Warehouse.Compact.Images.1px.png"))
			{
				byte[] bytes = new byte[stream.Length];
				stream.Read(bytes, 0, bytes.Length);
				PMEngine.ContinuePurchase(bytes);
			}
		}

		private void RequestSignature()
		{
			// The dialog is built and shown through FormStack.InvokeIfNeeded because the view
			// calls run on the UI thread, while status callbacks may not.
			FormStack.InvokeIfNeeded(() =>
			{
				LinearLayout window = new LinearLayout(Common.Context);
				window.Orientation = Orientation.Vertical;
				window.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 1.0f);

				TextView info = new TextView(Common.Context);
				info.Text = LR.Get("Signature:");
				info.TextAlignment = TextAlignment.Center;
				info.TextSize = 24f;
				info.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent, 0f);
				
				PMSignatureView signatureView = new PMSignatureView(Common.Context);
				// Weight 1 lets the signature pad fill the height left over by the weight-0
				// caption and button row.
				signatureView.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 1.0f);

				Dialog dialog = new Dialog(Common.Context, Resource.Style.SplashScreen_Fullscreen);
				Button okButton = GetButton(LR.Get("OK"), () =>
				{
					if(dialog.IsShowing)
						dialog.Dismiss();

					_wasScreenSign = true;
					// The drawn signature view itself is handed to the engine, which continues the
					// purchase and later reports the final status.
					PMEngine.ContinuePurchase(signatureView);
				});
				Button cancelButton = GetButton(LR.Get("Cancel"), () =>
				{
					if(dialog.IsShowing)
						dialog.Dismiss();

					PMEngine.CancelPurchase();
					this.FinishByError(LR.Get("Signing cancelled"), false);
				});
				
				LinearLayout buttonsLayout = new LinearLayout(Common.Context);
				buttonsLayout.Orientation = Orientation.Horizontal;
				buttonsLayout.AddView(okButton);
				buttonsLayout.AddView(cancelButton);
				buttonsLayout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent, 0f);
				buttonsLayout.SetGravity(GravityFlags.Bottom);

				window.AddView(info);
				window.AddView(signatureView);
				window.AddView(buttonsLayout);

				string desc = this.GetDescription();
				dialog.SetTitle(desc);
				dialog.SetContentView(window);
				// Not cancelable, so only the OK and Cancel buttons close the dialog, and each one
				// either continues or cancels the purchase.
				dialog.SetCancelable(false);
				dialog.Show();
			}, false);
		}

		private PinpadPurchaseResult GetPinpadPurchaseResult(PurchaseResult info)
		{
			// Fetches the slip for the transaction and turns the Java object into JSON with Gson.
			// Newtonsoft then maps it onto PayMeSlip, whose lowercase property names match the
			// JSON field names.
			SlipCheque slipCheque = PMEngine.GetSlipCheque(info.TransId).Cheque;
			var gson = new GsonClass();
			string jsonSlip = gson.ToJson(slipCheque);
			PayMeSlip slip = JsonConvert.DeserializeObject<PayMeSlip>(jsonSlip);
			// Success is taken from the engine code being zero. The amount comes from the purchase
			// result, not from the slip.
			var result = new PinpadPurchaseResult
			{
				IsSuccess = info.Code == 0,
				TransId = info.TransId,
				Message = info.Message,
				Code = info.Code,
				Amount = (decimal) info.Amount,
				ActionName = slip.actionName,
				ClientName = slip.clientName,
				Address = slip.address,
				OperatorName = slip.operatorName,
				Date = slip.date,
				Terminal = slip.terminal,
				Id = slip.id,
				Card = slip.card,
				Cardholder = slip.cardholder,
				Commission = slip.commission,
				Description = slip.description,
				ApprovalNumber = slip.approvalNumber,
				Rrn = slip.rrn,
				Aid = slip.aid,
				ApplicationName = slip.applicationName,
				AppVersion = slip.appVersion,
			};
			return result;
		}

		private void LoginSuccess(PayMePinpad pinpad, LoginResponse loginResponse)
		{
			// The flag is set before the event is signalled, so InitSync sees true as soon as its
			// wait returns.
			this._wasLogined = true;
			this._loginWaiter.Set();
		}

		private void LoginErrorOccured(PayMePinpad pinpad, int code, String error)
		{
			// Releases the waiting login and ends the whole action with the engine's error text.
			// Purchase or PaymentReversal then return early.
			this._wasLogined = false;
			this._loginWaiter.Set();
			this.FinishByError(error, false);
		}

		private void PurchaceErrorOccured(PayMePinpad pinpad, int code, String error)
		{
			// Reached for any engine error after login, whether during a purchase or a reversal.
			this.FinishByError(error, false);
		}
	}
}
