/*
 * Drives a Java barcode scanner object through JNI and turns its decode callbacks into calls of a
 * .NET barcode delegate. A static constructor loads the Java Scanner class once and caches static
 * and instance method IDs that all instances share. Open calls the Java static open, stores the
 * debug flag and context in static fields, and wraps the result. The private constructor then
 * builds a Java dynamic proxy that implements the decode and scan-event callback interfaces,
 * backed by an InvocationHandler built around this instance. StartScanning hands that proxy to
 * Java, Invoke dispatches the proxied calls by method name, and decoded results flow through
 * OnDecode to the delegate.
 */
using System;
using System.Text;

using Java.Lang.Reflect;
using Android.Runtime;
using Alnotor.Warehouse.Compact.Core;
using Alnotor.Warehouse.Compact.Core.DeviceDependency;

namespace Alnotor.IntegrationsLib
{
    internal class Scanner : ISharpInvocationHandler
    {
        /// <summary>
        /// Per instance, so each scanner passes its own proxy to startScanning.
        /// </summary>
        Java.Lang.Object _jObjectProxy = null;
        /// <summary>
        /// Loaded once through ScannerLoader in the static constructor and shared by every
        /// instance; all method IDs below are looked up on it.
        /// </summary>
        static Java.Lang.Class _classScanner = null;

        /// <summary>
        /// These IDs are for the static calls on the class (open, scanner count, scanner info,
        /// callback registration); the instance method IDs follow.
        /// </summary>
        static IntPtr _pMethodUnregisterScanEventCallback = IntPtr.Zero;
        static IntPtr _pMethodGetNumberOfScanners = IntPtr.Zero;
        static IntPtr _pMethodGetScannerInfo = IntPtr.Zero;
        static IntPtr _pMethodOpen = IntPtr.Zero;
        static IntPtr _pMethodRegisterScanEventCallback = IntPtr.Zero;

        static IntPtr _pMethodScannerGetScanStatus = IntPtr.Zero;
        static IntPtr _pMethodScannerEnable = IntPtr.Zero;
        static IntPtr _pMethodScannerDisable = IntPtr.Zero;
        static IntPtr _pMethodScannerStartScanning = IntPtr.Zero;
        static IntPtr _pMethodScannerStopScanning = IntPtr.Zero;
        static IntPtr _pMethodScannerGetCurrentParameters = IntPtr.Zero;
        static IntPtr _pMethodScannerSetParameters = IntPtr.Zero;
        static IntPtr _pMethodScannerRelease = IntPtr.Zero;

        /// <summary>
        /// Both statics are overwritten by every Open call, so the most recent Open decides whether
        /// all instances and the static helpers log.
        /// </summary>
        static Android.Content.Context _context = null;
        static bool _fDebug = false;

        /// <summary>
        /// Set to null by Release. The action methods and GetCurrentParameters check it and return
        /// early, while IsScanning and IsEnabled use it directly and need a scanner that has not
        /// been released.
        /// </summary>
        Java.Lang.Object _objScanner;
        /// <summary>
        /// May be null, in which case OnDecode decodes results but delivers them nowhere.
        /// </summary>
        OnBarcodeCallback _onBarcode;
        /// <summary>
        /// Held for the life of this instance; Invoke's default branch calls reflected methods on
        /// it.
        /// </summary>
        InvocationHandler _invocationHandler;

