using System;
using Android.Runtime;

// The bound types of com.garveza that the binding's other classes derive from, implement, take or return,
// with the members their invokers, implementors and subclasses use.
namespace Com.Garveza {

	[global::Android.Runtime.Register ("com/garveza/TagFilter", "", "Com.Garveza.ITagFilterInvoker")]
	public interface ITagFilter : IJavaObject {
		global::Java.Lang.Object? Attribe { get; }
		byte[] FilterData ();
		int Filteraddress ();
		int Filterlength ();
	}

	[global::Android.Runtime.Register ("com/garveza/StatusEventListener", "", "Com.Garveza.IStatusEventListenerInvoker")]
	public interface IStatusEventListener : IJavaObject {
		void StatusCatch (global::Java.Lang.Object p0);
	}

	[global::Android.Runtime.Register ("com/garveza/DataListener", "", "Com.Garveza.IDataListenerInvoker")]
	public interface IDataListener : IJavaObject {
		void ReadData (TagReadData[] p0);
	}

	[global::Android.Runtime.Register ("com/garveza/Password", "", "")]
	public interface IPassword : IJavaObject {
	}

	[global::Android.Runtime.Register ("com/garveza/ReadPlan", DoNotGenerateAcw=true)]
	public abstract class ReadPlan : global::Java.Lang.Object {
		protected ReadPlan (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}

	[global::Android.Runtime.Register ("com/garveza/TagOp", DoNotGenerateAcw=true)]
	public abstract class TagOp : global::Java.Lang.Object {
		protected TagOp (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}

	[global::Android.Runtime.Register ("com/garveza/TagLockAction", DoNotGenerateAcw=true)]
	public abstract class TagLockAction : global::Java.Lang.Object {
		protected TagLockAction (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}

	[global::Android.Runtime.Register ("com/garveza/TagMetaFlags", DoNotGenerateAcw=true)]
	public class TagMetaFlags : global::Java.Lang.Object {
		protected TagMetaFlags (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}

	[global::Android.Runtime.Register ("com/garveza/ReaderType", DoNotGenerateAcw=true)]
	public class ReaderType : global::Java.Lang.Object {
		protected ReaderType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register ("com/garveza/ReaderType$ReaderTypeE", DoNotGenerateAcw=true)]
		public sealed class ReaderTypeE : global::Java.Lang.Enum {
			internal ReaderTypeE (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}
	}

	[global::Android.Runtime.Register ("com/garveza/Region", DoNotGenerateAcw=true)]
	public class Region : global::Java.Lang.Object {
		protected Region (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register ("com/garveza/Region$RegionE", DoNotGenerateAcw=true)]
		public sealed class RegionE : global::Java.Lang.Enum {
			internal RegionE (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}
	}

	[global::Android.Runtime.Register ("com/garveza/TagProtocol", DoNotGenerateAcw=true)]
	public class TagProtocol : global::Java.Lang.Object {
		protected TagProtocol (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register ("com/garveza/TagProtocol$TagProtocolE", DoNotGenerateAcw=true)]
		public sealed class TagProtocolE : global::Java.Lang.Enum {
			internal TagProtocolE (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}
	}
}
