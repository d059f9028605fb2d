/*
 * Opens a serial port through the Java android.serialport.SerialPort class by calling its (File,
 * int) constructor by reflection.
 */
using Java.Lang.Reflect;
using Java.IO;
using Java.Lang;
using System.Runtime.CompilerServices;

namespace Alnotor.Warehouse.Compact.Core.DeviceDependency.PiTECH
{
    public class SerialPort : JavaClassWrapper
    {
        /// <summary>
        /// Initialize is empty, so the base constructor creates nothing. The object is built here
        /// from the path, wrapped as a File, and the baud rate, boxed and matched to the primitive
        /// int parameter.
        /// </summary>
        public SerialPort(string strFileName, int nBaudrate)
        {
            _class = LoadClass("android.serialport.SerialPort");
            var fileClass = Java.Lang.Class.FromType(typeof(Java.IO.File));
            var intClass = Java.Lang.Integer.Type;

            Constructor constructor = _class.GetDeclaredConstructor(new Class[] { fileClass, intClass });
            var fileObj = new Java.IO.File(strFileName);
            var intObj = new Integer(nBaudrate);
            _object = constructor.NewInstance(new Java.Lang.Object[] { fileObj, intObj });
        }

        protected override void Initialize()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void close()
        {
            InvokeMethod();
        }
    }
}
