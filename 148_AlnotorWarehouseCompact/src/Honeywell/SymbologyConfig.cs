/*
 * Wraps a Java symbology-configuration object whose integer fields are read and written by
 * reflection through GetField and SetField. The base constructor creates the Java instance with
 * its no-argument constructor. HoneywellScanner then fills symID, Mask and Flags and hands the
 * object, through its Object property, to DecodeManager.setSymbologyConfig.
 */
using System;
using Android.OS;
using Android.Runtime;
using Java.Lang;
using Dalvik.SystemInterop;
using Java.IO;
using System.Runtime.CompilerServices;

namespace Alnotor.Warehouse.Compact.Honeywell
{
    public class SymbologyConfig : JavaClassWrapper
    {
        /// <summary>
        /// Each property name must equal its Java field name, because GetField and SetField take
        /// the name from the accessor, e.g. set_Mask writes field Mask. NoInlining keeps that
        /// accessor frame on the stack.
        /// </summary>
        public int Flags
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ((Integer)GetField().JavaCast<Integer>()).IntValue(); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetField(new Integer(value)); }
        }

        public int Mask
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ((Integer)GetField().JavaCast<Integer>()).IntValue(); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetField(new Integer(value)); }
        }

        public int symID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ((Integer)GetField().JavaCast<Integer>()).IntValue(); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetField(new Integer(value)); }
        }

        public int MinLength
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ((Integer)GetField().JavaCast<Integer>()).IntValue(); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetField(new Integer(value)); }
        }

        public int MaxLength
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ((Integer)GetField().JavaCast<Integer>()).IntValue(); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetField(new Integer(value)); }
        }

        protected override void Initialize()
        {
            _class = GetClass("com.honeywell.decodemanager.barcode.SymbologyConfig");
        }

        // methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void readFromParcel(Parcel parcel)
        {
            // The Parcel is matched by its runtime class, android.os.Parcel.
            InvokeMethod(new Java.Lang.Object[] { parcel });
        }
        
        public void writeToParcel(Parcel parcel, int nParam)
        {
            // Boxes nParam so the call goes through the overload named writeToParcel, where
            // InvokeMethod matches the Integer against an int parameter.
            writeToParcel(parcel, new Integer(nParam));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void writeToParcel(Parcel parcel, Integer jParamInt)
        {
            InvokeMethod(new Java.Lang.Object[] { parcel, jParamInt });
        }
    }

}
