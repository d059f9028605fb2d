/*
 * Error callback receiving an integer code and a Java object.
 */
using System;
using Java.Lang;

namespace Alnotor.Warehouse.Compact.PiTECH
{
    public interface ErrorCallback
    {
        void onError(int paramInt, Java.Lang.Object paramBarCodeReaderCommon);
    }
}
