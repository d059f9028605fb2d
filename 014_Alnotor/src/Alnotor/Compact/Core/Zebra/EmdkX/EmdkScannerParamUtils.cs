/*
 * Maps EMDK barcode scanner settings onto AndroidX preference screens and persists them in the
 * default shared preferences. The settings UI is built by reflection: decoders are found as public
 * properties of ScannerConfig.DecoderParams, and each decoder's own int, bool and Java enum
 * properties become preferences. SettingsOnCreatePreferences picks a screen builder from the
 * requested screen key, and SettingsOnViewCreated extends the root scan settings screen.
 * LoadScannerConfig goes the other way and writes the stored values back into a ScannerConfig.
 * Both directions must build identical keys, so the key helpers are shared by the UI builders and
 * the loaders.
 */
extern alias android;
using System;
using System.Reflection;
using Android.Content;
using Android.OS;
using AndroidX.Preference;
using Alnotor.Warehouse.Compact.Preferences;
using System.Collections.Generic;
using System.Linq;
using Android.Util;
using Android.Views;
using Alnotor.CompactForms;
using Java.Lang;
using Symbol.XamarinEMDK.Barcode;
using Boolean = Java.Lang.Boolean;

namespace Alnotor.Compact.Core.Zebra.EmdkX
{
    // the Android forms' FormStack (its OwnerForm the MainActivity), not the shared client's
    using FormStack = android::Alnotor.CompactForms.FormStack;
    /// <summary>
    /// Stateless apart from the singleton instance, so every screen builder and loader works only
    /// on the ScannerConfig and Context passed in.
    /// </summary>
    public class EmdkScannerParamUtils
    {
        /// <summary>
        /// Common start of every per-decoder key: enable flags end in "_enabled", per-decoder
        /// screens in "_screen", and per-decoder properties add "_" and the property name to the
        /// screen key.
        /// </summary>
        private const string DECODERS_PREFIX = "ms_emdk_decoders_";
        /// <summary>
        /// Key of the root scan settings screen; UpdateScanPreferenceScreen changes only a screen
        /// with this key.
        /// </summary>
        private const string SCAN_PREFS_SCREEN = "scanAppPreferences";
        /// <summary>
        /// Key of the nested "Barcode reader settings" screen, which groups the four sub-screens
        /// below.
        /// </summary>
        private const string INTERNAL_SCANNER_SCREEN = "hardInternalSettings";
        /// <summary>
        /// This key and the next two also begin with DECODERS_PREFIX and end with "_screen", so
        /// they must be matched before IsSpecificDecoderScreen in SettingsOnCreatePreferences.
        /// </summary>
        private const string DECODERS_ENABLE_SCREEN = "ms_emdk_decoders_screen";
        private const string DECODERS_CUSTOM_SCREEN = "ms_emdk_decoders_custom_screen";
        private const string DECODERS_UPCEAN_SCREEN = "ms_emdk_decoders_upcean_screen";
        private const string READER_SPRCIFIC_SCREEN = "ms_emdk_reader_specific_screen";

        private static EmdkScannerParamUtils _instance;

        public static EmdkScannerParamUtils Instance
        {
            // Created lazily on first access and reused afterwards.
            get { return _instance ?? (_instance = new EmdkScannerParamUtils()); }
        }

        private Dictionary<string, bool> _savedCategoryStates = new Dictionary<string, bool>();

        private EmdkScannerParamUtils()
        {

        }

        /// <summary>
        /// Applies stored settings in four passes: decoder enable flags, per-decoder properties,
        /// UPC/EAN parameters, then imager-specific settings. Each pass changes only values whose
        /// key is present in shared preferences, so anything the user never set keeps the value it
        /// already has in cfg.
        /// </summary>
        public void LoadScannerConfig(ScannerConfig cfg, Context ctx)
        {
            SetDecodersEnable(cfg, ctx);
            SetDecodersCustomSettings(cfg, ctx);
            SetDecoderUPCEANSettings(cfg, ctx);
            SetReaderSpecificSettings(cfg, ctx);
        }

        /// <summary>
        /// Property types that may become preferences. Java enum classes match through their
        /// BaseType in IsAlowedProperty, while int and bool must match exactly, so types such as
        /// long or string are skipped.
        /// </summary>
        private static Type[] _allowedSettingsTypes = new[]
        {
            typeof (Java.Lang.Enum),
            typeof (int),
            typeof (bool),
        };


        /// <summary>
        /// The object argument is ignored; it exists so this method fits the Func&lt;object,
        /// string, string&gt; key getter. For a property named X the key is
        /// "ms_emdk_decoders_upcean_screen_X".
        /// </summary>
        internal string GetUPCEANPropertyKeyName(object obj, string propertyName)
        {
            return DECODERS_UPCEAN_SCREEN + "_" + propertyName;
        }


        /// <summary>
        /// Same shape as the UPC/EAN key: "ms_emdk_reader_specific_screen_" plus the property name;
        /// the first argument is ignored.
        /// </summary>
        internal string GetReaderSpecificPropertyKeyName(object d, string propertyName)
        {
            return READER_SPRCIFIC_SCREEN + "_" + propertyName;
        }