        /// <summary>
        /// This runs once before the type is first used, so class loading and all method lookups
        /// happen on the first static call, such as GetNumberOfScanners or Open. If anything here
        /// throws, the runtime reports a TypeInitializationException and the type stays unusable.
        /// </summary>
        static Scanner()
        {
            _classScanner = ScannerLoader.LoadClass("com.motorolasolutions.emdk.scanning.Scanner");

            // The Java name is unRegisterScanEventCallback, with a capital R. Every name and
            // signature here must match the Java class exactly or the lookup fails.
            _pMethodUnregisterScanEventCallback = JNIEnv.GetStaticMethodID(_classScanner.Handle, "unRegisterScanEventCallback", "(Lcom/motorolasolutions/emdk/scanning/Scanner$ScanEventCallback;)V");
            _pMethodRegisterScanEventCallback = JNIEnv.GetStaticMethodID(_classScanner.Handle, "registerScanEventCallback", "(Lcom/motorolasolutions/emdk/scanning/Scanner$ScanEventCallback;Lcom/motorolasolutions/emdk/scanning/Scanner;)V");
            _pMethodGetNumberOfScanners = JNIEnv.GetStaticMethodID(_classScanner.Handle, "getNumberOfScanners", "()I");
            _pMethodGetScannerInfo = JNIEnv.GetStaticMethodID(_classScanner.Handle, "getScannerInfo", "(I)Lcom/motorolasolutions/emdk/scanning/Scanner$ScannerInfo;");
            _pMethodOpen = JNIEnv.GetStaticMethodID(_classScanner.Handle, "open", "(Landroid/content/Context;I)Lcom/motorolasolutions/emdk/scanning/Scanner;");

            // Instance method IDs are taken from the same class and apply to any scanner object
            // that open returns.
            _pMethodScannerGetScanStatus = JNIEnv.GetMethodID(_classScanner.Handle, "getScanStatus", "()Lcom/motorolasolutions/emdk/scanning/Scanner$ScanStatus;");
            _pMethodScannerRelease = JNIEnv.GetMethodID(_classScanner.Handle, "release", "()V");
            _pMethodScannerEnable = JNIEnv.GetMethodID(_classScanner.Handle, "enable", "()V");
            _pMethodScannerDisable = JNIEnv.GetMethodID(_classScanner.Handle, "disable", "()V");
            _pMethodScannerStartScanning = JNIEnv.GetMethodID(_classScanner.Handle, "startScanning", "(Lcom/motorolasolutions/emdk/scanning/Scanner$DecodeCallback;)V");
            _pMethodScannerStopScanning = JNIEnv.GetMethodID(_classScanner.Handle, "stopScanning", "()V");
            _pMethodScannerGetCurrentParameters = JNIEnv.GetMethodID(_classScanner.Handle, "getCurrentParameters", "()Lcom/motorolasolutions/emdk/scanning/Scanner$Parameters;");
            _pMethodScannerSetParameters = JNIEnv.GetMethodID(_classScanner.Handle, "setParameters", "(Lcom/motorolasolutions/emdk/scanning/Scanner$Parameters;)V");
        }

        /// <summary>
        /// Instances are created only through Open, which supplies the Java scanner object and the
        /// optional delegate.
        /// </summary>
        private Scanner(Java.Lang.Object objScanner, OnBarcodeCallback onBarcode)
        {
            _objScanner = objScanner;
            _onBarcode = onBarcode;

            // Register Android event callback
            _invocationHandler = new InvocationHandler(this);
            var classDecodeCallback = ScannerLoader.LoadClass("com.motorolasolutions.emdk.scanning.Scanner$DecodeCallback");
            var classScanEventCallback = ScannerLoader.LoadClass("com.motorolasolutions.emdk.scanning.Scanner$ScanEventCallback");
            // Passing both interfaces lets one proxy be accepted wherever either callback type is
            // expected. The proxy is created with ScannerLoader.Loader because Java requires the
            // listed interfaces to be visible from the proxy's class loader.
            _jObjectProxy = Java.Lang.Reflect.Proxy.NewProxyInstance
            (
                ScannerLoader.Loader,
                new Java.Lang.Class[] { classDecodeCallback, classScanEventCallback },
                _invocationHandler
            );
        }

        public bool IsScanning
        {
            get
            {
                // Each read queries the current status, wraps the returned enum, and compares its
                // constant name. Any status other than SCAN_STATUS_SCANNING, including
                // SCAN_STATUS_ENABLED, gives false.
                Java.Lang.Object objStatus = new Java.Lang.Object(Android.Runtime.JNIEnv.CallObjectMethod(_objScanner.Handle, _pMethodScannerGetScanStatus), JniHandleOwnership.TransferLocalRef);
                if (objStatus.JavaCast<Java.Lang.Enum>().Name() == "SCAN_STATUS_SCANNING")
                    return true;

                return false;
            }
        }

        public bool IsEnabled
        {
            get
            {
                // This sends the same status query as IsScanning, and a single status name is
                // compared, so while the scanner is scanning IsEnabled reports false.
                Java.Lang.Object objStatus = new Java.Lang.Object(Android.Runtime.JNIEnv.CallObjectMethod(_objScanner.Handle, _pMethodScannerGetScanStatus), JniHandleOwnership.TransferLocalRef);
                if (objStatus.JavaCast<Java.Lang.Enum>().Name() == "SCAN_STATUS_ENABLED")
                    return true;

                return false;
            }
        }

        public static int GetNumberOfScanners()
        {
            // This is a static call on the class; before any Open call _fDebug is still false, so
            // nothing is logged.
            Int32 nResult = Android.Runtime.JNIEnv.CallStaticIntMethod(_classScanner.Handle, _pMethodGetNumberOfScanners);
            if (_fDebug)
                Log.Write("Scanner::GetNumberOfScanners: " + nResult.ToString());
            return nResult;
        }

        public static ScannerInfo GetScannerInfo(int nIndex)
        {
            JValue[] jParams = new JValue[] { new JValue(nIndex) };
            // The Java scanner-info object is wrapped and handed to ScannerInfo, whose properties
            // read its fields on demand.
            Java.Lang.Object objResult = new Java.Lang.Object(Android.Runtime.JNIEnv.CallStaticObjectMethod(_classScanner.Handle, _pMethodGetScannerInfo, jParams), JniHandleOwnership.TransferLocalRef);

            if (_fDebug)
                Log.Write("Scanner::GetScannerInfo: " + nIndex.ToString());

            return new ScannerInfo(objResult);
        }

