/*
 * Runs card payments, refunds and reconciliation on an external payment app through an Android
 * bound AIDL service. PayMobClient binds on construction; OnServiceConnected wraps the binder,
 * registers one PinpadResponceListener and releases a gate event that each operation waits on. An
 * operation resets the shared TransactionOnline event, starts the request on the UI thread, then
 * blocks until a listener callback sets the event. It then reads the fields the listener filled,
 * reports to the IPinpadAction and brings the owner form back to the front. Because of these
 * waits, operations are meant to run off the UI thread, where Android delivers OnServiceConnected.
 */
using Android.Content;
using Android.OS;
using Alnotor.CompactForms;
using Java.Lang;
using Ru.Sberbank.Uposdroidclient;
using System;
using System.Threading;

namespace Alnotor.Warehouse.Compact.Pinpad.SberPayMob
{
  /// <summary>
  /// These identify the external service, both for the install check in PinpadServiceFactory and
  /// for the bind in StartService.
  /// </summary>
  class SystemConst
  {
    public const string packageName = "ru.sberbank.uposdroidclient";
    public const string patchService = "ru.sberbank.uposdroidclient.aidl.UposClientAidlService";
    public const string ACTION_AIDL = "ru.sberbank.uposdroidclient.UposClientAidlInterface";
  }

  class PayMobClient : Java.Lang.Object, IPinpadService, Android.Content.IServiceConnection

  {
    /// <summary>
    /// ISO 4217 numeric code for the ruble, passed as a string to StartPayment and StartRefund.
    /// </summary>
    const string CurrencyCodeRub = "643";
    IPinpadAction Action;
    /// <summary>
    /// The gate event is created before binding, so OnServiceConnected always has it to set.
    /// Bind.AutoCreate starts the service if it isn't running.
    /// </summary>
    public PayMobClient(IPinpadAction action)
    {
      this.Action = action;

      serviceConnected = new ManualResetEvent(false);
      StartService();
    }

    void StartService()
    {
      Intent intent = new Intent(SystemConst.ACTION_AIDL);
      intent.SetComponent(new ComponentName(SystemConst.packageName, SystemConst.patchService));
      MainApp.Context.BindService(intent, this, global::Android.Content.Bind.AutoCreate | global::Android.Content.Bind.ExternalService);
    }

    /// <summary>
    /// Nothing resets this, so after the first connection it stays set; OnServiceDisconnected
    /// clears server but not this event.
    /// </summary>
    ManualResetEvent serviceConnected;

    IUposClientAidlInterface client;

    IUposClientAidlInterface server;

    /// <summary>
    /// The listener is registered only on the first connection and keeps the TransactionOnline
    /// event created just before it. Its print callback confirms printing back to the service with
    /// PrintCompleted(true). The gate is set last, so waiting operations see server and listener
    /// already assigned.
    /// </summary>
    public void OnServiceConnected(ComponentName name, IBinder service)
    {
      TransactionOnline = new ManualResetEvent(false);
      server = IUposClientAidlInterfaceStub.AsInterface(service);
      log("Connected");
      if (listener == null)
      {
        listener = new PinpadResponceListener(TransactionOnline, () =>
        {
          server.PrintCompleted(true);
        });
        server.RegisterUposClientCallbackListener(listener);
      }
      serviceConnected.Set();
    }

    void log(string v)
    {
    }

    /// <summary>
    /// Purchase checks server for null and does nothing after a disconnect.
    /// </summary>
    public void OnServiceDisconnected(ComponentName name)
    {
      server = null;
    }

    public void Dispose()
    {
      if (server != null) server.Dispose();
      server = null;
    }

    PinpadResponceListener listener;

    ManualResetEvent TransactionOnline;

