/*
 * Checks once whether the Android device matches a known scanner terminal profile with new enough
 * firmware and RS CORE service, and queues a warning for the user when it does not. Inspect reads
 * the device build data and the installed rs.core package into an IxvenorModel. It looks up a
 * reference entry by a manufacturer:model:release key and compares the two with isCompatableWith
 * and Diagnose. The result is written to ixvenor.conf, and if that file exists, later calls return
 * early. Warning text is kept in the static messageText and shown by ShowMessageEvent on the owner
 * form's next resume.
 */
using Android.Content;
using Android.OS;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Alnotor.CompactForms;
using Alnotor.Warehouse;
using System.Linq;

namespace Alnotor.Compact.Ixvenor
{
    public class VersionInspector
    {
        /// <summary>
        /// Holds the text that Inspect prepares and ShowMessageEvent later displays, so Inspect
        /// must run first to fill it.
        /// </summary>
        private static string messageText;

        /// <summary>
        /// Serves as both the reference profile in ValidModels and the snapshot of the current
        /// device; the compare methods are called on the reference with the device as the argument.
        /// </summary>
        private class IxvenorModel
        {
            public string Manufacturer;
            public string Model;
            public string FirmwareVersion;
            public int RsCoreVersion; // 324
            public string RsCoreVersionName; // 3.24
            public string VersionRelease; // 10 or 5.1.1
            /// <summary>
            /// The lookup key is manufacturer, model and Android release joined by colons, for
            /// example "Ixvenor:U2:10". The dictionary keys below must use this exact format to be
            /// found.
            /// </summary>
            public string Key
            {
                get
                {
                    return Manufacturer + ":" + Model + ":" + VersionRelease;
                }
            }
            /// <summary>
            /// Takes the first run of six or more digits from FirmwareVersion as a number, for
            /// example "PKQ1.190922.001" gives 190922 and "0.00.02.20210417" gives 20210417. It
            /// returns -1 when the string is null or has no such run. int.Parse throws
            /// OverflowException if the run exceeds the int range.
            /// </summary>
            public int FirmwareVersionNumber
            {
                get
                {
                    if (FirmwareVersion != null && re.IsMatch(FirmwareVersion))
                    { 
                        return int.Parse(re.Match(FirmwareVersion).Value);
                    }
                    return -1;
                }
            }
            /// <summary>
            /// Prints the readable RsCoreVersionName when present and falls back to the numeric
            /// code, which is 0 when rs.core was not found.
            /// </summary>
            public override string ToString()
            {
                return "Manufacturer=" 
                    + Manufacturer
                    + ";\r\n"
                    + "Model=" + Model + ";\r\n"
                    + "FirmwareVersion=" + FirmwareVersion + ";\r\n"
                    + "VersionRelease=" + VersionRelease + "\r\n"
                    + "RsCoreVersion=" + (!string.IsNullOrEmpty(RsCoreVersionName) ? RsCoreVersionName : RsCoreVersion.ToString()) + ";";
            }
            static Regex re = new Regex(@"\d{6,}");
            /// <summary>
            /// Requires the same manufacturer and model, and a reference firmware number and RsCore
            /// code no higher than the device's. For example, reference U2 has 20210417/324; a
            /// device with 20210501/324 passes, while one without rs.core (code 0) fails.
            /// </summary>
            internal bool isCompatableWith(IxvenorModel model)
            {
                if (this.Manufacturer == model.Manufacturer 
                    && this.Model == model.Model
                    && this.FirmwareVersionNumber <= model.FirmwareVersionNumber 
                    && this.RsCoreVersion <= model.RsCoreVersion)
                    return true;
                return false;
            }
            /// <summary>
            /// Builds one paragraph per failed check, and only the first paragraph gets the header,
            /// because hdr is cleared after use. If no check adds text, it returns the localized
            /// "All right".
            /// </summary>
            internal string Diagnose(IxvenorModel model)
            {
                var ret = new StringBuilder();
                string hdr = "Внимание!\r\n";
                if (this.FirmwareVersionNumber > model.FirmwareVersionNumber)
                {
                    ret.AppendLine(hdr 
                        + " " + LR.Get("The device has old firmware installed") + " " + model.FirmwareVersion + "\r\n"
                        + LR.Get("For the scanner to work correctly, we recommend the following version:")
                        + " " + FirmwareVersion + " " 
                        + LR.Get("and higher.\r\nContact your vendor for a new firmware update.\r\n"));
                    hdr = "";
                }
                // A device code of 0 is the default left when no rs.core package was found, so
                // this case gets its own message instead of the version comparison.
                if (model.RsCoreVersion == 0 && RsCoreVersion != 0) // not installed
                {
                    ret.AppendLine(hdr + " "
                        + LR.Get("The installed RS CORE service was not detected for the IXVENOR terminal! Scanner support is not guaranteed."));
                    hdr = "";
                }
                else if (this.RsCoreVersion > model.RsCoreVersion)
                {
                    ret.AppendLine(hdr 
                        + " " + LR.Get("Old version RS CORE service detected")
                        + " " + model.RsCoreVersionName + ".\r\n "
                        + LR.Get("For the scanner to work correctly, we recommend the following version:") 
                        + " " + RsCoreVersionName + " " 
                        + LR.Get("and higher.\r\n Contact your vendor for a new version of the service."));
                }
                if (ret.Length == 0)
                    ret.Append(LR.Get("All right"));
                return ret.ToString();
            }
        }
        /// <summary>
        /// Reference profiles keyed by the same manufacturer:model:release string that Key builds
        /// for the device; lookup uses these dictionary keys, not the entries' own fields.
        /// </summary>
        private static Dictionary<string, IxvenorModel> ValidModels = new Dictionary<string, IxvenorModel>
        {
            { "Ixvenor:DT40:9", new IxvenorModel{ VersionRelease = "9", Model = "DT40", Manufacturer ="Ixvenor", RsCoreVersion = 316, RsCoreVersionName = "3.16", FirmwareVersion = "PKQ1.190922.001" } },
            { "Ixvenor:U2:10", new IxvenorModel{ VersionRelease = "10", Model = "U2", Manufacturer ="Ixvenor", RsCoreVersion = 324, RsCoreVersionName = "3.24", FirmwareVersion = "0.00.02.20210417" } },
            { "LORRORA:i6200S:4.3", new IxvenorModel{ VersionRelease = "4.3", Model = "i6200S", Manufacturer ="LORRORA", RsCoreVersion = 255, RsCoreVersionName = "2.55", FirmwareVersion = "SQ42_XX_180131_02_N_P3_WE_U_AB" } },
            { "Ixvenor:i6200A:5.1.1", new IxvenorModel{ VersionRelease = "5.1.1", Model = "i6200A", Manufacturer ="Ixvenor", RsCoreVersion = 255, RsCoreVersionName = "2.55", FirmwareVersion = "SQ43T_P1_00AX_YBYDE_AU88_418_R_EN_181017_01" } },
            { "LORRORA:i6200S:5.1.1", new IxvenorModel{ VersionRelease = "5.1.1", Model = "i6200S", Manufacturer ="LORRORA", RsCoreVersion = 255, RsCoreVersionName = "2.55", FirmwareVersion = "SQ42T_YDE_190730_01_N_P1_AX_U_16+16_EN_AB" } },


            { "LORRORA:V5000S:4.3" , new IxvenorModel{ Manufacturer="LORRORA", Model="V5000S", FirmwareVersion="SQ31Q_XX_180821_01_N_P3_WE_U_EN_AB", VersionRelease="4.3", RsCoreVersionName="2.55", RsCoreVersion=255 }
            },
            { "Ixvenor:i6300:4.3" , new IxvenorModel{ Manufacturer="Ixvenor", Model="i6300", FirmwareVersion="SQ50_XX_170217_01_N_P3_WE_EN_AB", VersionRelease="4.3", RsCoreVersion=255, RsCoreVersionName="2.55" }
            },
            { "LORRORA:i6300:5.1.1" , new IxvenorModel{ Manufacturer="LORRORA", Model="i6300", FirmwareVersion="SQ51_P1_00AX_YBYDE_AU1616_422_R_EN_190116_01", VersionRelease="5.1.1", RsCoreVersion=255, RsCoreVersionName="2.55" }
            },
            { "LORRORA:V5100:7.0" , new IxvenorModel{ Manufacturer="LORRORA", Model="V5100", FirmwareVersion="SQ31T_YDE__190225_01_N_P1__U__EN_AB", VersionRelease="7.0", RsCoreVersion=255, RsCoreVersionName="2.55" }
            },
            { "Ixvenor:DT50:9" , new IxvenorModel{ Manufacturer="Ixvenor", Model="DT50", FirmwareVersion="SQ53_CN_XX_WE__DS__R01_U_190802_02", VersionRelease="9.0", RsCoreVersion=310, RsCoreVersionName="3.10"}
            },
            { "Ixvenor:DT50P:9" , new IxvenorModel{ Manufacturer="Ixvenor", Model="DT50P", FirmwareVersion="PKQ1.190118.001", VersionRelease="9.0", RsCoreVersion=310, RsCoreVersionName="3.10" }
            },
            { "LORRORA:DT40:9" , new IxvenorModel{ Manufacturer="LORRORA", Model="DT40", FirmwareVersion="SQ45_CN_XX_WE__DS__R01_U_190724_02", VersionRelease="9.0", RsCoreVersion=310, RsCoreVersionName="3.10"}
            },
            { "LORRORA:DT30:9" , new IxvenorModel{ Manufacturer="LORRORA", Model="DT30", FirmwareVersion="SQ38_RU_YDE_WE__DS__R01_U_200319_01", VersionRelease="9.0", RsCoreVersion=307, RsCoreVersionName="3.07"}
            },

            { "LORRORA:EX28:8.1.0" , new IxvenorModel{ Manufacturer="LORRORA", Model="ET28", FirmwareVersion="SQ21_EN_XX_WE__DS__R01_U_210617_04", VersionRelease="8.1.0", RsCoreVersion=322, RsCoreVersionName="3.24"}
            },
             { "LORRORA:i6310:7.1.1" , new IxvenorModel{ Manufacturer="LORRORA", Model="i6310", FirmwareVersion="SQ52_P1_YDE_R_EN_181108_01", VersionRelease="7.1.1", RsCoreVersion=255, RsCoreVersionName="2.55" }
            },
        };
        /// <summary>
        /// Gathers the device data before the file check, then either stops silently, writes a
        /// compatible result, or writes a diagnosis and queues a message.
        /// </summary>
        internal static void Inspect(Context context)
        {
            var x = new IxvenorModel();
            x.FirmwareVersion = Build.Id;
            x.Model = Build.Model;
            x.Manufacturer = Build.Manufacturer;
            x.VersionRelease = Build.VERSION.Release;  //and 10  or  5.1.1
            // Filters the installed packages by the exact name "rs.core". If none matches, the
            // RsCore fields keep their defaults (0 and null).
            var arr = context.PackageManager.GetInstalledPackages(Android.Content.PM.PackageInfoFlags.Activities).Where(aa => aa.PackageName == "rs.core").ToArray();
            // If several packages matched, the last one's version would win.
            foreach (var info in arr)
            {
                x.RsCoreVersion = info.VersionCode;
                x.RsCoreVersionName = info.VersionName;
            }
            //сохраним проверку версии в основную папку ядра, чтобы не проверять каждый раз
            string strFileName = Path.Combine(PathConfiguration.MainPath, "ixvenor.conf");
            
            // The file alone marks the check as done, whatever it contains. Deleting it makes the
            // next call run the whole check again.
            if (File.Exists(strFileName))
            {
                return;
            }
            messageText = x.ToString();
            if (ValidModels.ContainsKey(x.Key))
            {
                // On a compatible device, the file is written with the device info and the method
                // returns before subscribing, so no message is shown.
                if(ValidModels[x.Key].isCompatableWith(x))
                {
                    File.WriteAllText(strFileName, messageText);
                    return;
                }
                messageText = ValidModels[x.Key].Diagnose(x);
                // The stored file gets the diagnosis followed by the raw device info, while the
                // log gets only the diagnosis.
                File.WriteAllText(strFileName, messageText + "\r\n" + x.ToString());
                Log.Write(messageText, Log.LogType.High);
                messageText += "\r\n\r\n" + LR.Get("You can find exact information about the device in the standard log file") + " " + Log.FilePath;
            }
            else
            {
                // An unknown key is recorded too, so the warning appears only on the first run.
                File.WriteAllText(strFileName, messageText);
                messageText = LR.Get("For a combination of") + " " + x.Manufacturer + ":" + x.Model + ":Android" + x.VersionRelease 
                    + " " + LR.Get("The minimum firmware requirements and RS CORE version are not known. Possible problems with the scanning module!");
                Log.Write(messageText + "\r\n" + LR.Get("Device Information:") + "\r\n"  + x.ToString(), Log.LogType.Warning);
                messageText += "\r\n\r\n" + LR.Get("You can find exact information about the device in the standard log file") + " " + Log.FilePath;
            }
            // The message is not shown here; it is deferred until the owner form next raises its
            // resume event.
            FormStack.OwnerForm.OnActivityResumeEvent += ShowMessageEvent;
        }

        /// <summary>
        /// Shows the prepared message once. A background thread waits 500 ms before calling
        /// MessageBox.ShowOK, so the event handler itself returns without blocking.
        /// </summary>
        private static void ShowMessageEvent(object sender, EventArgs e)
        {
            var ee = new System.Threading.Thread(() =>
            {
                System.Threading.Thread.Sleep(500);
                MessageBox.ShowOK(messageText, "IXVENOR");
            });
            // A background thread does not keep the process alive if the app exits during the
            // delay.
            ee.IsBackground = true;
            ee.Start();
            // Unsubscribing makes later resumes show nothing, so each Inspect that queues a
            // message gets one display.
            FormStack.OwnerForm.OnActivityResumeEvent -= ShowMessageEvent;
        }


    }
}
