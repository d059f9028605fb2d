using System;
using Android.Runtime;

namespace Com.Thingmagic {

	// The nested Java class of com.thingmagic.SLWelverexReader that GetTag returns.
	public partial class SLWelverexReader {

		[global::Android.Runtime.Register ("com/thingmagic/SLWelverexReader$R902Taginfo", DoNotGenerateAcw=true)]
		public class R902Taginfo : global::Java.Lang.Object {
			protected R902Taginfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}
	}
}
