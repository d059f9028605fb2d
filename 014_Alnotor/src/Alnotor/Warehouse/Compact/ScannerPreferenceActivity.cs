/*
 * Lets the user view and edit a scanner's decoding parameters as an Android preference tree and
 * keeps them in a per-scanner text file. The scanner index and the file directory come from intent
 * extras. LoadParameters reads the scanner's current parameters, overlays the saved file and
 * builds the tree, and every edit is written straight into the in-memory Parameters object. The
 * file is rewritten when another scanner is chosen and when the activity finishes, and the result
 * carries the chosen scanner index.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Preferences;

using Java.Lang;
using Alnotor;


namespace Alnotor.Warehouse.Compact {
    [Activity(Name = "alnotor.warehouse.compact.ScannerPreferenceActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ScannerPreferenceActivity : PreferenceActivity, Preference.IOnPreferenceChangeListener {
        const string ParamTagSymbologies = "symbologies";
        const string ParamTagUpceanParam = "upc_ean_param";
        const string ParamTagReaderParam = "reader_param";
        const string ParamTagScanParam = "scan_param";
        const string ParamTagDecoderParam = "decoder_param";

        const string _strScannerIndexKey = "scannerIndex";
        const string _strConfigPathKey = "configPath";

        const string strConfigFileName = "MotorolaScanner";
        const string strConfigFileExt = ".cfg";

        /// <summary>
        /// Working copy of the selected scanner's settings. Preferences are not persisted, so this
        /// object and the file are the only store of edits.
        /// </summary>
        Parameters _parameters;
        int _nScannerIndex;
        string _strConfigPath;

        protected override void OnCreate(Bundle savedInstanceState) {
            base.OnCreate(savedInstanceState);

            // A missing config path turns off reading and writing the file, but the tree is still
            // shown.
            _nScannerIndex = Intent.Extras.GetInt(_strScannerIndexKey);

            _strConfigPath = Intent.Extras.GetString(_strConfigPathKey);
            LoadParameters();
        }

        void LoadParameters()
        {
            // The scanner is opened only long enough to copy its current parameters and is
            // released at once.
            Scanner scanner = Scanner.Open(this, _nScannerIndex, false, null);
            _parameters = scanner.GetCurrentParameters();
            scanner.Release();

            if (!string.IsNullOrEmpty(_strConfigPath))
            {
                // The file name joins the base name, an underscore, the scanner index and the
                // extension, so index 1 and index 2 use separate files.
                string strFile = System.IO.Path.Combine(_strConfigPath, strConfigFileName + "_" + _nScannerIndex.ToString() + strConfigFileExt);
                if (!string.IsNullOrEmpty(strFile) && System.IO.File.Exists(strFile))
                {
                    using (StreamReader streamReader = new StreamReader(strFile))
                    {
                        string strLine = null;
                        while ((strLine = streamReader.ReadLine()) != null)
                        {
                            // Each line holds a tag, a colon and a value. Tags the current scanner
                            // does not support are skipped, so a file from another scanner only
                            // applies what overlaps.
                            string[] arrItems = strLine.Split(':'); // тэг : значение

                            if (_parameters.IsParameterSupported(arrItems[0]))
                            {
                                _parameters.SetValueAsString(arrItems[0], arrItems[1]);
                            }
                        }
                    }
                }
            }

            // Rebuilding the tree here is what refreshes the screen after a scanner switch.
            PreferenceScreen = CreatePreferenceHierarchy();
        }

        /// <summary>
        /// Copies the new value into the parameters first, then refreshes the summary. For a list,
        /// a numeric value is used as an index into the display entries, so "2" shows the third
        /// entry; anything else is shown as it is. Returning true lets the preference take the
        /// value.
        /// </summary>
        public bool OnPreferenceChange(Preference preference, Java.Lang.Object newValue) {
            if (_parameters.IsParameterSupported(preference.Key)) {
                _parameters.SetValueAsString(preference.Key, newValue.ToString());
            }

            if (preference is SeekBarPreference) {
                preference.Summary = newValue.ToString();
            }
            else if (preference is ListPreference) {
                ListPreference lpref = (ListPreference)preference;
                string value =  newValue.ToString();

                int nIndexValue;
                if (int.TryParse(value, out nIndexValue)) {
                    string[] entries =  lpref.GetEntries();
                    lpref.Summary =  entries[nIndexValue];
                }
                else {
                    lpref.Summary =  value;
                }
            }

            return (true);
        }

        void SetupPreference(Preference preference, string strKey, string strTitle, string strSummary) {
            preference.Key = strKey;
            preference.Title = strTitle;
            preference.Summary = strSummary;
            preference.OnPreferenceChangeListener = this;
            // Not persistent, so nothing is stored in shared preferences. The value lives only in
            // _parameters until it is written to the file.
            preference.Persistent = false;
        }

        PreferenceScreen CreatePreferenceHierarchy() {
            // Root
            PreferenceScreen prefScreen = PreferenceManager.CreatePreferenceScreen(this);

            PreferenceCategory category = new PreferenceCategory(this);
            category.Title = "Настройки сканера " + Android.OS.Build.Model;
            prefScreen.AddPreference(category);

            // scanners
            AddScanners(category);

            // screens
            AddScreenParameters(category, ParamTagSymbologies, "Symbologies", "Enable/disable symbologies");
            // Symbologies appear twice: once as a flat list of their own parameters, and once as a
            // screen with one sub-screen per symbology, built from the parameters listed under
            // each symbology's key.
            AddScreenScreens(category, ParamTagSymbologies, "Parameters", "Setup symbologies");

            AddScreenParameters(category, ParamTagUpceanParam, "UPC/EAN", "Setup UPC/EAN");
            
            // Decoder parameters get no screen here but are still written to the file by
            // WriteParameters.
            AddScreenParameters(category, ParamTagReaderParam, "Reader", "Setup reader");
            AddScreenParameters(category, ParamTagScanParam, "Scan", "Setup scan");
            return (prefScreen);
        }

        /// <summary>
        /// Returns null and adds nothing when the group has no supported parameters, so empty
        /// groups never show as blank screens.
        /// </summary>
        PreferenceScreen AddScreenParameters(PreferenceGroup group, string strKey, string strTitle, string strSummary) {
            IList<string>  listParameters = _parameters.GetSupportedParameters(strKey);
            if (listParameters.Count == 0) {
                return (null);
            }

            PreferenceScreen screen = AddScreen(group, strKey, strTitle, strSummary);
            foreach (string strParameter in listParameters) {
                AddParameter(screen, strParameter);
            }

            return (screen);
        }

        /// <summary>
        /// A symbology without parameters of its own gets no sub-screen, because
        /// AddScreenParameters returns null for it.
        /// </summary>
        PreferenceScreen AddScreenScreens(PreferenceGroup group, string strKey, string strTitle, string strSummary) {
            IList<string> listParameters = _parameters.GetSupportedParameters(strKey);
            if (listParameters.Count == 0) {
                return (null);
            }

            PreferenceScreen screen = AddScreen(group, strKey, strTitle, strSummary);
            foreach (string strParameter in listParameters) {
                if (_parameters.IsParameterSupported(strParameter)) {
                    string strName = _parameters.GetParameterName(strParameter);
                    AddScreenParameters(screen, strParameter, strName, "");
                }
            }

            return (screen);
        }

        PreferenceScreen AddScreen(PreferenceGroup group, string strKey, string strTitle, string strSummary) {
            PreferenceScreen screen = PreferenceManager.CreatePreferenceScreen(this);
            screen.Key = strKey;
            screen.Title = strTitle;
            screen.Summary = strSummary;
            screen.Persistent = false;
            // Keeps children in insertion order, which follows the order the parameters are listed
            // in.
            screen.OrderingAsAdded = true;
            group.AddPreference(screen);

            return (screen);
        }

        /// <summary>
        /// Picks the widget from the kind of supported values. No supported values gives a check
        /// box when the value parses as a boolean and a text field otherwise; a discrete set gives
        /// a list; a range gives a seek bar. Any exception is logged and the parameter is left out
        /// of the screen.
        /// </summary>
        void AddParameter(PreferenceScreen screen, string strParameter) {
            try {
                string strName = _parameters.GetParameterName(strParameter);
                string strValue = _parameters.GetValueAsString(strParameter);
                SupportedValue values = _parameters.GetSupportedValues(strParameter);

                if (values == null) {
                    bool bValue;
                    if (bool.TryParse(strValue, out bValue)) {
                        CheckBoxPreference pref = new CheckBoxPreference(this);
                        SetupPreference(pref, strParameter, strName, "");
                        pref.Checked = bValue;
                        screen.AddPreference(pref);
                    } else {
                        EditTextPreference pref = new EditTextPreference(this);
                          SetupPreference(pref, strParameter, strName, "");
                        pref.Text = strValue;
                        screen.AddPreference(pref);
                    }
                }
                else if (values is SupportedValueDiscrete){
                    SupportedValueDiscrete discrete = (SupportedValueDiscrete)values;
                    List<string> listEntries = new List<string>(discrete.GetFriendlyNames());
                    List<string> listEntryValues = new List<string>(discrete.GetStringizedList());
                    
                    ListPreference pref = new ListPreference(this);
                    pref.SetEntries(listEntries.ToArray());
                    pref.SetEntryValues(listEntryValues.ToArray());

                    pref.SetDefaultValue(strValue);
                    int nIndexValue;
                    // A numeric current value is treated as an index into the friendly names for
                    // the summary. An index past the end falls back to the first entry, so "5"
                    // with three entries shows entry 0.
                    if (int.TryParse(strValue, out nIndexValue)) {
                        if (nIndexValue >= listEntries.Count) {
                            nIndexValue = 0;
                        }
                        SetupPreference(pref, strParameter, strName,  listEntries[nIndexValue]);
                    }
                    else {
                        SetupPreference(pref, strParameter, strName, strValue);
                    }

                    screen.AddPreference(pref);
                }
                else if (values is SupportedValueRange) {
                    SupportedValueRange range = (SupportedValueRange)values;

                    SeekBarPreference pref = new SeekBarPreference(this);
                    pref.SetMin(range.GetLo());
                    pref.SetMax(range.GetHi());
                    pref.SetStep(range.GetStep());
                    pref.DialogTitle = "Set " + strName;

                    // A range value that is not an integer throws here and lands in the catch
                    // below, so the seek bar is not added.
                    int nValue = int.Parse(strValue);

                    pref.SetDefault(nValue);
                    pref.SetDefaultValue(nValue);
                    SetupPreference(pref, strParameter, strName, strValue);
                    screen.AddPreference(pref);
                }
            }
            catch (System.Exception e) {
                Log.Write("AddParameter", e);
            }
        }

        /// <summary>
        /// Builds the scanner chooser from the device's scanner count, using each index as its
        /// string value. It preselects the index the activity started with.
        /// </summary>
        void AddScanners(PreferenceCategory category) {
            int nNumber = Scanner.GetNumberOfScanners();

            string[] arrFriendlyNames = new string[nNumber];
            string[] arrFriendlyIndexes = new string[nNumber];

            for (int i = 0; i < nNumber; i++) {
                ScannerInfo scanInfo = Scanner.GetScannerInfo(i);
                arrFriendlyNames[i] = scanInfo.FriendlyName;
                arrFriendlyIndexes[i] = i.ToString();
            }

            ListPreference pref = new ListPreference(this);
            pref.SetEntries(arrFriendlyNames);
            pref.SetEntryValues(arrFriendlyIndexes);

            pref.Value = arrFriendlyIndexes[_nScannerIndex];
            pref.DialogTitle = "Available scanners:";
            pref.SetDefaultValue(_nScannerIndex.ToString());
            pref.Key = "scanner_id";
            pref.Title = "Select scanner";
            pref.Summary = arrFriendlyNames[_nScannerIndex];
            pref.Persistent = false;

            pref.PreferenceChange += listScanners_PreferenceChange;
            category.AddPreference(pref);
        }

        /// <summary>
        /// A different index first saves the current scanner's edits to its own file, then switches
        /// and reloads, which rebuilds the whole tree for the new scanner.
        /// </summary>
        void listScanners_PreferenceChange(object sender, Preference.PreferenceChangeEventArgs e) {
            int nScannerIndex;
            if (int.TryParse(e.NewValue.ToString(), out nScannerIndex)) {
                if (nScannerIndex != _nScannerIndex) { // save changes
                    WriteParameters();

                    _nScannerIndex = nScannerIndex;
                    LoadParameters();
                }
            }
        }

        /// <summary>
        /// Without a config path nothing is written, and the result is Result.FirstUser with no
        /// data. Otherwise Result.Ok carries the selected scanner index under the same key used to
        /// start the activity.
        /// </summary>
        public override void Finish() {
            if (!WriteParameters()) {
                SetResult(Result.FirstUser);
                base.Finish();
                return;
            }

            Intent intent = new Intent();
            intent.PutExtra(_strScannerIndexKey, _nScannerIndex);
            SetResult(Result.Ok, intent);
            base.Finish();
        }

        bool WriteParameters() 
        {
            if (string.IsNullOrEmpty(_strConfigPath))
            {
                return (false);
            }

            string strFile = System.IO.Path.Combine(_strConfigPath, strConfigFileName + "_" + _nScannerIndex.ToString() + strConfigFileExt);
		    if (string.IsNullOrEmpty(strFile)) 
            {
                return (false);
		    }

            // Overwrites the file each time. Groups are written in a fixed order, in the same
            // tag:value line format that LoadParameters reads.
            using (StreamWriter streamWriter = new StreamWriter(strFile, false))
            {
                IList<string> listParameters = _parameters.GetSupportedParameters(ParamTagReaderParam);
                WriteParametersList(streamWriter, listParameters);

                listParameters = _parameters.GetSupportedParameters(ParamTagScanParam);
                WriteParametersList(streamWriter, listParameters);
                
                listParameters = _parameters.GetSupportedParameters(ParamTagSymbologies);
                WriteParametersList(streamWriter, listParameters);

                listParameters = _parameters.GetSupportedParameters(ParamTagUpceanParam);
                WriteParametersList(streamWriter, listParameters);

                listParameters = _parameters.GetSupportedParameters(ParamTagDecoderParam);
                WriteParametersList(streamWriter, listParameters);
            }

            return (true);
	    }

        void WriteParametersList(StreamWriter streamWriter, IList<string> listParameters)
        {
            foreach (string strParameter in listParameters)
            {
                string strValue = _parameters.GetValueAsString(strParameter);
                streamWriter.WriteLine(strParameter + ":" + strValue);
            }
        }
    }
}
