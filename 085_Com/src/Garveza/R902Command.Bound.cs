using System;
using Android.Runtime;

namespace Com.Garveza {

	// The nested Java enums of com.garveza.r902Command that its methods and nested classes take and return.
	public partial class R902Command {

		[global::Android.Runtime.Register ("com/garveza/r902Command$WriteWayE", DoNotGenerateAcw=true)]
		public sealed class WriteWayE : global::Java.Lang.Enum {
			internal WriteWayE (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}

		[global::Android.Runtime.Register ("com/garveza/r902Command$StatusE", DoNotGenerateAcw=true)]
		public sealed class StatusE : global::Java.Lang.Enum {
			internal StatusE (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}
	}
}