        /// <summary>
        /// Looks up a property of DecoderParams whose name equals decoderName, declared on that
        /// type itself. Returns null if there is no such property or its value is not a
        /// BaseDecoder.
        /// </summary>
        private Symbol.XamarinEMDK.Barcode.ScannerConfig.DecoderParameters.BaseDecoder GetDecoderByReflection(Symbol.XamarinEMDK.Barcode.ScannerConfig cfg, string decoderName)
        {
            PropertyInfo prop = cfg.DecoderParams.GetType().GetProperty(decoderName, BindingFlags.Instance | BindingFlags.Public |
                                                                                     BindingFlags.DeclaredOnly);
            if (prop == null)
                return null;

            var decoder = prop.GetValue(cfg.DecoderParams) as ScannerConfig.DecoderParameters.BaseDecoder;
            return decoder;
        }

        /// <summary>
        /// For a decoder whose type is named Pdf417Decoder, the printable name is "Pdf417" and the
        /// key is "ms_emdk_decoders_Pdf417_enabled", which is the form the _all2DCodes values use.
        /// </summary>
        internal string GetDecoderEnableKey(Symbol.XamarinEMDK.Barcode.ScannerConfig.DecoderParameters.BaseDecoder decoder)
        {
            var printableName = GetDecoderPrintableName(decoder);
            return DECODERS_PREFIX + printableName + "_enabled";
        }

        /// <summary>
        /// Builds on the decoder's screen key, so a decoder type named Pdf417Decoder with property
        /// X gives "ms_emdk_decoders_Pdf417_screen_X". A non-decoder object makes the cast yield
        /// null.
        /// </summary>
        internal static string GetDecoderCustomPropertyKey(object decoder, string propertyName)
        {
            return GetDecoderCustomScreenKey(decoder as ScannerConfig.DecoderParameters.BaseDecoder) + "_" + propertyName;
        }

        /// <summary>
        /// Writes true for every enabled decoder. Disabled decoders write nothing, so a key that is
        /// already stored is left as it is.
        /// </summary>
        internal void SaveToPreferences(ScannerConfig config, Context context)
        {
            var settings = PreferenceManager.GetDefaultSharedPreferences(context);
            // Created only when the first enabled decoder is found, so nothing is committed when
            // no decoder is enabled.
            Android.Content.ISharedPreferencesEditor editor = null;

            foreach (var decoderProp in config.DecoderParams.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public |
                                                                                     BindingFlags.DeclaredOnly))
            {
                ScannerConfig.DecoderParameters.BaseDecoder decoder = null;
                // A property whose value cannot be cast to BaseDecoder is skipped, and the loop
                // moves on to the next property.
                try
                {
                    decoder = (ScannerConfig.DecoderParameters.BaseDecoder)decoderProp.GetValue(config.DecoderParams);
                }
                catch
                {
                    continue;
                }
                try
                {
                    // If GetValue returned null, reading Enabled throws; the empty catch below
                    // skips that property.
                    if (decoder.Enabled)
                    {
                        if (editor == null)
                            editor = settings.Edit();

                        var key = GetDecoderEnableKey(decoder);

                        editor.PutBoolean(key, true);
                    }
                }
                catch { }
            }

            if (editor != null)
                editor.Commit();
        }

        /// <summary>
        /// Key of a single decoder's settings screen, for example "ms_emdk_decoders_Pdf417_screen".
        /// IsSpecificDecoderScreen recognises it by its prefix and suffix.
        /// </summary>
        private static string GetDecoderCustomScreenKey(ScannerConfig.DecoderParameters.BaseDecoder decoder)
        {
            var printableName = GetDecoderPrintableName(decoder);
            return DECODERS_PREFIX + printableName + "_screen";
        }

