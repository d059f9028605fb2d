using System;
using Android.OS;
using Android.Runtime;
using Java.Lang;
using Dalvik.SystemInterop;
using Java.IO;

namespace Alnotor.Warehouse.Compact.Honeywell
{
    /// <summary>
    /// Field-backed wrapper: every property name must equal the Java field name, including its
    /// case, as in symID.
    /// </summary>
    public class SymbologyConfig : JavaClassWrapper
    {
        public int Flags
        {
            get { return ((Integer)GetField().JavaCast<Integer>()).IntValue(); }
            set { SetField(new Integer(value)); }
        }

        public int Mask
        {
            get { return ((Integer)GetField().JavaCast<Integer>()).IntValue(); }
            set { SetField(new Integer(value)); }
        }

        public int symID
        {
            get { return ((Integer)GetField().JavaCast<Integer>()).IntValue(); }
            set { SetField(new Integer(value)); }
        }

        public int MinLength
        {
            get { return ((Integer)GetField().JavaCast<Integer>()).IntValue(); }
            set { SetField(new Integer(value)); }
        }

        public int MaxLength
        {
            get { return ((Integer)GetField().JavaCast<Integer>()).IntValue(); }
            set { SetField(new Integer(value)); }
        }

        protected override void Initialize()
        {
            _class = GetClass("com.honeywell.decodemanager.barcode.SymbologyConfig");
        }

        // methods

        public void readFromParcel(Parcel parcel)
        {
            InvokeMethod(new Java.Lang.Object[] { parcel });
        }
        
        public void writeToParcel(Parcel parcel, int nParam)
        {
            // The int is boxed so that InvokeMethod maps it to a primitive int parameter.
            writeToParcel(parcel, new Integer(nParam));
        }

        public void writeToParcel(Parcel parcel, Integer jParamInt)
        {
            InvokeMethod(new Java.Lang.Object[] { parcel, jParamInt });
        }
    }

}