    /// <summary>
    /// If server is null after the gate opens, Purchase returns without reporting anything to the
    /// action. The slip text is cleared first so a slip from an earlier operation isn't attached to
    /// this one. Success needs both a non-empty RRN and error code 0, and the RRN is also used as
    /// TransId.
    /// </summary>
    public void Purchase()
    {
      serviceConnected.WaitOne();
      if (server != null)
      {
        if (TransactionOnline == null)
        {
          TransactionOnline = new ManualResetEvent(false);
        }
        else
        {
          TransactionOnline.Reset();
        }

        listener.slipText = "";
        Action.SetSlipText(listener.slipText);
        FormStack.OwnerForm.RunOnUiThread(() =>
        {
          // The amount is sent in minor units. For example, 12.34 times 100 gives 1234, which
          // "#.#" prints as "1234", while 1234.56 rounds to "1234.6" and an amount of 0 prints as
          // an empty string.
          var price = Action.GetAmount() * 100;
          string amountStr = price.ToString("#.#");
          server.StartPayment(amountStr, CurrencyCodeRub, true);
        });
        
        // Released only by OnTransactionCompleted or OnTransactionError; OnPrintCheck alone
        // doesn't set the event.
        TransactionOnline.WaitOne();
        if (!string.IsNullOrEmpty(listener.RRN) && listener._errorCode == 0)
        {
            Action.SetSlipText(listener.slipText);
            Action.Finish(new PinpadPurchaseResult
              {Amount = Action.GetAmount(), IsSuccess = true, Date = DateTime.Now.ToString(), Rrn = listener.RRN, TransId = listener.RRN});
        }
        else
        {
            Action.FinishByError(listener._error, false, listener._errorCode);
        }
        // ReorderToFront brings the existing owner activity forward instead of stacking a new
        // copy.
        Intent dialog = new Intent(MainApp.Context, FormStack.OwnerForm.Class);
        dialog.SetFlags(ActivityFlags.ReorderToFront);
        FormStack.OwnerForm.StartActivity(dialog);
      }
    }
    /// <summary>
    /// Same flow as Purchase, but refunds args.TransId for args.Amount. Success is judged by error
    /// code alone, so the RRN isn't checked.
    /// </summary>
    public void PaymentReversal(PinpadPaymentReversalArgs args)
    {
        serviceConnected.WaitOne();
        if (TransactionOnline == null)
        {
            TransactionOnline = new ManualResetEvent(false);
        }
        else
        {
            TransactionOnline.Reset();
        }

        listener.slipText = "";
        Action.SetSlipText(listener.slipText);
        FormStack.OwnerForm.RunOnUiThread(() =>
        {
            var price = args.Amount * 100;
            string amountStr = price.ToString("#.#");
            server.StartRefund(amountStr, CurrencyCodeRub, true, args.TransId);
        });

        TransactionOnline.WaitOne();
        if (listener._errorCode == 0)
        {
            Action.SetSlipText(listener.slipText);
            Action.FinishPaymentReversal(true, string.Empty);
        }
        else
        {
            Action.FinishPaymentReversal(false, listener._error);
        }
        Intent dialog = new Intent(MainApp.Context, FormStack.OwnerForm.Class);
        dialog.SetFlags(ActivityFlags.ReorderToFront);
        FormStack.OwnerForm.StartActivity(dialog);
    }

    /// <summary>
    /// Action.Finish(true, "") is reported whatever the outcome. The outcome is carried only by the
    /// returned error code: 0 after OnReconciliationCompleted, or the code from OnTransactionError.
    /// </summary>
    public int Reconciliation()
    {
      serviceConnected.WaitOne();
      listener.slipText = string.Empty;
      if (TransactionOnline == null)
      {
        TransactionOnline = new ManualResetEvent(false);
      }
      else
      {
        TransactionOnline.Reset();
      }
      FormStack.OwnerForm.RunOnUiThread(() =>
      {
        server.StartReconciliation(true);
      });
      TransactionOnline.WaitOne();

      Action.SetSlipText(listener.slipText);
      Action.Finish(true, "");

      Intent dialog = new Intent(MainApp.Context, FormStack.OwnerForm.Class);
      dialog.SetFlags(ActivityFlags.ReorderToFront);
      FormStack.OwnerForm.StartActivity(dialog);

      return listener._errorCode;
    }
  }


  /// <summary>
  /// Receives service callbacks through the binder and leaves the outcome in public fields that
  /// PayMobClient reads after the event fires. Each completion or error callback sets the event
  /// passed to the constructor.
  /// </summary>
  public class PinpadResponceListener : IUposClientCallbackListenerStub
  {
    Action _printComplete;

    ManualResetEvent TransactionOnline;

    public PinpadResponceListener(ManualResetEvent mre, Action printCompleteAction)
    {
      this._printComplete = printCompleteAction;
      this.TransactionOnline = mre;
    }

    public IBinder AsBinder()
    {
      return this;
    }

    /// <summary>
    /// Starts empty, is set by OnTransactionCompleted and becomes null after OnTransactionError;
    /// Purchase treats null and empty alike.
    /// </summary>
    public string RRN = ""; 

    /// <summary>
    /// Stores the slip and acknowledges printing at once, but doesn't set the event. A slip that
    /// arrives after the completion callback is therefore not passed to the action.
    /// </summary>
    public override void OnPrintCheck(string check, int copies)
    {
      log("printcheck");
      this.slipText = check;
      if (_printComplete != null) _printComplete();
    }

    void log(string v)
    {
    }

    public override void OnTransactionCompleted(string rrn)
    {
      log("transaction clompleted");
      RRN = rrn;
      _errorCode = 0;
      if (TransactionOnline != null)
        TransactionOnline.Set();
    }

    public override void OnReconciliationCompleted()
    {
      log($"reconsilation clompleted, mre = {TransactionOnline}");
      _errorCode = 0;
      if (TransactionOnline != null)
        TransactionOnline.Set();
    }

    /// <summary>
    /// Only this callback writes _error. Success callbacks reset _errorCode but leave _error
    /// unchanged, and _error is read only when the code is nonzero.
    /// </summary>
    public override void OnTransactionError(int errorCode, string error)
    {
      log("transaction error");
      RRN = null;
      _errorCode = errorCode;
      _error = error;
      Log.Write($"pinpad error {_errorCode}: {_error}");
      if (TransactionOnline != null)
        TransactionOnline.Set();
    }

    public int _errorCode;
    public string _error;
    public string slipText;
  }
}
