using System;
using Android.Runtime;

namespace Com.Thingmagic {

	// The nested Java classes of com.thingmagic.SerialReader that its methods take and return.
	public partial class SerialReader {

		[global::Android.Runtime.Register ("com/thingmagic/SerialReader$PowerMode", DoNotGenerateAcw=true)]
		public sealed class PowerMode : global::Java.Lang.Enum {
			internal PowerMode (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}

		[global::Android.Runtime.Register ("com/thingmagic/SerialReader$ReaderStatistics", DoNotGenerateAcw=true)]
		public class ReaderStatistics : global::Java.Lang.Object {
			protected ReaderStatistics (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}

		[global::Android.Runtime.Register ("com/thingmagic/SerialReader$ReaderStatisticsFlag", DoNotGenerateAcw=true)]
		public sealed class ReaderStatisticsFlag : global::Java.Lang.Enum {
			internal ReaderStatisticsFlag (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}

		[global::Android.Runtime.Register ("com/thingmagic/SerialReader$RegionConfiguration", DoNotGenerateAcw=true)]
		public sealed class RegionConfiguration : global::Java.Lang.Enum {
			internal RegionConfiguration (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}

		[global::Android.Runtime.Register ("com/thingmagic/SerialReader$SetUserProfileOption", DoNotGenerateAcw=true)]
		public sealed class SetUserProfileOption : global::Java.Lang.Enum {
			internal SetUserProfileOption (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}
	}
}
