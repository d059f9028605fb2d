/*
 * Wraps a Java barcode-scanner class and its helper objects so C# code can list scanners, open
 * one, change its settings and receive decoded barcodes, with every call made directly through JNI
 * method and field IDs. The static constructor loads the Java class through ScannerLoader and
 * caches its method IDs, Open returns a Scanner instance, and StartScanning hands the scanner a
 * Java proxy whose callbacks come back through Invoke to OnDecode and then to the caller's
 * OnBarcodeCallback. Parameters, ScannerInfo and the SupportedValue types each hold one Java
 * object and look up their IDs from its runtime class. SeekBarPreference creates a Java preference
 * object and forwards its calls to the Java methods.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Android.Content;
using  Object = Java.Lang.Object;
using System.Linq;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Acts both as the managed handle to one opened Java scanner and as the invocation handler
    /// behind the callback proxy, so Java callbacks reach this instance through Invoke.
    /// </summary>
    internal class Scanner : Object, Java.Lang.Reflect.IInvocationHandler
    {
        /// <summary>
        /// Java proxy that implements both callback interfaces and routes each call to Invoke; it
        /// is built once per instance and passed to startScanning.
        /// </summary>
        Object _jObjectProxy    = null;
        /// <summary>
        /// JNI method IDs shared by every instance; they are resolved once in the static
        /// constructor and stay valid as long as the loaded class does.
        /// </summary>
        static IntPtr  _pMethodUnregisterScanEventCallback = IntPtr.Zero;
        static IntPtr  _pMethodGetNumberOfScanners = IntPtr.Zero;
        static IntPtr  _pMethodGetScannerInfo      = IntPtr.Zero;
        static IntPtr  _pMethodOpen                = IntPtr.Zero;
        static IntPtr  _pMethodRegisterScanEventCallback = IntPtr.Zero;
        static IntPtr  _pMethodScannerGetScanStatus       = IntPtr.Zero;
        static IntPtr  _pMethodScannerEnable              = IntPtr.Zero;
        static IntPtr  _pMethodScannerDisable             = IntPtr.Zero;
        static IntPtr  _pMethodScannerStartScanning       = IntPtr.Zero;
        static IntPtr  _pMethodScannerStopScanning        = IntPtr.Zero;
        static IntPtr  _pMethodScannerGetCurrentParameters    = IntPtr.Zero;
        static IntPtr  _pMethodScannerSetParameters           = IntPtr.Zero;
        static IntPtr  _pMethodScannerRelease                 = IntPtr.Zero;
        /// <summary>
        /// Set by each Open call; because it is static, the most recent Open overwrites it for all
        /// instances.
        /// </summary>
        static Android.Content.Context _context = null;
        /// <summary>
        /// Debug logging switch shared by all instances; each Open sets it, so the value from the
        /// latest Open applies to every open scanner.
        /// </summary>
        static Boolean _fDebug = false;

        /// <summary>
        /// Java class object for the scanner, loaded by name through ScannerLoader; its handle is
        /// the target for the static calls and the source of every cached method ID.
        /// </summary>
        static Java.Lang.Class _classScanner = null;

        /// <summary>
        /// Runs once, before the first use of Scanner, so a missing class or method surfaces there
        /// as a type-initialization failure instead of at a later call.
        /// </summary>
        static Scanner()
        {
            _classScanner = ScannerLoader.LoadClass("com.motorolasolutions.emdk.scanning.Scanner");

            // The four static Java methods are looked up with GetStaticMethodID and the instance
            // methods below with GetMethodID; each ID is then valid only with the matching static
            // or instance JNI call.
            _pMethodUnregisterScanEventCallback = Android.Runtime.JNIEnv.GetStaticMethodID(_classScanner.Handle, "unRegisterScanEventCallback", "(Lcom/motorolasolutions/emdk/scanning/Scanner$ScanEventCallback;)V");
            _ = _pMethodRegisterScanEventCallback;
            _pMethodGetNumberOfScanners = Android.Runtime.JNIEnv.GetStaticMethodID(_classScanner.Handle, "getNumberOfScanners", "()I");
            _ = _pMethodGetNumberOfScanners;
            _pMethodGetScannerInfo = Android.Runtime.JNIEnv.GetStaticMethodID(_classScanner.Handle, "getScannerInfo", "(I)Lcom/motorolasolutions/emdk/scanning/Scanner$ScannerInfo;");
            _ = _pMethodGetScannerInfo;
            _pMethodOpen = Android.Runtime.JNIEnv.GetStaticMethodID(_classScanner.Handle, "open", "(Landroid/content/Context;I)Lcom/motorolasolutions/emdk/scanning/Scanner;");
            _ = _pMethodOpen;
            _pMethodRegisterScanEventCallback = Android.Runtime.JNIEnv.GetStaticMethodID(_classScanner.Handle, "registerScanEventCallback", "(Lcom/motorolasolutions/emdk/scanning/Scanner$ScanEventCallback;Lcom/motorolasolutions/emdk/scanning/Scanner;)V");
            _ = _pMethodRegisterScanEventCallback;
            // From here on the IDs belong to instance methods and are called on
            // _objScanner.Handle, not on the class handle.
            _pMethodScannerGetScanStatus = Android.Runtime.JNIEnv.GetMethodID(_classScanner.Handle, "getScanStatus", "()Lcom/motorolasolutions/emdk/scanning/Scanner$ScanStatus;");
            _ = _pMethodScannerGetScanStatus;
            _pMethodScannerRelease = Android.Runtime.JNIEnv.GetMethodID(_classScanner.Handle, "release", "()V");
            _ = _pMethodScannerRelease;
            _pMethodScannerEnable = Android.Runtime.JNIEnv.GetMethodID(_classScanner.Handle, "enable", "()V");
            _ = _pMethodScannerEnable;
            _pMethodScannerDisable = Android.Runtime.JNIEnv.GetMethodID(_classScanner.Handle, "disable", "()V");
            _ = _pMethodScannerDisable;
            _pMethodScannerStartScanning = Android.Runtime.JNIEnv.GetMethodID(_classScanner.Handle, "startScanning", "(Lcom/motorolasolutions/emdk/scanning/Scanner$DecodeCallback;)V");
            _ = _pMethodScannerStartScanning;
            _pMethodScannerStopScanning = Android.Runtime.JNIEnv.GetMethodID(_classScanner.Handle, "stopScanning", "()V");
            _ = _pMethodScannerStopScanning;
            _pMethodScannerGetCurrentParameters = Android.Runtime.JNIEnv.GetMethodID(_classScanner.Handle, "getCurrentParameters", "()Lcom/motorolasolutions/emdk/scanning/Scanner$Parameters;");
            _ = _pMethodScannerGetCurrentParameters;
            _pMethodScannerSetParameters = Android.Runtime.JNIEnv.GetMethodID(_classScanner.Handle, "setParameters", "(Lcom/motorolasolutions/emdk/scanning/Scanner$Parameters;)V");
            _ = _pMethodScannerSetParameters;
        }

        /// <summary>
        /// Private, so instances come only from Open; it stores the Java scanner and callback, then
        /// builds the proxy that StartScanning needs.
        /// </summary>
        Scanner(Object objScanner, OnBarcodeCallback onBarcode)
        {
            _objScanner  = objScanner;
            _onBarcode   = onBarcode;

            // Both callback interfaces are loaded through ScannerLoader so the proxy below is
            // defined against the same loader as the scanner class.
            Java.Lang.Class jtypeDecodeCallbackInterface = ScannerLoader.LoadClass("com.motorolasolutions.emdk.scanning.Scanner$DecodeCallback");
            Java.Lang.Class jtypeScanEventCallbackInterface = ScannerLoader.LoadClass("com.motorolasolutions.emdk.scanning.Scanner$ScanEventCallback");
            // Passing this as the handler means every method the Java side calls on the proxy
            // arrives at Invoke with its name and arguments.
            _jObjectProxy = Java.Lang.Reflect.Proxy.NewProxyInstance(ScannerLoader.Loader, new Java.Lang.Class[] { jtypeDecodeCallbackInterface, jtypeScanEventCallbackInterface }, this);
        }

        /// <summary>
        /// Java scanner object returned by open; Release sets it to null, after which the
        /// null-guarded methods do nothing.
        /// </summary>
        Object _objScanner;
        /// <summary>
        /// Receives the label type and barcode text for each decoded result; it may be null, in
        /// which case results are only logged.
        /// </summary>
        OnBarcodeCallback _onBarcode;

        /// <summary>
        /// Calls getScanStatus on every read and compares the returned enum's Name() with a fixed
        /// constant, so the result reflects the scanner at that moment.
        /// </summary>
        public Boolean IsScanning
        {
            get
            {
                // The returned local reference is handed to a Java.Lang.Object with
                // TransferLocalRef, which takes over releasing it before the value is cast to an
                // enum.
                if (new Object(Android.Runtime.JNIEnv.CallObjectMethod(_objScanner.Handle, _pMethodScannerGetScanStatus), Android.Runtime.JniHandleOwnership.TransferLocalRef).JavaCast<Java.Lang.Enum>().Name() == "SCAN_STATUS_SCANNING")
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Same status query as IsScanning, compared against a different constant; the two reads
        /// make separate JNI calls, so the status can change between them.
        /// </summary>
        public Boolean IsEnabled
        {
            get
            {
                if (new Object(Android.Runtime.JNIEnv.CallObjectMethod(_objScanner.Handle, _pMethodScannerGetScanStatus), Android.Runtime.JniHandleOwnership.TransferLocalRef).JavaCast<Java.Lang.Enum>().Name() == "SCAN_STATUS_ENABLED")
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Calls the static getNumberOfScanners on the class; usable before any scanner is open
        /// because it needs only the class loaded by the static constructor.
        /// </summary>
        public static Int32 GetNumberOfScanners()
        {
            var n = Android.Runtime.JNIEnv.CallStaticIntMethod(_classScanner.Handle, _pMethodGetNumberOfScanners);
            if (_fDebug) Log.Write("Scanner::GetNumberOfScanners: " + n);
            return n;
        }

        /// <summary>
        /// Passes the index as a single int argument to the static getScannerInfo and wraps the
        /// returned object; the index is not range-checked here.
        /// </summary>
        public static ScannerInfo GetScannerInfo(Int32 nIndex)
        {
            var p = new Android.Runtime.JValue[1];
            p[0] = new Android.Runtime.JValue(nIndex);
            var handle = Android.Runtime.JNIEnv.CallStaticObjectMethod(_classScanner.Handle, _pMethodGetScannerInfo, p);
            if (_fDebug) Log.Write("Scanner::GetScannerInfo: " + nIndex);

            // TransferLocalRef makes the wrapper own the returned local reference, and ScannerInfo
            // keeps that wrapper for its later field reads.
            return new ScannerInfo(new Java.Lang.Object(handle, Android.Runtime.JniHandleOwnership.TransferLocalRef));
        }

        /// <summary>
        /// Stores the context and debug flag in the shared statics, calls the static open with a
        /// context and index, and wraps the resulting Java scanner in a new Scanner with its own
        /// callback proxy.
        /// </summary>
        public static Scanner Open(Context context, Int32 nIndex, Boolean fDebug, OnBarcodeCallback onBarcode = null)
        {
            // Both assignments happen before the JNI call, so the debug flag set here already
            // governs the log line after open.
            _context = context;
            _fDebug  = fDebug;
            var p = new Android.Runtime.JValue[2];
            p[0] = new Android.Runtime.JValue((global::Android.Runtime.IJavaObject)global::Alnotor.Common.Context);
            p[1] = new Android.Runtime.JValue(nIndex);
            // The first argument is taken from Alnotor.Common.Context rather than the context
            // parameter; the parameter is only kept in the static field.
            var handle = Android.Runtime.JNIEnv.CallStaticObjectMethod(_classScanner.Handle, _pMethodOpen, p);
            if (_fDebug) Log.Write("Scanner::Open: " + nIndex);

            // The local reference returned by open is owned by the new wrapper, which becomes
            // _objScanner of the returned instance.
            return new Scanner(new Java.Lang.Object(handle, Android.Runtime.JniHandleOwnership.TransferLocalRef), onBarcode);
        }

        /// <summary>
        /// Calls release once and then clears _objScanner, so a second Release returns early
        /// without another JNI call.
        /// </summary>
        public void Release()
        {
            if (_objScanner == null) return;
            Android.Runtime.JNIEnv.CallVoidMethod(_objScanner.Handle, _pMethodScannerRelease);
            if (_fDebug) Log.Write("Scanner::Release");
            _objScanner = null;
        }


        /// <summary>
        /// Enable, Disable, StartScanning and StopScanning share one pattern: return silently after
        /// Release, otherwise make one void JNI call and log it when debugging.
        /// </summary>
        public void Enable()
        {
            if (_objScanner == null) return;
            Android.Runtime.JNIEnv.CallVoidMethod(_objScanner.Handle, _pMethodScannerEnable);
            if (_fDebug) Log.Write("Scanner::Enable");
        }

        public void Disable()
        {
            if (_objScanner == null) return;
            Android.Runtime.JNIEnv.CallVoidMethod(_objScanner.Handle, _pMethodScannerDisable);
            if (_fDebug) Log.Write("Scanner::Disable");
        }

        /// <summary>
        /// Starts a scan whose decode results are delivered to the proxy built in the constructor,
        /// which forwards them to Invoke and on to OnDecode.
        /// </summary>
        public void StartScanning()
        {
            if (_objScanner == null) return;
            var p = new Android.Runtime.JValue[1];
            // The proxy is passed as the decode callback argument; since it also implements the
            // scan-event interface, the same object can serve both roles.
            p[0] = new Android.Runtime.JValue((global::Android.Runtime.IJavaObject)_jObjectProxy);
            Android.Runtime.JNIEnv.CallVoidMethod(_objScanner.Handle, _pMethodScannerStartScanning, p);
            if (_fDebug) Log.Write("Scanner::StartScanning");
        }

        public void StopScanning()
        {
            if (_objScanner == null) return;
            Android.Runtime.JNIEnv.CallVoidMethod(_objScanner.Handle, _pMethodScannerStopScanning);
            if (_fDebug) Log.Write("Scanner::StopScanning");
        }

        /// <summary>
        /// Returns null after Release; otherwise wraps the Java parameters object, and Parameters
        /// resolves its own method IDs from that object's class.
        /// </summary>
        public Parameters GetCurrentParameters()
        {
            if (_objScanner == null) return null;
            var handle = Android.Runtime.JNIEnv.CallObjectMethod(_objScanner.Handle, _pMethodScannerGetCurrentParameters);
            if (_fDebug) Log.Write("Scanner::GetCurrentParameters");

            return new Parameters(new Java.Lang.Object(handle, Android.Runtime.JniHandleOwnership.TransferLocalRef));
        }

        /// <summary>
        /// Sends back the Java object held inside the Parameters wrapper, so changes made through
        /// SetValueAsString on that wrapper take effect only when passed here.
        /// </summary>
        public void SetParameters(Parameters parameters)
        {
            if (_objScanner == null) return;
            var p = new Android.Runtime.JValue[1];
            // parameters must not be null; its Object property supplies the Java object passed to
            // setParameters.
            p[0] = new Android.Runtime.JValue(parameters.Object);
            Android.Runtime.JNIEnv.CallVoidMethod(_objScanner.Handle, _pMethodScannerSetParameters, p);
            if (_fDebug) Log.Write("Scanner::SetParameters");
        }

        /// <summary>
        /// Entry point for every method the Java side calls on the proxy; it dispatches on the
        /// method name and returns null for the handled callbacks.
        /// </summary>
        public Object Invoke(Object proxy, Java.Lang.Reflect.Method method, Object[] args)
        {
            // Builds a text form of the arguments only when debugging; each argument is followed
            // by a comma and space, and a JavaList argument also gets its items appended in
            // brackets with no separators.
            if (_fDebug)
            {
                string argList = "(";
                foreach (var arg in args)
                {
                    argList += arg.ToString() + ", ";

                    if (arg is Android.Runtime.JavaList)
                    {
                        var list = (Android.Runtime.JavaList)arg;
                        argList += "[";
                        for (Int32 i=0; i<list.Size(); ++i)
                            argList += list.Get(i).ToString();
                        argList += "]";
                    }
                }
                // Cuts the trailing comma and space before closing, so arguments a and b give "(a,
                // b, " then "(a, b" and finally "(a, b)".
                argList = argList.Substring(0, argList.Length - 2);
                argList += ")";

                Log.Write("Scanner::Invoke: " + method.Name + argList);
            }

            // Handles the callback names by hand; an unexpected argument count returns null
            // without calling the handler, so a mismatched call is ignored.
            switch (method.Name)
            {
                case "onConnectionChange":
                    if (args.Length != 4) return null;
                    OnConnectionChange(args[0], args[1], args[2], args[3]);
                    break;
                case "onScanEvent":
                    if (args.Length != 2) return null;
                    OnScanEvent(args[0], args[1]);
                    break;
                case "onDecode":
                    if (args.Length != 1) return null;
                    // Logged at Debug level on every decode callback, regardless of the _fDebug
                    // setting.
                    Log.Write(String.Format("args is {0}, {1}, {2}", args.GetType(), args[0].GetType(), args[0]), Log.LogType.Debug);
                    // The single argument is cast to JavaList; a different argument type throws
                    // here before OnDecode runs.
                    OnDecode((Android.Runtime.JavaList)args[0]);
                    break;
                default:
                    // Any other method name, such as ones inherited from java.lang.Object, is
                    // invoked reflectively on this Java object with the same arguments and its
                    // result is returned.
                    return method.Invoke(this, args);
            }
            return null;
        }

        /// <summary>
        /// Walks the decode results in order, turns each into label type and text through
        /// GetBarcode, and passes each pair to the callback.
        /// </summary>
        public void OnDecode(Android.Runtime.JavaList listScanResults)
        {
            if (_fDebug) Log.Write("Scanner::OnDecode: Scan results size = " + listScanResults.Size());

            for (Int32 i = 0; i < listScanResults.Size(); ++i)
            {
                Java.Lang.Object objDecodeData = listScanResults.Get(i);
                String strLabelType = null;
                String strBarcode = null;
                // When one result cannot be read, the loop ends there: results already delivered
                // stay delivered and later ones in the list are skipped.
                if(false == GetBarcode(objDecodeData, out strLabelType, out strBarcode)) return;

                if (_fDebug) Log.Write("Scanner::OnDecode: Barcode = " + strBarcode + ", Label type = " + strLabelType);
                // Called on the thread that runs the Java callback, once per successfully read
                // result.
                if (_onBarcode != null)   _onBarcode(strLabelType, strBarcode);
            }
        }

        /// <summary>
        /// Reads one decode result by reflection on its runtime class: the label type from
        /// getLabelType and the text from the first byte array in the decodePackets field; any
        /// exception is logged, both outputs are set to null and false is returned.
        /// </summary>
        bool GetBarcode(Java.Lang.Object jScanResult, out string strLabelType, out string strBarcode)
        {
            IntPtr fidDataList = IntPtr.Zero; 
            IntPtr midGetLabelType = IntPtr.Zero;
            try
            {
                // IDs are looked up on every call from the object's own class instead of being
                // cached, because the result's class is only known when it arrives.
                fidDataList = Android.Runtime.JNIEnv.GetFieldID(jScanResult.Class.Handle, "decodePackets", "Ljava/util/ArrayList;");
                midGetLabelType = Android.Runtime.JNIEnv.GetMethodID(jScanResult.Class.Handle, "getLabelType", "()Ljava/lang/String;");

                // The label string is wrapped with TransferLocalRef so its local reference is
                // released by the wrapper.
                Java.Lang.String jLabelType = new Java.Lang.Object(Android.Runtime.JNIEnv.CallObjectMethod(jScanResult.Handle, midGetLabelType), Android.Runtime.JniHandleOwnership.TransferLocalRef).JavaCast<Java.Lang.String>();
                strLabelType = jLabelType.ToString();

                // decodePackets is read as a list of byte arrays; an empty list makes the indexing
                // below throw, which the catch turns into a false result.
                Android.Runtime.JavaList<byte[]> list = new Java.Lang.Object(Android.Runtime.JNIEnv.GetObjectField(jScanResult.Handle, fidDataList), Android.Runtime.JniHandleOwnership.TransferLocalRef).JavaCast<Android.Runtime.JavaList<byte[]>>();
                // Only the first packet is used, so a result with several packets yields just the
                // first one's text.
                byte[] byBarcode = list.ToArray()[0].ToArray<byte>();
                // Decodes as ASCII, so bytes 0x31 0x32 0x33 become "123" and any byte above 0x7F
                // becomes '?'.
                strBarcode = System.Text.Encoding.ASCII.GetString(byBarcode);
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
        /// Targets for the onConnectionChange and onScanEvent callbacks; Invoke checks the argument
        /// counts and calls these, which currently take no action.
        /// </summary>
        public void OnConnectionChange(Java.Lang.Object jScanner, Java.Lang.Object jScannerConnection, Java.Lang.Object jScannerInfo, Java.Lang.Object p3) { }
        public void OnScanEvent(Java.Lang.Object jScanner, Java.Lang.Object jScanStatus) {}
    }

    /// <summary>
    /// Wraps one Java scanner-info object and reads its fields through JNI on each property access,
    /// so values are not cached.
    /// </summary>
    public class ScannerInfo
    {
        private Java.Lang.Object _objScannerInfo;

        internal ScannerInfo(Java.Lang.Object objScannerInfo)
        {
            _objScannerInfo = objScannerInfo;
        }

        /// <summary>
        /// Looks up the boolean field defaultScanner on the object's runtime class and reads it.
        /// </summary>
        public Boolean IsDefaultScanner
        {
            get
            {
                var fid = Android.Runtime.JNIEnv.GetFieldID(_objScannerInfo.Class.Handle, "defaultScanner", "Z");
                return Android.Runtime.JNIEnv.GetBooleanField(_objScannerInfo.Handle, fid);
            }
        }

        /// <summary>
        /// Reads the String field friendlyName and converts it with TransferLocalRef, so the local
        /// reference is released after conversion.
        /// </summary>
        public String FriendlyName
        {
            get
            {
                var fid = Android.Runtime.JNIEnv.GetFieldID(_objScannerInfo.Class.Handle, "friendlyName", "Ljava/lang/String;");
                var fhandle = Android.Runtime.JNIEnv.GetObjectField(_objScannerInfo.Handle, fid);
                return Android.Runtime.JNIEnv.GetString(fhandle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
        }
    }

    /// <summary>
    /// Wraps a Java scanner parameters object; each method passes parameter names as new Java
    /// strings and converts the Java result back to a managed value.
    /// </summary>
    public class Parameters
    {
        private Java.Lang.Object _objParameters; 
        /// <summary>
        /// Exposes the wrapped Java object so Scanner.SetParameters can pass it back to the
        /// scanner.
        /// </summary>
        internal Java.Lang.Object Object  { get { return _objParameters; } }

        /// <summary>
        /// Method IDs are per instance and come from the wrapped object's runtime class, so they
        /// match whatever concrete class getCurrentParameters returned.
        /// </summary>
        private IntPtr _pMethodParametersIsParameterSupported   = IntPtr.Zero;
        private IntPtr _pMethodParametersSetValueAsString       = IntPtr.Zero;
        private IntPtr _pMethodParametersGetSupportedParameters = IntPtr.Zero;
        private IntPtr _pMethodParametersGetParameterName       = IntPtr.Zero;
        private IntPtr _pMethodParametersGetValue               = IntPtr.Zero;
        private IntPtr _pMethodParametersGetSupportedValues     = IntPtr.Zero;
        private IntPtr _pMethodParametersGetValueAsString       = IntPtr.Zero;

        /// <summary>
        /// Resolves all seven method IDs at construction, so a method missing from the Java class
        /// fails here instead of at first use.
        /// </summary>
        internal Parameters(Java.Lang.Object objParameters)
        {
            _objParameters = objParameters;

            _pMethodParametersIsParameterSupported = Android.Runtime.JNIEnv.GetMethodID(_objParameters.Class.Handle, "isParameterSupported", "(Ljava/lang/String;)Z");
            _pMethodParametersSetValueAsString = Android.Runtime.JNIEnv.GetMethodID(_objParameters.Class.Handle, "setValueAsString", "(Ljava/lang/String;Ljava/lang/String;)V");
            _pMethodParametersGetSupportedParameters = Android.Runtime.JNIEnv.GetMethodID(_objParameters.Class.Handle, "getSupportedParameters", "(Ljava/lang/String;)Ljava/util/List;");
            _pMethodParametersGetParameterName = Android.Runtime.JNIEnv.GetMethodID(_objParameters.Class.Handle, "getParameterName", "(Ljava/lang/String;)Ljava/lang/String;");
            _pMethodParametersGetValue = Android.Runtime.JNIEnv.GetMethodID(_objParameters.Class.Handle, "getValue", "(Ljava/lang/String;)Ljava/lang/Object;");
            _pMethodParametersGetSupportedValues = Android.Runtime.JNIEnv.GetMethodID(_objParameters.Class.Handle, "getSupportedValues", "(Ljava/lang/String;)Lcom/motorolasolutions/emdk/scanning/SupportedValue;");
            _pMethodParametersGetValueAsString = Android.Runtime.JNIEnv.GetMethodID(_objParameters.Class.Handle, "getValueAsString", "(Ljava/lang/String;)Ljava/lang/String;");
        }

        /// <summary>
        /// Asks the Java object whether it knows the named parameter; call this before
        /// SetValueAsString if an unsupported name must be avoided.
        /// </summary>
        public Boolean IsParameterSupported(String strParameter)
        {
            var p = new Android.Runtime.JValue[1];
            p[0] = new Android.Runtime.JValue(new Java.Lang.String(strParameter));
            return Android.Runtime.JNIEnv.CallBooleanMethod(_objParameters.Handle, _pMethodParametersIsParameterSupported, p);
        }

        public void SetValueAsString(String strParameter, String strValue)
        {
            var p = new Android.Runtime.JValue[2];
            p[0] = new Android.Runtime.JValue(new Java.Lang.String(strParameter));
            p[1] = new Android.Runtime.JValue(new Java.Lang.String(strValue));
            Android.Runtime.JNIEnv.CallVoidMethod(_objParameters.Handle, _pMethodParametersSetValueAsString, p);
        }

        /// <summary>
        /// Wraps the returned Java List as an IList of strings that owns the local reference; its
        /// contents come from the Java side.
        /// </summary>
        public IList<String> GetSupportedParameters(String strParameter)
        {
            var p = new Android.Runtime.JValue[1];
            p[0] = new Android.Runtime.JValue(new Java.Lang.String(strParameter));
            return Android.Runtime.JavaList<String>.FromJniHandle(Android.Runtime.JNIEnv.CallObjectMethod(_objParameters.Handle, _pMethodParametersGetSupportedParameters, p), Android.Runtime.JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Calls getParameterName and converts the result with ToString on the wrapper.
        /// </summary>
        public String GetParameterName(String strParameter)
        {
            var p = new Android.Runtime.JValue[1];
            p[0] = new Android.Runtime.JValue(new Java.Lang.String(strParameter));
            return (new Java.Lang.Object(Android.Runtime.JNIEnv.CallObjectMethod(_objParameters.Handle, _pMethodParametersGetParameterName, p), Android.Runtime.JniHandleOwnership.TransferLocalRef)).ToString();
        }

        public Java.Lang.Object GetValue(String strParameter)
        {
            var p = new Android.Runtime.JValue[1];
            p[0] = new Android.Runtime.JValue(new Java.Lang.String(strParameter));
            return new Java.Lang.Object(Android.Runtime.JNIEnv.CallObjectMethod(_objParameters.Handle, _pMethodParametersGetValue, p), Android.Runtime.JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Returns null when the Java call yields no object; otherwise reads the _SVType enum field
        /// and picks the wrapper type from its name.
        /// </summary>
        public SupportedValue GetSupportedValues(String strParameter)
        {
            var p = new Android.Runtime.JValue[1];
            p[0] = new Android.Runtime.JValue(new Java.Lang.String(strParameter));
            var hSupportedValue = Android.Runtime.JNIEnv.CallObjectMethod(_objParameters.Handle, _pMethodParametersGetSupportedValues, p);
            // A null Java result is checked before wrapping, so the field read below always has an
            // object.
            if (hSupportedValue == IntPtr.Zero) return null;
            var objSupportedValue = new Java.Lang.Object(hSupportedValue, Android.Runtime.JniHandleOwnership.TransferLocalRef);

            // The field ID is taken from the returned object's runtime class, and the enum value's
            // local reference is owned by its wrapper.
            var fidSVType = Android.Runtime.JNIEnv.GetFieldID(objSupportedValue.Class.Handle, "_SVType", "Lcom/motorolasolutions/emdk/scanning/SupportedValue$SupportedValueType;");
            var ofieldSVType = new Java.Lang.Object(Android.Runtime.JNIEnv.GetObjectField(objSupportedValue.Handle, fidSVType), Android.Runtime.JniHandleOwnership.TransferLocalRef);
            var enumSVType = ofieldSVType.JavaCast<Java.Lang.Enum>();

            // DISCRETE gives a list-of-values wrapper and RANGE gives a low, high and step
            // wrapper.
            switch (enumSVType.Name())
            {
                case "DISCRETE":
                    return new SupportedValueDiscrete(objSupportedValue);
                case "RANGE":
                    return new SupportedValueRange(objSupportedValue);
                // Any other enum name returns null, so callers must handle null both for no result
                // and for an unknown kind.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Reads the current value of the named parameter as a Java string and converts it to a
        /// managed string.
        /// </summary>
        public String GetValueAsString(String strParameter)
        {
            var p = new Android.Runtime.JValue[1];
            p[0] = new Android.Runtime.JValue(new Java.Lang.String(strParameter));
            return (new Java.Lang.Object(Android.Runtime.JNIEnv.CallObjectMethod(_objParameters.Handle, _pMethodParametersGetValueAsString, p), Android.Runtime.JniHandleOwnership.TransferLocalRef)).ToString();
        }
    }

    /// <summary>
    /// Common base so GetSupportedValues can return either kind; callers test the concrete type to
    /// read its values.
    /// </summary>
    public abstract class SupportedValue
    {
    }

    /// <summary>
    /// Holds a discrete set of allowed values, exposed as friendly names and as the string forms
    /// used for setting values.
    /// </summary>
    public class SupportedValueDiscrete : SupportedValue
    {
        private Java.Lang.Object _objSupportedValue; 
        private IntPtr _pMethodGetFriendlyNames = IntPtr.Zero;
        private IntPtr _pMethodGetStringizedList = IntPtr.Zero;

        internal SupportedValueDiscrete(Java.Lang.Object objSupportedValue)
        {
            _objSupportedValue = objSupportedValue;
            _pMethodGetFriendlyNames = Android.Runtime.JNIEnv.GetMethodID(_objSupportedValue.Class.Handle, "getFriendlyNames", "()Ljava/util/ArrayList;");
            _pMethodGetStringizedList = Android.Runtime.JNIEnv.GetMethodID(_objSupportedValue.Class.Handle, "getStringizedList", "()Ljava/util/ArrayList;");
        }

        /// <summary>
        /// Each call queries the Java object again and returns a new list wrapper that owns the
        /// returned local reference.
        /// </summary>
        public IList<String> GetFriendlyNames()
        {
            return Android.Runtime.JavaList<String>.FromJniHandle(Android.Runtime.JNIEnv.CallObjectMethod(_objSupportedValue.Handle, _pMethodGetFriendlyNames), Android.Runtime.JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Same pattern as GetFriendlyNames, using getStringizedList.
        /// </summary>
        public IList<String> GetStringizedList()
        {
            return Android.Runtime.JavaList<String>.FromJniHandle(Android.Runtime.JNIEnv.CallObjectMethod(_objSupportedValue.Handle, _pMethodGetStringizedList), Android.Runtime.JniHandleOwnership.TransferLocalRef);
        }
    }

    /// <summary>
    /// Holds an integer range of allowed values described by its low end, high end and step.
    /// </summary>
    public class SupportedValueRange : SupportedValue
    {
        private Java.Lang.Object _objSupportedValue; 
        private IntPtr _pMethodGetLo = IntPtr.Zero;
        private IntPtr _pMethodGetHi = IntPtr.Zero;
        private IntPtr _pMethodGetStep = IntPtr.Zero;

        internal SupportedValueRange(Java.Lang.Object objSupportedValue)
        {
            _objSupportedValue = objSupportedValue;
            _pMethodGetLo = Android.Runtime.JNIEnv.GetMethodID(_objSupportedValue.Class.Handle, "getLo", "()I");
            _pMethodGetHi = Android.Runtime.JNIEnv.GetMethodID(_objSupportedValue.Class.Handle, "getHi", "()I");
            _pMethodGetStep = Android.Runtime.JNIEnv.GetMethodID(_objSupportedValue.Class.Handle, "getStep", "()I");
        }

        /// <summary>
        /// GetLo, GetHi and GetStep each make a fresh int call on the Java object, so values are
        /// not cached.
        /// </summary>
        public Int32 GetLo()
        {
            return Android.Runtime.JNIEnv.CallIntMethod(_objSupportedValue.Handle, _pMethodGetLo);
        }

        public Int32 GetHi()
        {
            return Android.Runtime.JNIEnv.CallIntMethod(_objSupportedValue.Handle, _pMethodGetHi);
        }

        public Int32 GetStep()
        {
            return Android.Runtime.JNIEnv.CallIntMethod(_objSupportedValue.Handle, _pMethodGetStep);
        }
    }

    /// <summary>
    /// Creates an instance of a Java seek-bar preference class loaded through ScannerLoader and
    /// forwards its setters and seek-bar listener calls to that Java object's methods.
    /// </summary>
    public class SeekBarPreference : Android.Preferences.DialogPreference, Android.Widget.SeekBar.IOnSeekBarChangeListener
    {
        private IntPtr _pMethodSetMin = IntPtr.Zero;
        private IntPtr _pMethodSetMax = IntPtr.Zero;
        private IntPtr _pMethodSetStep = IntPtr.Zero;
        private IntPtr _pMethodSetDefault = IntPtr.Zero;
        private IntPtr _pMethodOnProgressChanged = IntPtr.Zero;
        private IntPtr _pMethodOnStartTrackingTouch = IntPtr.Zero;
        private IntPtr _pMethodOnStopTrackingTouch = IntPtr.Zero;

        /// <summary>
        /// The base constructor receives a zero handle, and the real Java object is attached with
        /// SetHandle once it has been built.
        /// </summary>
        public SeekBarPreference(Android.Content.Context context)
            : base(IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer)
        {
            // The class is loaded through ScannerLoader so the constructor and methods come from
            // the same loader as the scanner classes.
            var _clsSeekBarPreference = ScannerLoader.LoadClass("com.motorolasolutions.emdk.scanning.utilities.SeekBarPreference");

            IntPtr cid = Android.Runtime.JNIEnv.GetMethodID(_clsSeekBarPreference.Handle, "<init>", "(Landroid/content/Context;)V");
            var p = new Android.Runtime.JValue[1];
            p[0] = new Android.Runtime.JValue((global::Android.Runtime.IJavaObject)context);
            // NewObject runs the Java constructor with the given context, and TransferLocalRef
            // makes this wrapper own the new object's reference.
            SetHandle(Android.Runtime.JNIEnv.NewObject(_clsSeekBarPreference.Handle, cid, p), Android.Runtime.JniHandleOwnership.TransferLocalRef);

            // Method IDs are resolved per instance after the handle is set; every call below sends
            // them to this.Handle.
            _pMethodSetMin = Android.Runtime.JNIEnv.GetMethodID(_clsSeekBarPreference.Handle, "setMin", "(I)V");
            _pMethodSetMax = Android.Runtime.JNIEnv.GetMethodID(_clsSeekBarPreference.Handle, "setMax", "(I)V");
            _pMethodSetStep = Android.Runtime.JNIEnv.GetMethodID(_clsSeekBarPreference.Handle, "setStep", "(I)V");
            _pMethodSetDefault = Android.Runtime.JNIEnv.GetMethodID(_clsSeekBarPreference.Handle, "setDefault", "(I)V");
            _pMethodOnProgressChanged = Android.Runtime.JNIEnv.GetMethodID(_clsSeekBarPreference.Handle, "onProgressChanged", "(Landroid/widget/SeekBar;IZ)V");
            _pMethodOnStartTrackingTouch = Android.Runtime.JNIEnv.GetMethodID(_clsSeekBarPreference.Handle, "onStartTrackingTouch", "(Landroid/widget/SeekBar;)V");
            _pMethodOnStopTrackingTouch = Android.Runtime.JNIEnv.GetMethodID(_clsSeekBarPreference.Handle, "onStopTrackingTouch", "(Landroid/widget/SeekBar;)V");
        }

        /// <summary>
        /// SetMin, SetMax, SetStep and SetDefault each pass one int to the matching Java method on
        /// the wrapped object.
        /// </summary>
        public void SetMin(Int32 nMin)
        {
            var p = new Android.Runtime.JValue[1];
            p[0] = new Android.Runtime.JValue(nMin);
            Android.Runtime.JNIEnv.CallVoidMethod(this.Handle, _pMethodSetMin, p);
        }

        public void SetMax(Int32 nMax)
        {
            var p = new Android.Runtime.JValue[1];
            p[0] = new Android.Runtime.JValue(nMax);
            Android.Runtime.JNIEnv.CallVoidMethod(this.Handle, _pMethodSetMax, p);
        }

        public void SetStep(Int32 nStep)
        {
            var p = new Android.Runtime.JValue[1];
            p[0] = new Android.Runtime.JValue(nStep);
            Android.Runtime.JNIEnv.CallVoidMethod(this.Handle, _pMethodSetStep, p);
        }

        public void SetDefault(Int32 nDefault)
        {
            var p = new Android.Runtime.JValue[1];
            p[0] = new Android.Runtime.JValue(nDefault);
            Android.Runtime.JNIEnv.CallVoidMethod(this.Handle, _pMethodSetDefault, p);
        }

        /// <summary>
        /// Listener callbacks are passed straight to the Java implementation with the same seek
        /// bar, progress and fromUser values, so the Java object handles the response.
        /// </summary>
        public void OnProgressChanged(Android.Widget.SeekBar seekBar, Int32 progress, Boolean fromUser)
        {
            var p = new Android.Runtime.JValue[3];
            p[0] = new Android.Runtime.JValue((global::Android.Runtime.IJavaObject)seekBar);
            p[1] = new Android.Runtime.JValue(progress);
            p[2] = new Android.Runtime.JValue(fromUser);
            Android.Runtime.JNIEnv.CallVoidMethod(this.Handle, _pMethodOnProgressChanged, p);
        }

        public void OnStartTrackingTouch(Android.Widget.SeekBar seekBar)
        {
            var p = new Android.Runtime.JValue[1];
            p[0] = new Android.Runtime.JValue((global::Android.Runtime.IJavaObject)seekBar);
            Android.Runtime.JNIEnv.CallVoidMethod(this.Handle, _pMethodOnStartTrackingTouch, p);
        }

        public void OnStopTrackingTouch(Android.Widget.SeekBar seekBar)
        {
            var p = new Android.Runtime.JValue[1];
            p[0] = new Android.Runtime.JValue((global::Android.Runtime.IJavaObject)seekBar);
            Android.Runtime.JNIEnv.CallVoidMethod(this.Handle, _pMethodOnStopTrackingTouch, p);
        }
    }
}