        /// <summary>
        /// Returns true when screenName is one this class builds, after replacing the fragment's
        /// PreferenceScreen, and false otherwise, so the caller can fall back to its own handling.
        /// The fixed keys are tested first because several of them would also pass
        /// IsSpecificDecoderScreen.
        /// </summary>
        public bool SettingsOnCreatePreferences(PreferenceFragmentCompat parentFragment, Bundle bundle, string screenName, Symbol.XamarinEMDK.Barcode.ScannerConfig cfg)
        {
            if (screenName == INTERNAL_SCANNER_SCREEN)
            {
                OnCreateInternalScannerScreen(parentFragment, bundle, screenName, cfg);
                return true;
            }
            if (screenName == DECODERS_ENABLE_SCREEN)
            {
                OnCreateDecoderEnableScreen(parentFragment, bundle, screenName, cfg);
                return true;
            }
            if (screenName == DECODERS_CUSTOM_SCREEN)
            {
                OnCreateDecoderCustomScreen(parentFragment, bundle, screenName, cfg);
                return true;
            }
            if (screenName == DECODERS_UPCEAN_SCREEN)
            {
                OnCreateDecoderUPCEANScreen(parentFragment, bundle, screenName, cfg);
                return true;
            }
            if (screenName == READER_SPRCIFIC_SCREEN)
            {
                OnCreateReaderSpecificScreen(parentFragment, bundle, screenName, cfg);
                return true;
            }
            if (IsSpecificDecoderScreen(screenName))
            {
                OnCreateCustomSpecificDecoderScreen(parentFragment, bundle, screenName, cfg);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Null-safe test for the "ms_emdk_decoders_..._screen" pattern. The enable, custom and
        /// UPC/EAN screen keys fit it too, which is why the caller checks them first.
        /// </summary>
        private bool IsSpecificDecoderScreen(string key)
        {
            if (key == null)
                return false;

            return key.StartsWith(DECODERS_PREFIX) && key.EndsWith("_screen");
        }

        /// <summary>
        /// Finds the decoder by splitting the screen key on '_' and testing whether its printable
        /// name is one of the parts. For "ms_emdk_decoders_Pdf417_screen" the parts are ms, emdk,
        /// decoders, Pdf417 and screen. The first matching decoder wins; if none matches, the
        /// fragment keeps its current screen.
        /// </summary>
        private void OnCreateCustomSpecificDecoderScreen(PreferenceFragmentCompat parentFragment, Bundle bundle, string s, ScannerConfig cfg)
        {
            var settingsDecoders = s.Split('_');

            var ctw = CreateContextWrapper(parentFragment);
            foreach (var prop in cfg.DecoderParams.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public |
                                                                       BindingFlags.DeclaredOnly))
            {
                // Unlike the other loops, this GetValue call has no try/catch around it.
                ScannerConfig.DecoderParameters.BaseDecoder decoder = prop.GetValue(cfg.DecoderParams) as ScannerConfig.DecoderParameters.BaseDecoder; 
                if (decoder == null)
                    continue;

                var printableName = GetDecoderPrintableName(decoder);
                if (settingsDecoders.Contains(printableName))
                {
                    parentFragment.PreferenceScreen = CreateCustomDecoderPreferenceScreen(decoder, ctw, parentFragment.PreferenceManager);
                    break;
                }
            }
        }

        private void OnCreateDecoderUPCEANScreen(PreferenceFragmentCompat parentFragment, Bundle bundle, string s, ScannerConfig cfg)
        {
            var ctw = CreateContextWrapper(parentFragment);

            var newScreen = CreateDecoderUPCEANScreen(parentFragment.PreferenceManager, ctw, cfg);
            parentFragment.PreferenceScreen = newScreen;
        }

        /// <summary>
        /// Lists every allowed property of UpcEanParams with no exclusions, keyed by
        /// GetUPCEANPropertyKeyName, which is the key SetDecoderUPCEANSettings reads back.
        /// </summary>
        private PreferenceScreen CreateDecoderUPCEANScreen(PreferenceManager manager, ContextThemeWrapper ctw, ScannerConfig cfg)
        {
            var screen = manager.CreatePreferenceScreen(ctw);
            screen.Key = DECODERS_UPCEAN_SCREEN;
            screen.Title = LR.Get("UPC / EAN settings");
            // The screen only groups child preferences; Persistent = false keeps it from storing a
            // value of its own.
            screen.Persistent = false;

            AddObjectPreferencesByProperties(screen, cfg.DecoderParams.UpcEanParams,
                                             new string[] {},
                                             ctw,
                                             GetUPCEANPropertyKeyName);

            return screen;
        }

        private void OnCreateReaderSpecificScreen(PreferenceFragmentCompat parentFragment, Bundle bundle, string s, ScannerConfig cfg)
        {
            var ctw = CreateContextWrapper(parentFragment);
            var newScreen = CreateReaderSprcificScreen(parentFragment.PreferenceManager, ctw, cfg);
            parentFragment.PreferenceScreen = newScreen;
        }

        /// <summary>
        /// Offers one choice, the imager's PicklistEx value. Its entries are the names of the
        /// public static properties of the property's type.
        /// </summary>
        private PreferenceScreen CreateReaderSprcificScreen(PreferenceManager manager, ContextThemeWrapper ctw, ScannerConfig cfg)
        {
            var screen = manager.CreatePreferenceScreen(ctw);
            screen.Key = READER_SPRCIFIC_SCREEN;
            screen.Title = LR.Get("Reader specific settings");
            screen.Persistent = false;

            var imagerSetting = cfg.ReaderParams.ReaderSpecific.ImagerSpecific;
            var picklist = imagerSetting.GetType().GetProperty("PicklistEx");
            // Entry names and entry values are the same strings. SetObjectPropertyValue later
            // matches the stored string against these static property names.
            var names = picklist.PropertyType.GetProperties(BindingFlags.Public | BindingFlags.Static).Select(x => x.Name).ToArray();
            var pre = new EnumPreference(ctw)
                          {
                              Title = LR.Get("Scan only when the crosshair hits the barcode"),
                              SingleLineTitle = false,
                              Key = GetReaderSpecificPropertyKeyName(null, picklist.Name)
                          };

            pre.SetEntries(names);
            pre.SetEntryValues(names);
            // Defaults to the first static property name returned by reflection, not to the
            // imager's current value.
            pre.SetDefaultValue(names[0]);
            screen.AddPreference(pre);

            return screen;
        }

        private void OnCreateDecoderCustomScreen(PreferenceFragmentCompat parentFragment, Bundle bundle, string s, ScannerConfig cfg)
        {
            var ctw = CreateContextWrapper(parentFragment);

            var newScreen = CreateCustomDecodersScreen(parentFragment.PreferenceManager, ctw, cfg);
            parentFragment.PreferenceScreen = newScreen;
        }



        /// <summary>
        /// The enable screen is created empty and filled afterwards, as in
        /// CreateInternalScannerScreen, because CreateDecoderEnableScreen adds no checkboxes
        /// itself.
        /// </summary>
        private void OnCreateDecoderEnableScreen(PreferenceFragmentCompat parentFragment, Bundle bundle, string s, ScannerConfig cfg)
        {
            var ctw = CreateContextWrapper(parentFragment);

            var screen = CreateDecoderEnableScreen(parentFragment.PreferenceManager, ctw);

            AddDecoderEnablePreferenceToScreen(ctw, screen, cfg);
            
            parentFragment.PreferenceScreen = screen;
        }

        private void OnCreateInternalScannerScreen(PreferenceFragmentCompat parentFragment, Bundle bundle, string s, ScannerConfig cfg)
        {

            var ctw = CreateContextWrapper(parentFragment);

            var newScreen = CreateInternalScannerScreen(parentFragment.PreferenceManager, ctw, cfg);
            parentFragment.PreferenceScreen = newScreen;
            
        }

        /// <summary>
        /// Builds the whole sub-tree in one pass: the enable, custom, UPC/EAN and reader-specific
        /// screens are nested under this screen. Each screen opened on its own through
        /// SettingsOnCreatePreferences is rebuilt from cfg instead of reused.
        /// </summary>
        private PreferenceScreen CreateInternalScannerScreen(PreferenceManager manager, ContextThemeWrapper ctw, ScannerConfig cfg)
        {
            var screen = manager.CreatePreferenceScreen(ctw);
            screen.Key = INTERNAL_SCANNER_SCREEN;
            screen.Title = LR.Get("Barcode reader settings");
            screen.Persistent = false;
            var prefScreenDecodersEnable = CreateDecoderEnableScreen(screen.PreferenceManager, ctw);
            AddDecoderEnablePreferenceToScreen(ctw, prefScreenDecodersEnable, cfg);
            screen.AddPreference(prefScreenDecodersEnable);
            var prefScreenCustomDecoders = CreateCustomDecodersScreen(screen.PreferenceManager, ctw, cfg);
            screen.AddPreference(prefScreenCustomDecoders);

            var prefScreenUPCEAN = CreateDecoderUPCEANScreen(screen.PreferenceManager, ctw, cfg);
            screen.AddPreference(prefScreenUPCEAN);

            var prefScreenReaderSpecific = CreateReaderSprcificScreen(screen.PreferenceManager, ctw, cfg);
            screen.AddPreference(prefScreenReaderSpecific);

            // Sets where this screen is placed among its siblings when it is added to the root
            // screen.
            screen.Order = 2;

            return screen;
        }

        private PreferenceScreen CreateDecoderEnableScreen(PreferenceManager manager, ContextThemeWrapper ctw)
        {
            var prefScreenDecoders = manager.CreatePreferenceScreen(ctw);

            prefScreenDecoders.Key = DECODERS_ENABLE_SCREEN;
            prefScreenDecoders.Persistent = false;
            prefScreenDecoders.Title = LR.Get("Barcodes to read ");

            return prefScreenDecoders;

        }

        /// <summary>
        /// Adds one nested screen per decoder that has editable properties; decoders with none are
        /// left out.
        /// </summary>
        private PreferenceScreen CreateCustomDecodersScreen(PreferenceManager manager, ContextThemeWrapper ctw, ScannerConfig cfg)
        {
            var prefScreenDecoders = manager.CreatePreferenceScreen(ctw);

            prefScreenDecoders.Key = DECODERS_CUSTOM_SCREEN;
            prefScreenDecoders.Title = LR.Get("Barcode type settings ");
            prefScreenDecoders.Persistent = false;

            AddCustomDecoderScreens(ctw, prefScreenDecoders, cfg);
            return prefScreenDecoders;
        }

        /// <summary>
        /// Acts only on the root scan settings screen. It adds the internal scanner screen unless
        /// one with that key already exists, then swaps the built-in connection selector for one
        /// made by CreateScannerConnectionMethodProperty.
        /// </summary>
        private void UpdateScanPreferenceScreen(PreferenceFragmentCompat prefFragment, ScannerConfig cfg)
        {
            if (prefFragment.PreferenceScreen == null)
                return;

            if (prefFragment.PreferenceScreen.Key != SCAN_PREFS_SCREEN)
                return;

            // FindPreference also searches nested groups, so an internal scanner screen placed
            // anywhere under the root counts as present.
            var screenInternalScanner = prefFragment.PreferenceScreen.FindPreference(INTERNAL_SCANNER_SCREEN) as PreferenceScreen;

            if (screenInternalScanner == null)
            {
                var ctw = CreateContextWrapper(prefFragment);
                screenInternalScanner = CreateInternalScannerScreen(prefFragment.PreferenceScreen.PreferenceManager, ctw, cfg);
                prefFragment.PreferenceScreen.AddPreference(screenInternalScanner);

            }

            //скрываем дефолтный сисcтемный выбор сканера
            var scannerSelectorDefaultPref = prefFragment.PreferenceScreen.FindPreference("scanner_connection_method");
            if (scannerSelectorDefaultPref != null)
                scannerSelectorDefaultPref.Visible = false;



            //Добавляем свой
            var scannerSelectorPref = CreateScannerConnectionMethodProperty(prefFragment);
            prefFragment.PreferenceScreen.AddPreference(scannerSelectorPref);
        }

        /// <summary>
        /// Static so it can be called without the singleton. It repeats the CreateContextWrapper
        /// steps so the preference is styled with the app's preferenceTheme.
        /// </summary>
        internal static EnumPreference CreateScannerConnectionMethodProperty(PreferenceFragmentCompat prefFragment)
        {
            TypedValue typedValue = new TypedValue();
            prefFragment.Context.Theme.ResolveAttribute(Alnotor.Warehouse.Compact.Resource.Attribute.preferenceTheme, typedValue, true);
            var ctw = new ContextThemeWrapper(prefFragment.Context, typedValue.ResourceId);

            var scannerSelectorPref = new EnumPreference(ctw);
            scannerSelectorPref.Title = LR.Get("Scanner connection");

            string key = "scanner_connection_method";
            scannerSelectorPref.Key = key;
            var entries = new[] { "EMDK", "Data Wedge" };
            scannerSelectorPref.SetEntries(entries);
            scannerSelectorPref.SetEntryValues(entries);
            // With no stored value, "Data Wedge" is selected.
            scannerSelectorPref.SetDefaultValue("Data Wedge");
            // Each change asks for a restart through a modal OK/Cancel box shown via
            // FormStack.InvokeIfNeeded. Only OK calls FinishApplication(0) on the Android forms'
            // owner form; Cancel keeps the app running.
            scannerSelectorPref.PreferenceChange += (sender, e) =>
            {
                FormStack.InvokeIfNeeded(() => MessageBox.Show(prefFragment.Context, LR.Get("To apply the changes, you must restart the app. Close the application now?"), LR.Get("Apply settings"), MessageBoxButtons.OkCancel, result =>
                {
                    if (result)
                        FormStack.OwnerForm.FinishApplication(0);
                }
                ), false);
            };
            return scannerSelectorPref;
        }

        /// <summary>
        /// One checkbox per decoder property. A failure on one property, including the scanner cast
        /// in AddDecoderEnablePreferenceInt, is logged and the loop goes on with the next.
        /// </summary>
        private void AddDecoderEnablePreferenceToScreen(ContextThemeWrapper ctw, PreferenceScreen screen, ScannerConfig cfg)
        {
            foreach (var prop in cfg.DecoderParams.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public |
                                                                      BindingFlags.DeclaredOnly))
            {
                try
                {
                    var decoder = prop.GetValue(cfg.DecoderParams) as ScannerConfig.DecoderParameters.BaseDecoder;
                    if (decoder == null)
                        continue;

                    AddDecoderEnablePreferenceInt(ctw, screen, decoder, cfg);
                }
                catch
                {
                    Log.Write(string.Format("AddDecoderEnablePreferenceToScreen prop.Name = {0}", prop.Name), Log.LogType.Error);
                }
            }
        }

