using System;
using Android.Runtime;

namespace Com.Garveza {

	// The rest of com.garveza.r902Command that its other files use: the callback delegate fields of two nested
	// classes, and the nested Java enums that its methods and nested classes take and return.
	public partial class R902Command {

		public partial class R902Region {
			static Delegate cb_Frequencys;
			static Delegate cb_Region;
			static Delegate cb_To_CmdData;
			static Delegate cb_To_CmdData_Byte;
			static Delegate cb_To_ModuleTech_Type;
		}

		public partial class R902InventorySendData {
			static Delegate cb_To_CmdData;
			static Delegate cb_To_CmdData_Byte;
		}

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
