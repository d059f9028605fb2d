/*
 * Reaches vendor decoder classes at run time by loading them from system jar and apk paths through
 * two DexClassLoaders, and wraps them in C# classes whose members forward to them by Java
 * reflection. Each wrapper member finds its Java field or method by reading its own C# name from
 * the stack, which is why those members are marked NoInlining. HoneywellScanner creates a
 * DecodeManager with an Android Handler, starts decodes on worker threads when keys are pressed,
 * and turns the handler's result messages into OnScan calls. When it disconnects, it also edits
 * ScanWedge preferences through EZPreference.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;

using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;

using Alnotor.Barcoding;
using Alnotor.CompactForms;

using Java.Lang.Reflect;
using Java.Util;

namespace Alnotor.Warehouse.Compact.Honeywell
{
    /// <summary>
    /// This is the base for reflective wrappers. A subclass's Initialize sets _class, and _object
    /// holds the Java instance that calls are made on.
    /// </summary>
    public abstract class JavaClassWrapper
    {
        /// <summary>
        /// The first loader gets a colon-separated path list and the second a single apk. GetClass
        /// tries the loaders in that order.
        /// </summary>
        const string _strJars1 = "/system/framework/honeywell.jar:/system/app/DecoderService.apk:/data/app/ScanWedge.apk";
        const string _strJars2 = "/system/app/ScanWedge.apk";
        private static global::Dalvik.SystemInterop.DexClassLoader[] _classLoaders = null;
        /// <summary>
        /// This cache is shared by all wrappers, keyed by Java class name, and also serves as the
        /// lock for GetClass.
        /// </summary>
        private static Dictionary<string, global::Java.Lang.Class> _loadedClasses = new Dictionary<string, global::Java.Lang.Class>();
        protected Java.Lang.Class _class;
        protected Java.Lang.Object _object;

        /// <summary>
        /// The static constructor runs before any wrapper is used, so the loaders exist before the
        /// first GetClass call.
        /// </summary>
        static JavaClassWrapper()
        {
            InitClassLoaders();
        }

        /// <summary>
        /// Initialize is called from the base constructors before a derived constructor body runs,
        /// so it must not depend on fields that the derived constructor assigns.
        /// </summary>
        protected abstract void Initialize();

        static void InitClassLoaders()
        {
            if (_classLoaders != null)
                return;
            _classLoaders = new global::Dalvik.SystemInterop.DexClassLoader[2];
            _classLoaders[0] = CreateClassLoader(_strJars1);
            _classLoaders[1] = CreateClassLoader(_strJars2);
        }
        static global::Dalvik.SystemInterop.DexClassLoader CreateClassLoader(string path)
        {
            // Optimized dex output goes into the app-private "dex" directory. The app's own class
            // loader is the parent, so framework and app classes still resolve through it.
            var dexDir = Common.Context.GetDir("dex", 0);
            var classLoader = new global::Dalvik.SystemInterop.DexClassLoader(path, dexDir.AbsolutePath, null, Common.Context.ClassLoader);
            if (classLoader == null)
                Log.Write("Failed to create loader: '" + classLoader + "'");
            return classLoader;
        }
        /// <summary>
        /// A cached class is returned at once. Otherwise each loader is tried in order, and its
        /// exceptions are swallowed so that the next loader gets a turn. If no loader finds the
        /// class, an InvalidOperationException is thrown. Only successes are cached, so a failed
        /// name is searched again on the next call.
        /// </summary>
        public static global::Java.Lang.Class GetClass(string strClassName)
        {
            lock (_loadedClasses)
            {
                global::Java.Lang.Class classToLoad = null;
                if (_loadedClasses.ContainsKey(strClassName)) // Класс уже загружался - пользуемся им
                    return _loadedClasses[strClassName];
                foreach (var loader in _classLoaders)
                {
                    try
                    {
                        classToLoad = loader.LoadClass(strClassName);
                        if (classToLoad != null)
                            break;
                    }
                    catch { }
                }
                if (classToLoad == null)
                    throw new InvalidOperationException("Java class  '" + strClassName + "' class not found");
                _loadedClasses[strClassName] = classToLoad;
                return classToLoad;
            }
        }
        /// <summary>
        /// After Initialize, the Java no-argument constructor is tried, and any failure is
        /// swallowed and leaves _object null. DecodeManager and EZPreference then create the
        /// instance themselves with their own constructors.
        /// </summary>
        public JavaClassWrapper()
        {
            Initialize();
            try
            {
                if (_class != null && _object == null)
                    _object = _class.NewInstance();
            }
            catch { }
        }
        /// <summary>
        /// This wraps an existing Java object. The object's runtime class is used only when
        /// Initialize left _class null.
        /// </summary>
        public JavaClassWrapper(Java.Lang.Object obj)
        {
            Initialize();
            if (_class == null)
                _class = obj.Class;
            _object = obj;
        }
        public Java.Lang.Object Object
        {
            get { return _object; }
        }
        /// <summary>
        /// Frame 1 is the calling property accessor. For example, get_Flags loses its "get_" prefix
        /// and the declared field "Flags" is read. Accessible is set so that non-public fields can
        /// be read too. Only fields declared directly on _class are found.
        /// </summary>
        protected Java.Lang.Object GetField()
        {
            var name = new System.Diagnostics.StackTrace().GetFrame(1).GetMethod().Name;
            if (name.StartsWith("get_"))
                name = name.Substring(4);
            Field method = _class.GetDeclaredField(name);
            method.Accessible = true;
            return method.Get(_object);
        }
        protected void SetField(Java.Lang.Object objValue)
        {
            var name = new System.Diagnostics.StackTrace().GetFrame(1).GetMethod().Name;
            if (name.StartsWith("set_"))
                name = name.Substring(4);
            Field method = _class.GetDeclaredField(name);
            method.Accessible = true;
            method.Set(_object, objValue);
        }
        /// <summary>
        /// The Java method name is the caller's C# name. Parameter types are taken from the
        /// arguments' runtime classes, but boxed Boolean and Integer map to primitive boolean and
        /// int. For example, writeToParcel(parcel, Integer) looks up writeToParcel(Parcel, int).
        /// Every argument must be non-null, because its Class is read.
        /// </summary>
        protected Java.Lang.Object InvokeMethod(Java.Lang.Object[] arrParams)
        {
            var strName = new System.Diagnostics.StackTrace().GetFrame(1).GetMethod().Name;
            var arrParamTypes = new Java.Lang.Class[arrParams.Length];
            for (int i = 0; i < arrParamTypes.Length; i++)
            {
                switch (arrParams[i].Class.Name)
                {
                    case "java.lang.Boolean":
                        arrParamTypes[i] = global::Java.Lang.Boolean.Type;
                        break;
                    case "java.lang.Integer":
                        arrParamTypes[i] = global::Java.Lang.Integer.Type;
                        break;
                    default:
                        arrParamTypes[i] = arrParams[i].Class;
                        break;
                }
            }
            Method method = null;
            try { method = _class.GetMethod(strName, arrParamTypes); }
            catch (System.Exception ex)
            {
                // When the exact signature fails, the first declared method whose name is
                // strName is used, whatever its parameters are.
                method = FindMethod(strName, arrParams);
                if (method == null)
                    throw ex;
            }
            return method.Invoke(_object, arrParams);
        }

        /// <summary>
        /// Only methods declared on _class itself are searched, not inherited ones.
        /// </summary>
        private Method FindMethod(string strName, Java.Lang.Object[] arrParams)
        {
            foreach (var item in _class.GetDeclaredMethods())
            {
                if (item.Name == strName)
                    return item;
            }
            return null;
        }
    }
    /// <summary>
    /// Wraps the vendor SymbologyConfig class. Each property name is used verbatim as a Java field
    /// name, so the casing of names such as symID must match the Java class.
    /// </summary>
    public class SymbologyConfig : JavaClassWrapper
    {
        protected override void Initialize()
        {
            _class = GetClass("com.honeywell.decodemanager.barcode.SymbologyConfig");
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void readFromParcel(Android.OS.Parcel parcel)
        {
            base.InvokeMethod(new Java.Lang.Object[] { parcel });
        }
        /// <summary>
        /// The int is boxed into a Java Integer, which InvokeMethod maps back to primitive int. The
        /// NoInlining overload below is the frame whose name InvokeMethod reads.
        /// </summary>
        public void writeToParcel(Android.OS.Parcel parcel, int nParam)
        {
            writeToParcel(parcel, new Java.Lang.Integer(nParam));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void writeToParcel(Android.OS.Parcel parcel, Java.Lang.Integer jParamInt)
        {
            base.InvokeMethod(new Java.Lang.Object[] { parcel, jParamInt });
        }
        /// <summary>
        /// Reads and writes the Java field named Flags. Its value is unboxed from, and boxed into,
        /// a Java Integer.
        /// </summary>
        public int Flags
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetField().JavaCast<Java.Lang.Integer>().IntValue(); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetField(new Java.Lang.Integer(value)); }
        }
        public int Mask
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetField().JavaCast<Java.Lang.Integer>().IntValue(); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetField(new Java.Lang.Integer(value)); }
        }
        public int symID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetField().JavaCast<Java.Lang.Integer>().IntValue(); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetField(new Java.Lang.Integer(value)); }
        }
        public int MinLength
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetField().JavaCast<Java.Lang.Integer>().IntValue(); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetField(new Java.Lang.Integer(value)); }
        }
        public int MaxLength
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetField().JavaCast<Java.Lang.Integer>().IntValue(); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetField(new Java.Lang.Integer(value)); }
        }
    }

    /// <summary>
    /// Wraps the vendor DecodeManager, whose Java instance must be built with its (Context,
    /// Handler) constructor.
    /// </summary>
    public class DecodeManager : JavaClassWrapper
    {
        private Context _context;
        private Handler _handler;
        public DecodeManager(Context context, Handler handler)
        {
            _context = context;
            _handler = handler;
            // Class.FromType gives the Java class behind each binding type, so the constructor
            // lookup uses the exact Java parameter types.
            var contextType = Java.Lang.Class.FromType(typeof(Context));
            var handlerType = Java.Lang.Class.FromType(typeof(Handler));
            // _class is already set at this point, because the base constructor has run
            // Initialize.
            var constructor = _class.GetConstructor(new Java.Lang.Class[] { contextType, handlerType });
            _object = constructor.NewInstance(new Java.Lang.Object[] { _context, _handler });
        }
        protected override void Initialize()
        {
            _class = GetClass("com.honeywell.decodemanager.DecodeManager");
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int setSymbologyConfig(SymbologyConfig config)
        {
            // Returns the Java method's integer result. HoneywellScanner treats nonzero as an
            // error.
            return InvokeMethod(new Java.Lang.Object[] { config.Object }).JavaCast<Java.Lang.Integer>().IntValue();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void cancelDecode()
        {
            base.InvokeMethod(new Java.Lang.Object[] { });
        }
        /// <summary>
        /// Boxes the timeout so that InvokeMethod matches doDecode(int).
        /// </summary>
        public void doDecode(int timout)
        {
            doDecode(new Java.Lang.Integer(timout));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void doDecode(Java.Lang.Integer timout)
        {
            base.InvokeMethod(new Java.Lang.Object[] { timout });
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string getBarcodeData()
        {
            return InvokeMethod(new Java.Lang.Object[] { }).JavaCast<Java.Lang.String>().ToString();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte getBarcodeCodeID()
        {
            return (byte)InvokeMethod(new Java.Lang.Object[] { }).JavaCast<Java.Lang.Byte>().ByteValue();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SymConfigActivityOperator getSymConfigActivityOperator()
        {
            // The returned Java object is wrapped as a SymConfigActivityOperator.
            return new SymConfigActivityOperator(InvokeMethod(new Java.Lang.Object[] { }));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void release()
        {
            base.InvokeMethod(new Java.Lang.Object[] { });
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void enableSymbology(int i)
        {
            base.InvokeMethod(new Java.Lang.Object[] { new Java.Lang.Integer(i) });
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int setProperty(int i, int i1)
        {
            return InvokeMethod(new Java.Lang.Object[] { new Java.Lang.Integer(i), new Java.Lang.Integer(i1) }).JavaCast<Java.Lang.Integer>().IntValue();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int getSymID()
        {
            return InvokeMethod(new Java.Lang.Object[] { }).JavaCast<Java.Lang.Integer>().IntValue();
        }
    }
    /// <summary>
    /// The class name uses the '$' form of a nested Java class and must match the loaded class name
    /// exactly.
    /// </summary>
    public class SymConfigActivityOperator : JavaClassWrapper
    {
        public SymConfigActivityOperator(Java.Lang.Object obj)
            : base(obj)
        { }
        protected override void Initialize()
        {
            _class = GetClass("com.honeywell.decodemanager.DecodeManager$SymConfigActivityOpeartor");
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ArrayList getAllSymbologyId()
        {
            // The result is cast through object to the Java ArrayList binding.
            return (ArrayList)(object)InvokeMethod(new Java.Lang.Object[] { });
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void start()
        {
            base.InvokeMethod(new Java.Lang.Object[] { });
        }
    }
    /// <summary>
    /// Wraps a vendor preference table. The put methods return a new wrapper around the Java
    /// result, and commit returns the Java boolean result.
    /// </summary>
    public class EZPreference : JavaClassWrapper
    {
        protected override void Initialize()
        {
            _class = GetClass("com.honeywell.ezpreference.EZPreference");
        }
        /// <summary>
        /// Creates the Java object with its (String, Context) constructor and the given table name.
        /// </summary>
        public EZPreference(string strTableName, Context context)
        {
            var nameType = Java.Lang.Class.FromType(typeof(Java.Lang.String));
            var contextType = Java.Lang.Class.FromType(typeof(Context));
            var constructor = _class.GetConstructor(new Java.Lang.Class[] { nameType, contextType });
            _object = constructor.NewInstance(new Java.Lang.String(strTableName), context);
        }
        public EZPreference(Java.Lang.Object obj)
            : base(obj)
        { }
        public bool getBoolean(string strKey, bool fValue)
        {
            return getBoolean(new Java.Lang.String(strKey), new Java.Lang.Boolean(fValue));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool getBoolean(Java.Lang.String jKey, Java.Lang.Boolean jValue)
        {
            return InvokeMethod(new Java.Lang.Object[] { jKey, jValue }).JavaCast<Java.Lang.Boolean>().BooleanValue();
        }
        public EZPreference putBoolean(string strKey, bool fValue)
        {
            return putBoolean(new Java.Lang.String(strKey), new Java.Lang.Boolean(fValue));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EZPreference putBoolean(Java.Lang.String jKey, Java.Lang.Boolean jValue)
        {
            return new EZPreference(InvokeMethod(new Java.Lang.Object[] { jKey, jValue }));
        }
        public string getString(string strKey, string strDefaultValue)
        {
            return getString(new Java.Lang.String(strKey), new Java.Lang.String(strDefaultValue));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string getString(Java.Lang.String jKey, Java.Lang.String jDefaultValue)
        {
            return InvokeMethod(new Java.Lang.Object[] { jKey, jDefaultValue }).JavaCast<Java.Lang.String>().ToString();
        }
        public EZPreference putString(string strKey, string strValue)
        {
            return putString(new Java.Lang.String(strKey), new Java.Lang.String(strValue));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EZPreference putString(Java.Lang.String jKey, Java.Lang.String jValue)
        {
            return new EZPreference(InvokeMethod(new Java.Lang.Object[] { jKey, jValue }));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool commit()
        {
            return InvokeMethod(new Java.Lang.Object[] { }).JavaCast<Java.Lang.Boolean>().BooleanValue();
        }
    }
    /// <summary>
    /// Scanner built on the reflective DecodeManager. Key handlers start and cancel decodes, and
    /// DecodeHandler receives the results. On and off only gate key handling, while the decoder
    /// connection stays open.
    /// </summary>
    class HoneywellScanner : BarcodeScanner
    {
        /// <summary>
        /// This value is passed to doDecode for each decode that a key press starts.
        /// </summary>
        private const int _decodeTimeout = 5000;
        /// <summary>
        /// The toggle key starts or cancels scanning. The trigger arrives as Keycode.Unknown and
        /// scans only while it is held.
        /// </summary>
        private const Keycode _toggleScanKey = (Keycode)65535;
        private string _strMode = "0";
        private bool _fTurnedOn;
        /// <summary>
        /// This flag is true from the moment a decode is started until a result, a cancel or an
        /// unexpected message clears it. It keeps a second decode from starting.
        /// </summary>
        private bool _fScanning;
        private DecodeManager _decodeManager;
        /// <summary>
        /// The flag is static, so the preference error is logged once per process, not once per
        /// scanner.
        /// </summary>
        private static bool _ezConfigErrorAlreadyLogged = false;
        public HoneywellScanner(bool fDebug)
        {
            ConnectToDecoder();
            FormStack.OwnerForm.OnActivityResultEvent += OwnerForm_OnActivityResultEvent;
        }
        /// <summary>
        /// Messages arrive on the looper of the thread where ConnectToDecoder created the Handler.
        /// </summary>
        private void DecodeHandler(Message obj)
        {
            string strBarcode;
            byte bCodeId;
            switch (obj.What)
            {
                case 0x1000: // BARCODE DECODED
                    TurnOffAfterSuccessScan();
                    // The code ID and the data are read from the decoder before the flag is
                    // cleared.
                    bCodeId = _decodeManager.getBarcodeCodeID();
                    strBarcode = _decodeManager.getBarcodeData();

                    _fScanning = false;
                    // OnScan is raised on a new thread after a 600 pause, so the handler thread is
                    // not blocked. The lambda uses the values already read.
                    new Thread(() =>
                    {
                        Thread.Sleep(600);
                        AudioPlayer.PlayBarcode();
                        OnScan(strBarcode, CodeId2BarcodeType(bCodeId));
                    }).Start();
                    break;
                case 0x1002: // Symbologies are got
                    try
                    {
                        var scanConfig = new SymbologyConfig();
                        scanConfig.symID = 10;
                        scanConfig.Mask = 1;
                        scanConfig.Flags = 5;
                        // A nonzero status is only logged. Only RemoteException is caught, so
                        // other exceptions leave the handler.
                        var rtn = this._decodeManager.setSymbologyConfig(scanConfig);
                        if (rtn != 0)
                        {
                            Log.Write("setSymbologyConfig error: " + rtn);
                        }
                        _decodeManager.setProperty(0xA002003, 2);
                    }
                    catch (RemoteException ex)
                    {
                        Log.Write("setSymbologyConfig error: " + ex.Message);
                    }
                    break;
                default:
                    // Any other message cancels the decode and lets a new one start.
                    _decodeManager.cancelDecode();
                    _fScanning = false;
                    break;
            }
        }
        /// <summary>
        /// Only code ID 3 is mapped. Every other ID is reported as Unknown.
        /// </summary>
        BarcodeType CodeId2BarcodeType(byte value)
        {
            switch (value)
            {
                case 3:
                    return BarcodeType.MaxiCode;
                default:
                    return BarcodeType.Unknown;
            }
        }
        /// <summary>
        /// Коннект к серверу
        /// </summary>
        public override bool ConnectToDecoder()
        {
            // A DecodeManager is created only when none exists, so repeated calls keep the first
            // one. Any exception is logged and makes the method return false.
            try
            {
                FormStack.InvokeIfNeeded(() =>
                {
                    if (_decodeManager == null)
                    {
                        _decodeManager = new DecodeManager(Common.Context, new Handler(DecodeHandler));
                    }
                }, false);
            }
            catch (Exception ex)
            {
                Log.Write("HoneywellScanner DecodeManager constructor error: " + ex.Message, ex);
                return false;
            }
            return _decodeManager != null;
        }
        /// <summary>
        /// Отключение от сервера
        /// </summary>
        public override bool DisconnectFromDecoder()
        {
            // The decode is cancelled before the manager is released, and the field is cleared so
            // that ConnectToDecoder builds a new one.
            if (_decodeManager != null)
            {
                _decodeManager.cancelDecode();
                _decodeManager.release();
                _decodeManager = null;
            }
            try
            {
                // The ScanWedge table is changed so that send_mode is "1" and scanwedge_enable is
                // false. commit runs only when a value was actually changed. For example, a mode
                // of "0" with the wedge enabled changes both values and commits once.
                EZPreference pref = new EZPreference("scanwedge", Common.Context);
                this._strMode = pref.getString("send_mode", "0");
                if (_strMode != "1")
                {
                    pref.putString("send_mode", "1");
                }
                var fEnabled = pref.getBoolean("scanwedge_enable", false);
                if (fEnabled)
                {
                    pref.putBoolean("scanwedge_enable", false);
                }
                if (_strMode != "1" | fEnabled) pref.commit();
                FormStack.OwnerForm.SendBroadcast(new Intent("com.honeywell.ezprovider.persit.end"));
            }
            catch (Exception ex)
            {
                if (!_ezConfigErrorAlreadyLogged)
                {
                    _ezConfigErrorAlreadyLogged = true;
                    Log.Write("EZPreference error", ex);
                }
            }
            // The method returns true even when the preference step failed.
            return true;
        }
        void OwnerForm_OnActivityResultEvent(object sender, CompactForms.ActivityResultEventArgs e)
        {
        }

        protected override void OnGlobalKeyUp(object sender, View.KeyEventArgs e)
        {
            // Keys are ignored, and left unhandled, while the scanner is off.
            if (!_fTurnedOn) return;
            var keyCode = e.KeyCode;
            // Releasing the trigger stops decoding, while releasing the toggle key leaves the
            // flag that the key-down toggle relies on.
            if (keyCode == _toggleScanKey)
                e.Handled = true;
            else if (keyCode == Keycode.Unknown)
            {
                if (_decodeManager != null)
                {
                    _decodeManager.cancelDecode();
                }
                _fScanning = false;
                e.Handled = true;
            }
        }
        protected override void OnGlobalKeyDown(object sender, View.KeyEventArgs e)
        {
            if (!_fTurnedOn) return;
            // A null event or any auto-repeat is ignored, so holding a key starts only one decode.
            if (e.Event == null || e.Event.RepeatCount > 0) return;
            var keyCode = e.KeyCode;
            switch (keyCode)
            {
                case Keycode.Unknown:
                    // A trigger press starts a decode on a worker thread unless one is already
                    // running.
                    if (_fScanning)
                        return;
                    _fScanning = true;
                    new Thread(DecodeThread).Start();
                    break;
                // With the flag false, the first press starts a decode and sets the flag. A second
                // press cancels the decode and clears the flag.
                case _toggleScanKey:
                    if (_fScanning)
                    {
                        if (_decodeManager != null)
                        {
                            _decodeManager.cancelDecode();
                        }
                    }
                    else
                    {
                        new Thread(DecodeThread).Start();
                    }
                    _fScanning = !_fScanning;
                    break;
            }
        }
        /// <summary>
        /// doDecode runs here, off the thread that delivered the key event. It does nothing if the
        /// decoder is disconnected.
        /// </summary>
        private void DecodeThread()
        {
            if (_decodeManager != null)
            {
                _decodeManager.doDecode(_decodeTimeout);
            }
        }
        protected override void TurnOnInternal()
        {
            this._fTurnedOn = true;
        }
        protected override void TurnOffInternal()
        {
            this._fTurnedOn = false;
        }
        public override bool IsTurnedOn
        {
            get { return _fTurnedOn; }
        }
        public override bool IsSettingsAvailable
        {
            get { return true; }
        }
        public override bool ShowScanButton
        {
            get { return false; }
        }
        /// <summary>
        /// Opens the vendor symbology settings through the operator's start. It does nothing while
        /// disconnected.
        /// </summary>
        public override void ShowSettings()
        {
            if (_decodeManager != null)
            {
                _decodeManager.getSymConfigActivityOperator().start();
            }
        }
        /// <summary>
        /// Releases the decoder without cancelling first, and without the preference changes that
        /// DisconnectFromDecoder makes.
        /// </summary>
        public override void Dispose()
        {
            if (_decodeManager != null)
            {
                _decodeManager.release();
                _decodeManager = null;
            }
            base.Dispose();
        }
    }

    public class HoneywellEDA51KMobileComputer : HoneywellDataCollectionMobileComputer
    {
        /// <summary>
        /// Lazy creates the CT60 scanner on the first Scanner access, and with its default mode
        /// only one instance is created across threads.
        /// </summary>
        private readonly Lazy<BarcodeScanner> scanner;

        public HoneywellEDA51KMobileComputer(Android.Content.Context context) : base(context, true)
        {
            scanner = new Lazy<BarcodeScanner>(() => new HoneywellCT60Scanner(context));
        }

        public override BarcodeScanner Scanner => scanner.Value;
    }
}