        public static Scanner Open(Android.Content.Context context, int nIndex, bool fDebug, OnBarcodeCallback onBarcode = null)
        {
            // Because these are statics, opening a second scanner also changes the debug setting
            // seen by the first.
            _context = context;
            _fDebug = fDebug;

            JValue[] jParams = new JValue[] { new JValue(Common.Context), new JValue(nIndex) };
            Java.Lang.Object objResult = new Java.Lang.Object(Android.Runtime.JNIEnv.CallStaticObjectMethod(_classScanner.Handle, _pMethodOpen, jParams), JniHandleOwnership.TransferLocalRef);

            if (_fDebug)
                Log.Write("Scanner::Open: " + nIndex.ToString());

            // The wrapped result goes straight to the private constructor, which builds this
            // instance's callback proxy.
            return new Scanner(objResult, onBarcode);
        }

        public void Release()
        {
            if (_objScanner == null)
                return;

            // After the Java release the handle is set to null, so a second Release returns early
            // instead of calling Java again.
            Android.Runtime.JNIEnv.CallVoidMethod(_objScanner.Handle, _pMethodScannerRelease);
            if (_fDebug)
                Log.Write("Scanner::Release");

            _objScanner = null;
        }

        public void Enable()
        {
            if (_objScanner == null)
                return;

            // Like the other action methods, Enable and Disable do nothing once Release has run.
            Android.Runtime.JNIEnv.CallVoidMethod(_objScanner.Handle, _pMethodScannerEnable);
            if (_fDebug)
                Log.Write("Scanner::Enable");
        }

        public void Disable()
        {
            if (_objScanner == null)
                return;

            Android.Runtime.JNIEnv.CallVoidMethod(_objScanner.Handle, _pMethodScannerDisable);
            if (_fDebug)
                Log.Write("Scanner::Disable");
        }

        /// <summary>
        /// Hands this instance's proxy to the scanner as the decode callback; decoded data then arrives
        /// through Invoke.
        /// </summary>
        public void StartScanning()
        {
            if (_objScanner == null)
                return;

            // The proxy is created in the constructor, so every StartScanning call passes the same
            // callback object.
            JValue[] jParams = new JValue[] { new JValue(_jObjectProxy) };
            Android.Runtime.JNIEnv.CallVoidMethod(_objScanner.Handle, _pMethodScannerStartScanning, jParams);
            if (_fDebug)
                Log.Write("Scanner::StartScanning");
        }

        public void StopScanning()
        {
            if (_objScanner == null)
                return;

            Android.Runtime.JNIEnv.CallVoidMethod(_objScanner.Handle, _pMethodScannerStopScanning);
            if (_fDebug)
                Log.Write("Scanner::StopScanning");
        }

        public Parameters GetCurrentParameters()
        {
            if (_objScanner == null)
                return null;

            // Each call wraps a newly returned Java parameters object, and the Parameters
            // constructor then resolves method IDs from that object's class.
            Java.Lang.Object objResult = new Java.Lang.Object(Android.Runtime.JNIEnv.CallObjectMethod(_objScanner.Handle, _pMethodScannerGetCurrentParameters), JniHandleOwnership.TransferLocalRef);
            if (_fDebug)
                Log.Write("Scanner::GetCurrentParameters");

            return new Parameters(objResult);
        }

        public void SetParameters(Parameters parameters)
        {
            if (_objScanner == null)
                return;

            // parameters must not be null, because its Object is read to build the argument; it is
            // normally a wrapper obtained from GetCurrentParameters.
            JValue[] jParams = new JValue[] { new JValue(parameters.Object) };
            Android.Runtime.JNIEnv.CallVoidMethod(_objScanner.Handle, _pMethodScannerSetParameters, jParams);
            if (_fDebug)
                Log.Write("Scanner::SetParameters");
        }

