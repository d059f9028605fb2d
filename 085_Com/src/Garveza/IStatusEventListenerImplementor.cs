/*
 * Turns Java calls on the status listener interface into a managed event. The constructor creates
 * the Java-side object and records a sender. Each StatusCatch call then raises Handler with that
 * sender and the Java argument wrapped in StatusEventEventArgs.
 */
using System;
using System.Runtime.CompilerServices;

using Android.Runtime;

namespace Com.Garveza {
	public class StatusEventEventArgs : global::System.EventArgs
	{
		public StatusEventEventArgs (global::Java.Lang.Object p0)
		{
			this.p0 = p0;
		}

		global::Java.Lang.Object p0;
		public global::Java.Lang.Object P0 {
			get { return p0; }
		}
	}

	[global::Android.Runtime.Register ("mono/com/garveza/StatusEventListenerImplementor")]
	internal sealed class IStatusEventListenerImplementor : global::Java.Lang.Object, global::Com.Garveza.IStatusEventListener {

		object sender;

		public IStatusEventListenerImplementor (object sender)
			: base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/garveza/StatusEventListenerImplementor", "()V"),
				JniHandleOwnership.TransferLocalRef)
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}

#pragma warning disable 0169

		public void StatusCatch (global::Java.Lang.Object p0)
		{
			// Handler is copied to a local first, so an unsubscription between the null check and
			// the call cannot cause a NullReferenceException.
			var __h = Handler;
			if (__h != null)
				__h (this.sender, new StatusEventEventArgs (p0));
		}

#pragma warning restore 0169
		internal static bool __IsEmpty (IStatusEventListenerImplementor value)
		{
			return value.Handler == null;
		}

		public EventHandler<StatusEventEventArgs> Handler;
	}
}
