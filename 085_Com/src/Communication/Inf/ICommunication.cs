using System;
using Android.Runtime;

namespace Com.Communication.Inf {

	// The Java interface com.communication.inf.Communication, which the transports implement and the readers take.
	[global::Android.Runtime.Register ("com/communication/inf/Communication", "", "Com.Communication.Inf.ICommunicationInvoker")]
	public interface ICommunication : IJavaObject {
		void Comm_Clear ();
		void Comm_Close ();
		Java.Lang.Object? Comm_EventObject ();
		string? Comm_GetAddr ();
		int Comm_GetBaudRate ();
		Java.Lang.Object? Comm_GetParam (string? p0);
		bool Comm_Open ();
		int Comm_Read (byte[]? p0, int p1, int p2);
		int Comm_ResetStatistics ();
		bool Comm_SetAddr (Java.Lang.Object? p0);
		void Comm_SetBaudRate (int p0);
		bool Comm_SetParam (string? p0, Java.Lang.Object? p1);
		void Comm_SetReadTimeout (int p0);
		void Comm_SetWriteTimeout (int p0);
		int Comm_Write (byte[]? p0, int p1, int p2);
	}
}