        /// <summary>
        /// Receives every call made on the proxy. onConnectionChange, onScanEvent and onDecode are
        /// handled here only when their argument count matches, and they return null, which Java
        /// receives as the void result. A mismatched count also returns null without dispatching,
        /// and any other method falls through to the default branch.
        /// </summary>
        public Java.Lang.Object Invoke(Java.Lang.Object proxy, Method method, Java.Lang.Object[] args)
        {
            if (_fDebug)
            {
                // For plain arguments "x" and "y", the loop builds "(x, y, ", Substring then drops
                // the trailing ", ", and the logged text ends in "(x, y)".
                var refStr = "(";
                foreach (Java.Lang.Object arg in args)
                {
                    refStr += arg.ToString() + ", ";

                    if (arg is JavaList)
                    {
                        var list = (JavaList)arg;
                        refStr += "[";
                        for (int i = 0; i < list.Size(); i++)
                        {
                            refStr += list.Get(i).ToString();
                        }
                        refStr += "]";
                    }
                }
                refStr = refStr.Substring(0, refStr.Length - 2);
                refStr += ")";
                Log.Write("Scanner::Invoke: " + method.Name + refStr);
            }
            // Dispatch uses only the Java method name, and the argument-count checks below guard
            // each handled case.
            switch (method.Name)
            {
                case "onConnectionChange":
                    if (args.Length != 4) return null;
                    this.OnConnectionChange(args[0], args[1], args[2], args[3]);
                    return null;
                case "onScanEvent":
                    if (args.Length != 2) return null;
                    this.OnScanEvent(args[0], args[1]);
                    return null;
                case "onDecode":
                    if (args.Length != 1) return null;
                    {
                        // This line logs the argument types at Error level on every decode,
                        // whatever _fDebug is set to.
                        Log.Write($"args is {args.GetType()}, {args[0].GetType()}, {args[0]}", Log.LogType.Error);
                        // The single argument is cast to JavaList; any other runtime type throws
                        // InvalidCastException out of Invoke.
                        this.OnDecode((JavaList)args[0]);
                        return null;
                    }
                default:
                    // Other calls that reach the proxy, such as the Object methods hashCode,
                    // equals and toString, are invoked reflectively on the handler object.
                    return method.Invoke(_invocationHandler, args);
            }
        }

        /// <summary>
        /// Each scan result in the list is turned into a label type and text and passed to
        /// _onBarcode. If GetBarcode fails for one result, the method returns at once and later
        /// results in the list are not delivered.
        /// </summary>
        public void OnDecode(JavaList listScanResults)
        {
            if (_fDebug)
                Log.Write("Scanner::OnDecode: Scan results size = " + listScanResults.Size());

            for (int i = 0; i < listScanResults.Size(); i++)
            {
                Java.Lang.Object objScanResult = listScanResults.Get(i);

                string strLabelType;
                string strBarcode;
                if (!GetBarcode(objScanResult, out strLabelType, out strBarcode))
                    return;

                if (_fDebug)
                    Log.Write("Scanner::OnDecode: Barcode = " + strBarcode + ", Label type = " + strLabelType);

                if (_onBarcode != null) _onBarcode(strLabelType, strBarcode);
            }
        }

        /// <summary>
        /// Field and method IDs are looked up on each call, using the result's runtime class. Any
        /// exception, such as a missing field or an empty packet list, is logged and turned into
        /// false with both outputs set to null.
        /// </summary>
        bool GetBarcode(Java.Lang.Object jScanResult, out string strLabelType, out string strBarcode)
        {
            var pFieldDecodePackets = IntPtr.Zero;
            var pMethodGetLabelType = IntPtr.Zero;
            try
            {
                pFieldDecodePackets = JNIEnv.GetFieldID(jScanResult.Class.Handle, "decodePackets", "Ljava/util/ArrayList;");
                pMethodGetLabelType = JNIEnv.GetMethodID(jScanResult.Class.Handle, "getLabelType", "()Ljava/lang/String;");

                Java.Lang.String jsLabelType = new Java.Lang.Object(JNIEnv.CallObjectMethod(jScanResult.Handle, pMethodGetLabelType), JniHandleOwnership.TransferLocalRef).JavaCast<Java.Lang.String>();
                strLabelType = jsLabelType.ToString();

                JavaList<byte[]> listDecodePackets = new Java.Lang.Object(JNIEnv.GetObjectField(jScanResult.Handle, pFieldDecodePackets), JniHandleOwnership.TransferLocalRef).JavaCast<JavaList<byte[]>>();
                // Only the first element of decodePackets is used and any later packets are
                // ignored. For example, a first packet of bytes 0x41 0x42 gives "AB";
                // Encoding.ASCII turns bytes above 127 into '?'.
                byte[] bOneDecodePacket = ((JavaList)listDecodePackets).ToArray()[0].ToArray<byte>();
                strBarcode = Encoding.ASCII.GetString(bOneDecodePacket);

                return true;
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                strLabelType = null;
                strBarcode = null;
                return false;
            }
        }

        /// <summary>
        /// Accepted from Invoke when four arguments arrive, and ignored.
        /// </summary>
        public void OnConnectionChange(Java.Lang.Object jScanner, Java.Lang.Object jScannerConnection, Java.Lang.Object jScannerInfo, Java.Lang.Object p3)
        {
        }

        /// <summary>
        /// Accepted from Invoke when two arguments arrive, and ignored.
        /// </summary>
        public void OnScanEvent(Java.Lang.Object jScanner, Java.Lang.Object jScanStatus)
        {
        }
    }
}
