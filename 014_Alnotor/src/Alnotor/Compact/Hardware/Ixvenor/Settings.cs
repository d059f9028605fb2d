/*
 * Wraps Java classes from the device's settings and scanner service packages, one C# type per Java
 * class. Each type overrides Initialize to call LoadClass with a fully qualified Java class name
 * and stores the result in the inherited _class field. The constructors only forward to
 * JavaClassWrapper, passing nothing, an existing Java object, or, for the scanner types, an
 * argument array.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Java.Lang;

namespace Alnotor.Compact.Hardware.Ixvenor
{
    public class IxvenorSettings : JavaClassWrapper
    {
        public IxvenorSettings() : base()
        {
        }

        public IxvenorSettings(Java.Lang.Object obj) : base(obj)
        {
        }

        protected override void Initialize()
        {
            _class = LoadClass("com.android.settings.IxvenorSettings");
        }
    }
    /// <summary>
    /// The dollar sign is the JVM binary-name separator, so this names the nested class
    /// ScannerSettingsActivity inside com.android.settings.Settings.
    /// </summary>
    public class ScannerSettingsActivity : JavaClassWrapper
    {
        public ScannerSettingsActivity() : base()
        {
        }

        public ScannerSettingsActivity(Java.Lang.Object obj) : base(obj)
        {
        }

        protected override void Initialize()
        {
            _class = LoadClass("com.android.settings.Settings$ScannerSettingsActivity");
        }
    }
    public class Settings : JavaClassWrapper
    {
        public Settings() : base()
        {
        }

        public Settings(Java.Lang.Object obj) : base(obj)
        {
        }

        protected override void Initialize()
        {
            _class = LoadClass("com.android.settings.Settings");
        }
    }
    public class ScannerSettings : JavaClassWrapper
    {
        public ScannerSettings() : base()
        {
        }

        public ScannerSettings(Java.Lang.Object obj) : base(obj)
        {
        }

        protected override void Initialize()
        {
            _class = LoadClass("com.android.settings.ScannerSettings");
        }
    }

    public class DecoderProperties : JavaClassWrapper
    {
        public DecoderProperties() : base()
        {
        }

        public DecoderProperties(Java.Lang.Object obj) : base(obj)
        {
        }

        protected override void Initialize()
        {
            _class = LoadClass("com.android.settings.scanner.DecoderProperties");
        }
    }
    public class ScannerReaderParams : JavaClassWrapper
    {
        public ScannerReaderParams() : base()
        {
        }

        public ScannerReaderParams(Java.Lang.Object obj) : base(obj)
        {
        }

        protected override void Initialize()
        {
            _class = LoadClass("com.android.settings.scanner.ScannerReaderParams");
        }
    }
    public class SymbologySettings : JavaClassWrapper
    {
        public SymbologySettings() : base()
        {
        }

        public SymbologySettings(Java.Lang.Object obj) : base(obj)
        {
        }

        protected override void Initialize()
        {
            _class = LoadClass("com.android.settings.scanner.SymbologySettings");
        }
    }

    public class Scanner : JavaClassWrapper
    {
        /// <summary>
        /// Scanner declares no parameterless constructor, so a call with no arguments binds here
        /// with a zero-length array. The array is forwarded to the base unchanged.
        /// </summary>
        public Scanner(params Java.Lang.Object[] arrParams) : base(arrParams)
        {
        }

        public Scanner(Java.Lang.Object obj) : base(obj)
        {
        }

        protected override void Initialize()
        {
            _class = LoadClass("com.android.server.scanner.Scanner");
        }
    }
    /// <summary>
    /// Takes the same two constructor shapes as Scanner and forwards to them, but names a different
    /// Java class.
    /// </summary>
    public class Se955Scanner : Scanner
    {
        public Se955Scanner(params Java.Lang.Object[] arrParams) : base(arrParams)
        {
        }

        public Se955Scanner(Java.Lang.Object obj) : base(obj)
        {
        }

        /// <summary>
        /// Overrides Scanner.Initialize without calling it. When Initialize runs through virtual
        /// dispatch, only this LoadClass happens, so _class holds the Se955Scanner class and not
        /// the Scanner one.
        /// </summary>
        protected override void Initialize()
        {
            _class = LoadClass("com.android.server.scanner.Se955Scanner");
        }
    }
}
