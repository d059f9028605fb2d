/*
 * Declares two Java-bound binder interfaces for a payment client. The first carries commands:
 * listener registration, payment, refund, reconciliation and print confirmation. The second is the
 * listener, whose methods receive print, completion and error notifications. Each Register
 * attribute maps its C# interface to a Java name and to an Invoker type that wraps Java-side
 * instances. Every Start method takes a paperState flag, and amounts and currency codes are passed
 * as strings.
 */
using System.Runtime.CompilerServices;

using Android.OS;
using Android.Runtime;
using Java.Interop;

namespace Ru.Sberbank.Uposdroidclient
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='ru.sberbank.uposdroidclient']/interface[@name='IUposClientAidlInterface']"
	[global::Android.Runtime.Register ("ru/sberbank/uposdroidclient/IUposClientAidlInterface", "", "Ru.Sberbank.Uposdroidclient.IUposClientAidlInterfaceInvoker")]
	public partial interface IUposClientAidlInterface : global::Android.OS.IInterface {
		void RegisterUposClientCallbackListener (global::Ru.Sberbank.Uposdroidclient.IUposClientCallbackListener uposClientCallbackListener);


		void StartPayment (string amount, string currencyCode, bool paperState);

		void PrintCompleted (bool isFinished);

		void StartRefund (string amount, string currencyCode, bool paperState, string rrn);

		void StartReconciliation (bool paperState);

		void UnregisterUposClientCallbackListener (global::Ru.Sberbank.Uposdroidclient.IUposClientCallbackListener uposClientCallbackListener);
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='ru.sberbank.uposdroidclient']/interface[@name='IUposClientCallbackListener']"
	[global::Android.Runtime.Register ("ru/sberbank/uposdroidclient/IUposClientCallbackListener", "", "Ru.Sberbank.Uposdroidclient.IUposClientCallbackListenerInvoker")]
	public partial interface IUposClientCallbackListener : global::Android.OS.IInterface {
		void OnPrintCheck (string check, int copies);

		void OnReconciliationCompleted ();

		void OnTransactionCompleted (string rrn);

		/// <summary>
		/// Errors arrive as an integer code with a separate text message.
		/// </summary>
		void OnTransactionError (int errorCode, string error);
	}
}