        /// <summary>
        /// A null result from CreateCustomDecoderPreferenceScreen means the decoder has nothing to
        /// edit, and no sub-screen is added for it.
        /// </summary>
        private void AddCustomDecoderScreens(ContextThemeWrapper ctw, PreferenceScreen screen, ScannerConfig cfg)
        {
            foreach (var prop in cfg.DecoderParams.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public |
                                                                      BindingFlags.DeclaredOnly))
            {
                try
                {
                    var decoder = prop.GetValue(cfg.DecoderParams) as ScannerConfig.DecoderParameters.BaseDecoder;
                    if (decoder == null)
                        continue;
                    var customScreen = CreateCustomDecoderPreferenceScreen(decoder, ctw, screen.PreferenceManager);
                    if (customScreen != null) screen.AddPreference(customScreen);
                }
                catch
                {
                    Log.Write(string.Format("AddDecoderEnablePreferenceToScreen prop.Name = {0}", prop.Name), Log.LogType.Error);
                }
            }
        }

        /// <summary>
        /// A property qualifies when its type is in _allowedSettingsTypes, or its base type is
        /// (which covers Java enum subclasses), when its name is not in excludes, and when its name
        /// does not start with "Jni".
        /// </summary>
        private bool IsAlowedProperty(PropertyInfo pi, string[] excludes)
        {
            return (_allowedSettingsTypes.Contains(pi.PropertyType) ||
                    _allowedSettingsTypes.Contains(pi.PropertyType.BaseType)) &&
                   !excludes.Contains(pi.Name) && !pi.Name.StartsWith("Jni");
        }


        /// <summary>
        /// Counts the qualifying properties first, excluding Enabled because the enable screen
        /// handles it, and returns null when there are none, so no empty screens are shown.
        /// </summary>
        private PreferenceScreen CreateCustomDecoderPreferenceScreen(ScannerConfig.DecoderParameters.BaseDecoder decoder, ContextThemeWrapper ctw, PreferenceManager manager)
        {
            {


                var decoderProps = decoder.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public |
                                                         BindingFlags.DeclaredOnly);
                int proppsCntr = 0;
                foreach (var prop in decoderProps)
                {
                    if (IsAlowedProperty(prop, new[] { "Enabled" }))
                        proppsCntr++;
                }

                if (proppsCntr == 0)
                    return null;

                var prefScreenDecoder = manager.CreatePreferenceScreen(ctw);
                prefScreenDecoder.Key = GetDecoderCustomScreenKey(decoder);
                prefScreenDecoder.Persistent = false;
                // The title is the decoder type name without its "Decoder" suffix, the same text
                // used in the decoder's keys.
                prefScreenDecoder.Title = GetDecoderPrintableName(decoder);

                AddObjectPreferencesByProperties(prefScreenDecoder, decoder, new[] { "Enabled" }, ctw,
                                                 GetDecoderCustomPropertyKey);

                return prefScreenDecoder;
            }
        }


        /// <summary>
        /// Builds a preference for each qualifying property of obj, keys it with propertyKeyGetter,
        /// and sets its default from the object's current value. If setting the key or default
        /// throws, the error is logged and that preference is not added.
        /// </summary>
        private void AddObjectPreferencesByProperties(PreferenceScreen screen, object obj, string[] excludeArr, ContextThemeWrapper ctw, Func<object, string, string> propertyKeyGetter)
        {
            var propCollection = obj.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public |
                                                             BindingFlags.DeclaredOnly);
            foreach (var prop in propCollection)
            {
                if (IsAlowedProperty(prop, excludeArr))
                {
                    var newPref = CreateSimplePreference(prop, obj, ctw);

                    // CreateSimplePreference returns null for qualifying types it has no builder
                    // for, such as an enum with no public static properties.
                    if (newPref == null)
                        continue;
                    try
                    {
                        newPref.Key = propertyKeyGetter(obj, prop.Name);
                        // Reads the value through reflection; a throwing getter surfaces as
                        // TargetInvocationException, caught below.
                        SetDefaultValueOfObject(newPref, obj, prop.Name);
                        screen.AddPreference(newPref);

                    }
                    catch (TargetInvocationException)
                    {
                        Log.Write("Ошибка установки настройки " + newPref.Key);
                    }
                    catch (System.Exception exc)
                    {
                        Log.Write("Ошибка установки настройки " + newPref.Key);
                        Log.Write(exc);
                    }
                }
            }
        }

        /// <summary>
        /// Picks the default's form from the runtime type of the current value; a null value leaves
        /// no default set.
        /// </summary>
        private void SetDefaultValueOfObject(Preference pref, object obj, string propertyName)
        {
            var val = GetObjectPropertyValue(obj, propertyName);
            if (val == null)
                return;;

            if (val is bool)
            {
                pref.SetDefaultValue((bool)val);
                return;
            }
            if (val is int)
            {
                pref.SetDefaultValue((int)val);
                return;
            }
            if (val is string)
            {
                pref.SetDefaultValue((string)val);
                return;
            }
            // Enums are stored by their ToString text. The entries are static property names, so
            // this default selects an entry only when the two match.
            if (val is Java.Lang.Enum)
            {
                pref.SetDefaultValue(val.ToString());
                return;
            }
            if (val is Java.Lang.Object)
            {
                pref.SetDefaultValue((Java.Lang.Object)val);
                return;
            }
        }

        /// <summary>
        /// Tries a public instance property first, then a public field, including inherited members
        /// since DeclaredOnly is not used. Returns null when neither exists.
        /// </summary>
        private object GetObjectPropertyValue(object obj, string propertyName)
        {
            var pi = obj.GetType().GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Public);
            if (pi != null)
                return pi.GetValue(obj);
                
            var fi = obj.GetType().GetField(propertyName, BindingFlags.Instance | BindingFlags.Public);
            if (fi != null)
                return fi.GetValue(obj);

            return null;
        }
        /// <summary>
        /// Applies one stored shared-preferences value to a property.
        /// </summary>
        private void SetObjectPropertyValue(PropertyInfo pi, object obj, object value)
        {
            // For a Java enum property, value is cast to string and compared with the enum type's
            // public static property names. On a match that static value is assigned; with no
            // match the property is left unchanged.
            if (pi.PropertyType.BaseType == typeof(Java.Lang.Enum))
            {
                var enumNames = pi.PropertyType.GetProperties(BindingFlags.Public | BindingFlags.Static);
                if (enumNames.Length == 0)
                    return;

                foreach (var enumStaticValue in enumNames)
                {
                    if (enumStaticValue.Name == (string)value)
                    {
                        var elRaw = enumStaticValue.GetValue(null);
                        pi.SetValue(obj, elRaw);
                        break;
                    }
                }
                return;
            }
            {
                // A Java.Lang.Boolean is unwrapped to a .NET bool before assignment; any other
                // value is passed to SetValue unchanged.
                if (value is Boolean)
                {
                    pi.SetValue(obj, (value as Boolean).BooleanValue());
                    return;
                }
                else
                {
                    pi.SetValue(obj, value);
                    return;
                }
            }
        }

        /// <summary>
        /// Tries the enum, int and bool builders in turn; each returns null when the property type
        /// is not its own.
        /// </summary>
        private Preference CreateSimplePreference(PropertyInfo pi, object obj, ContextThemeWrapper ctw)
        {
            var result = CreateSimpleEnumPreference(pi, obj, ctw);
            if (result != null)
                return result;

            result = CreateSimpleIntPreference(pi, obj, ctw);
            if (result != null)
                return result;

            result = CreateSimpleBooleanPreference(pi, obj, ctw);
            return result;
        }

        /// <summary>
        /// The title is the raw property name; the key and default are set later by
        /// AddObjectPreferencesByProperties.
        /// </summary>
        private Preference CreateSimpleBooleanPreference(PropertyInfo pi, object obj, ContextThemeWrapper ctw)
        {
            if (pi.PropertyType != typeof(bool))
                return null;

            var newPref = new CheckBoxPreference(ctw);

            newPref.Title = pi.Name;


            return newPref;

        }
        /// <summary>
        /// Matches only properties of exactly type int, shown as an EditIntPreference titled with
        /// the property name.
        /// </summary>
        private Preference CreateSimpleIntPreference(PropertyInfo pi, object obj, ContextThemeWrapper ctw)
        {
            if (pi.PropertyType != typeof(int))
                return null;

            var result = new EditIntPreference(ctw);

            result.Title = pi.Name;

            return result;

        }

        /// <summary>
        /// A Java enum is treated as its set of public static properties. Their names become both
        /// the entries and the values, and an enum with none yields no preference.
        /// </summary>
        private Preference CreateSimpleEnumPreference(PropertyInfo pi, object obj, ContextThemeWrapper ctw)
        {
            if (pi.PropertyType.BaseType != typeof(Java.Lang.Enum))
                return null;

            var enumNames = pi.PropertyType.GetProperties(BindingFlags.Public | BindingFlags.Static);
            if (enumNames.Length == 0)
                return null;

            var pref = new EnumPreference(ctw);
            pref.Title = pi.Name;
            List<string> entries = new List<string>();
            foreach (var enumStaticValue in enumNames)
            {
                entries.Add(enumStaticValue.Name);
            }
            pref.SetEntries(entries.ToArray());
            pref.SetEntryValues(entries.ToArray());

            return pref;
        }

        /// <summary>
        /// Removes a trailing "Decoder" from the runtime type name, so "Pdf417Decoder" becomes
        /// "Pdf417". Names without the suffix are returned unchanged.
        /// </summary>
        private static string GetDecoderPrintableName(ScannerConfig.DecoderParameters.BaseDecoder decoder)
        {
            var decoderType = decoder.GetType();
            var name = decoderType.Name;

            if (name.EndsWith("Decoder"))
                name = name.Substring(0, name.Length - "Decoder".Length);

            return name;
        }

        /// <summary>
        /// Resolves the theme's preferenceTheme attribute and wraps the fragment context with it,
        /// so preferences created in code are styled like those inflated from XML.
        /// </summary>
        private ContextThemeWrapper CreateContextWrapper(PreferenceFragmentCompat prefFragment)
        {
            TypedValue typedValue = new TypedValue();
            prefFragment.Context.Theme.ResolveAttribute(Alnotor.Warehouse.Compact.Resource.Attribute.preferenceTheme, typedValue, true);
            var ctw = new ContextThemeWrapper(prefFragment.Context, typedValue.ResourceId);
            return ctw;
        }

        /// <summary>
        /// Adds the decoder's enable checkbox only if it passes three checks: it is not a 2D
        /// symbology on a non-imager scanner, no preference with its key exists yet, and
        /// DecoderParams has a property named after its printable name.
        /// </summary>
        private void AddDecoderEnablePreferenceInt(ContextThemeWrapper ctw, PreferenceScreen prefScreen, ScannerConfig.DecoderParameters.BaseDecoder decoder, ScannerConfig cfg)
        {
            if (decoder == null)
                return;

            string printableName = GetDecoderPrintableName(decoder);
            string key = GetDecoderEnableKey(decoder);

            // Decides from the key; keys in _all2DCodes are hidden unless the current device
            // scanner is an EmdkXScannerBase of type Imager. If the scanner is not an
            // EmdkXScannerBase, the cast throws and the caller logs it.
            if (is2DCode(key) && ((EmdkXScannerBase)Alnotor.Warehouse.Compact.CommonDevice.Current.Scanner).scannerType != EmdkXScannerType.Imager)
                return;


            //предотвращаем дубликаты
            if (prefScreen.FindPreference(key) == null)
            {

                var decoderCheckbox = new CheckBoxPreference(ctw);

                decoderCheckbox.Key = key;
                decoderCheckbox.Title = printableName;
                decoderCheckbox.Visible = true;
                decoderCheckbox.Enabled = true;
                // This default is replaced below when the decoder is found, and a decoder that is
                // not found is never added, so the true default is never the one that takes
                // effect.
                decoderCheckbox.SetDefaultValue(true);

                // Finds a DecoderParams property named after the printable name. A decoder whose
                // type name, minus "Decoder", differs from its property name gets no checkbox.
                var emdkDecoder = GetDecoderByReflection(cfg, printableName);
                if (emdkDecoder != null)
                {
                    decoderCheckbox.SetDefaultValue(emdkDecoder.Enabled);
                    prefScreen.AddPreference(decoderCheckbox);
                }
            }
        }

        /// <summary>
        /// Only the values are used, through ContainsValue; each value is the enable key built for
        /// the symbology named by its dictionary key.
        /// </summary>
        private Dictionary<string, string> _all2DCodes = new Dictionary<string, string>()
                                                             {
                                                                 {"AustralianPostal", "ms_emdk_decoders_AustralianPostal_enabled"},
                                                                 {"Aztec", "ms_emdk_decoders_Aztec_enabled"},
                                                                 {"CanadianPostal", "ms_emdk_decoders_CanadianPostal_enabled"},
                                                                 {"CompositeAB", "ms_emdk_decoders_CompositeAB_enabled"},
                                                                 {"CompositeC", "ms_emdk_decoders_CompositeC_enabled"},
                                                                 {"DataMatrix", "ms_emdk_decoders_DataMatrix_enabled"},
                                                                 {"DutchPostal", "ms_emdk_decoders_DutchPostal_enabled"},
                                                                 {"HanXin", "ms_emdk_decoders_HanXin_enabled"},
                                                                 {"JapanesePostal", "ms_emdk_decoders_JapanesePostal_enabled"},
                                                                 {"MaxiCode", "ms_emdk_decoders_MaxiCode_enabled"},
                                                                 {"MicroPdf", "ms_emdk_decoders_MicroPdf_enabled"},
                                                                 {"MicroQr", "ms_emdk_decoders_MicroQr_enabled"},
                                                                 {"Pdf417", "ms_emdk_decoders_Pdf417_enabled"},
                                                                 {"QrCode", "ms_emdk_decoders_QrCode_enabled"},
                                                                 {"UkPostal", "ms_emdk_decoders_UkPostal_enabled"}
                                                             };
        private bool is2DCode(string key)
        {
            return _all2DCodes.ContainsValue(key);
        }

        /// <summary>
        /// Sets Enabled only for decoders whose enable key is stored; the fallback of true is used
        /// only if the key vanishes between Contains and GetBoolean.
        /// </summary>
        private void SetDecodersEnable(ScannerConfig cfg, Context context)
        {
                
            var settings = PreferenceManager.GetDefaultSharedPreferences(context);
           
            foreach (var decoderProp in cfg.DecoderParams.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public |
                                                                      BindingFlags.DeclaredOnly))
            {
                try
                {
                    var decoder = decoderProp.GetValue(cfg.DecoderParams) as ScannerConfig.DecoderParameters.BaseDecoder;
                    if (decoder == null)
                        continue;

                    var key = GetDecoderEnableKey(decoder);

                    if (settings.Contains(key))
                    {
                        decoder.Enabled = settings.GetBoolean(key, true);

                    }
                } catch
                {
                    Log.Write(string.Format("SetDecodersEnable prop.Name = {0}", decoderProp.Name), Log.LogType.Error);
                }
            }
        }

        /// <summary>
        /// Applies each decoder's stored custom properties. A decoder whose lookup throws is logged
        /// and skipped without stopping the rest.
        /// </summary>
        private void SetDecodersCustomSettings(ScannerConfig cfg, Context context)
        {
            
            var settings = PreferenceManager.GetDefaultSharedPreferences(context);
            foreach (var decoderProp in cfg.DecoderParams.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public |
                                                                                  BindingFlags.DeclaredOnly))
            {
                try
                {
                    var decoder = decoderProp.GetValue(cfg.DecoderParams) as ScannerConfig.DecoderParameters.BaseDecoder;
                    if (decoder == null)
                        continue;

                    SetDecoderCustomSettings(decoder, settings);
                }
                catch
                {
                    Log.Write(string.Format("SetDecodersCustomSettings prop.Name = {0}", decoderProp.Name), Log.LogType.Error);
                }
            }
        }

        /// <summary>
        /// Excludes Enabled and uses GetDecoderCustomPropertyKey, the same exclusion and key
        /// builder as CreateCustomDecoderPreferenceScreen, so the loaded keys match the ones the
        /// screens write.
        /// </summary>
        private void SetDecoderCustomSettings(ScannerConfig.DecoderParameters.BaseDecoder decoder, ISharedPreferences settings)
        {
            SetObjectSettings(decoder, settings, new[] { "Enabled" }, GetDecoderCustomPropertyKey);
        }

        /// <summary>
        /// Walks the same qualifying properties as the screen builders and applies only values
        /// whose key is present. A failure on one property is logged and does not stop the others.
        /// </summary>
        private void SetObjectSettings(object obj, ISharedPreferences settings, string[] excludeProps, Func<object, string, string> getkey)
        {
            var decoderProps = obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where(prop => IsAlowedProperty(prop, excludeProps));

            foreach (var p in decoderProps)
            {
                try
                {
                    var key = getkey(obj, p.Name);
                    if (settings.Contains(key))
                    {
                        // settings.All returns the raw stored object, so the value reaching
                        // SetObjectPropertyValue carries whatever type the preference saved.
                        SetObjectPropertyValue(p, obj, settings.All[key]);
                    }
                } 
                catch (System.Exception exc)
                {
                    Log.Write("SetObjectSettings prop.Name = " + p.Name, exc, Log.LogType.Error);
                }
            }
        }

        private void SetDecoderUPCEANSettings(ScannerConfig cfg, Context context)
        {
            var settings = PreferenceManager.GetDefaultSharedPreferences(context);

            // No exclusions, matching CreateDecoderUPCEANScreen, so every qualifying UPC/EAN
            // property can be loaded.
            SetObjectSettings(cfg.DecoderParams.UpcEanParams, settings, new string[] {}, GetUPCEANPropertyKeyName);
        }


        private void SetReaderSpecificSettings(ScannerConfig cfg, Context context)
        {
            var imagerSetting = cfg.ReaderParams.ReaderSpecific.ImagerSpecific;
            var settings = PreferenceManager.GetDefaultSharedPreferences(context);

            // Walks every qualifying ImagerSpecific property; the reader-specific screen writes
            // only PicklistEx, so in practice that is the only key found.
            SetObjectSettings(imagerSetting, settings, new string[] {}, GetReaderSpecificPropertyKeyName);
        }

        /// <summary>
        /// Called once the fragment's view exists, when the root screen is in place and
        /// UpdateScanPreferenceScreen can extend it.
        /// </summary>
        public void SettingsOnViewCreated(PreferenceFragmentCompat prefFragment, ScannerConfig cfg)
        {
            UpdateScanPreferenceScreen(prefFragment, cfg);
        }
    }
}
