using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Garveza {

	// The abstract Java class com.garveza.Reader, bound with the members its invoker and its subclasses
	// (ThingMagicReader, R902Reader) override.
	[global::Android.Runtime.Register ("com/garveza/Reader", DoNotGenerateAcw=true)]
	public abstract class Reader : global::Java.Lang.Object, global::Com.Garveza.Board.IArm7Board {

		protected Reader (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		protected abstract void AsyncStartReading__(int p0);
		protected abstract void AsyncStopReading__();
		protected abstract void BootApp_();
		protected abstract global::Com.Garveza.Custom.CustomResult CustomCmd__(global::Com.Garveza.ITagFilter p0, global::Com.Garveza.Custom.CustomCmdType p1, global::Com.Garveza.Custom.CustomPara p2);
		public abstract void DisConnect();
		protected abstract bool EndTagEvent__();
		public abstract global::Com.Garveza.EventSourceObject Eobject();
		protected abstract void FirmwareLoad__(string p0, global::Com.Honeywell.Rfidservice.IRfidFirmwareUpdateListener p1);
		protected abstract global::Com.Garveza.GPioPin[] GPIGet__();
		protected abstract void GPOSet__(global::Com.Garveza.GPioPin[] p0);
		protected abstract void InitMrdr(global::Com.Garveza.ReaderType.ReaderTypeE p0, global::Com.Communication.Inf.ICommunication p1);
		protected abstract void InitTag__(global::Com.Garveza.ITagFilter p0, global::Com.Garveza.TagData p1);
		protected abstract void KillTag__(global::Com.Garveza.ITagFilter p0, int p1);
		protected abstract void LockTag__(global::Com.Garveza.ITagFilter p0, global::Com.Garveza.TagLockAction p1);
		protected abstract byte[] ReadTagMemBytes__(global::Com.Garveza.ITagFilter p0, global::Java.Lang.Object p1, int p2, int p3);
		protected abstract short[] ReadTagMemWords__(global::Com.Garveza.ITagFilter p0, global::Com.Garveza.Gen2.MemBankE p1, int p2, int p3);
		protected abstract bool ResetSettings__(bool p0);
		protected abstract bool StartTagEvent__();
		protected abstract void WriteTagMemBytes__(global::Com.Garveza.ITagFilter p0, global::Java.Lang.Object p1, int p2, byte[] p3);
		protected abstract void WriteTagMemWords__(global::Com.Garveza.ITagFilter p0, global::Com.Garveza.Gen2.MemBankE p1, int p2, short[] p3);
		protected abstract global::Com.Garveza.TagReadData[] Read__(long p0);
		public abstract string[] GetIP_arm7b();
		public abstract global::Com.Garveza.GPioPin[] GpioGet_arm7b();
		public abstract bool GpioSet_arm7b(global::Com.Garveza.GPioPin[] p0);
		public abstract void ResetModule_arm7b();
		public abstract void SetIP_arm7b(string p0, string p1, string p2);
	}
}
