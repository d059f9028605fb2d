using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Thingmagic {

	// The rest of com.thingmagic.SLWelverexReader that its other files use: the peer member tables of the class
	// and of two nested classes, the constructor of SubCmdCodeE, the callback delegate fields of R902TagsInvenInfo, SLBTagsInvenInfo.ReadPc,
	// and the nested Java class that GetTag returns.
	public partial class SLWelverexReader {

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/thingmagic/SLWelverexReader", typeof (SLWelverexReader));

		public partial class R902MetadataFlag {
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/thingmagic/SLWelverexReader$R902MetadataFlag", typeof (R902MetadataFlag));
		}

		public sealed partial class SubCmdCodeE {
			internal SubCmdCodeE (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}

		public partial class R902TagsInvenInfo {
			static Delegate cb_Count;
			static Delegate cb_SendLast;
			static Delegate cb_getTag_I;
		}

		public partial class SLBTagsInvenInfo {
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/thingmagic/SLWelverexReader$SLBTagsInvenInfo", typeof (SLBTagsInvenInfo));

			[Register ("ReadPc", "()[B", "GetReadPcHandler")]
			public virtual unsafe byte[] ReadPc ()
			{
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("ReadPc.()[B", this, null);
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			}
		}

		[global::Android.Runtime.Register ("com/thingmagic/SLWelverexReader$R902Taginfo", DoNotGenerateAcw=true)]
		public class R902Taginfo : global::Java.Lang.Object {
			protected R902Taginfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}
	}
}
