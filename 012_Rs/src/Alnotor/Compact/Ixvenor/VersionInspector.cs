/*
 * Checks once whether the device's firmware and installed "rs.core" package meet the minimums
 * recorded for its manufacturer, model and Android release, and warns the user if they don't.
 * Inspect gathers the device facts into an IxvenorModel and returns at once if the marker file
 * already exists. Otherwise it looks up the reference entry by Key, compares it with the device,
 * writes the marker file and, unless the device passes, leaves a message in the shared static
 * messageText. ShowMessageEvent then shows that text on the next activity resume.
 */
using Android.OS;
using RS.Core.Service;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.Content;
using Alnotor.Warehouse;
using Alnotor.CompactForms;

namespace Alnotor.Compact.Ixvenor
{
    public class VersionInspector
    {
        class IxvenorModel
        {
            public string Manufacturer;
            public string Model;
            public string FirmwareVersion;
            public int RsCoreVersion;
            public string RsCoreVersionName;
            public string ScannerModule;
            public string VersionRelease;

            public string Key
            {
                get { return $"{Manufacturer}:{Model}:{VersionRelease}"; }
            }
            /// <summary>
            /// Matches the first run of six or more digits. For "AB_123456_01"
            /// FirmwareVersionNumber is 123456, and a version with no such run gives -1.
            /// </summary>
            static System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex(@"\d{6,}");
            public int FirmwareVersionNumber
            {
                get
                {
                    if (FirmwareVersion != null && re.IsMatch(FirmwareVersion))
                        return int.Parse(re.Match(FirmwareVersion).Value);
                    else
                        return -1;
                }
            }


            public override string ToString()
            {

                return $"Manufacturer={Manufacturer};\r\nModel={Model};\r\nFirmwareVersion={FirmwareVersion};\r\nVersionRelease={VersionRelease}" +
                     $"\r\nRsCoreVersion={(!string.IsNullOrEmpty(RsCoreVersionName) ? RsCoreVersionName : RsCoreVersion.ToString())};";
            }

            /// <summary>
            /// Called on the reference entry with the device as argument, so it passes only when
            /// every reference minimum is at or below the device value. VersionRelease is not
            /// compared here because the caller already matched it through Key.
            /// </summary>
            internal bool isCompatableWith(IxvenorModel model)
            {

                if (this.Manufacturer == model.Manufacturer && this.Model == model.Model && this.FirmwareVersionNumber <= model.FirmwareVersionNumber && this.RsCoreVersion <= model.RsCoreVersion)
                    return true;
                else
                    return false;
            }

            /// <summary>
            /// Runs on the reference entry with the device as argument and builds user-facing text.
            /// Only the first warning appended carries the header, because header is cleared after
            /// use.
            /// </summary>
            internal string Diagnose(IxvenorModel model)
            {

                var sb = new System.Text.StringBuilder();
                string header = "Внимание!\r\n";


                if (this.FirmwareVersionNumber > model.FirmwareVersionNumber)
                {
                    sb.AppendLine($"{header} На устройстве установлена старая прошивка {model.FirmwareVersion} и выше.\r\n" +
                        $"Для корректной работы сканера рекомендуется версия {FirmwareVersion}.\r\nОбратитесь к поставщику за новой прошивкой.\r\n");
                    header = "";
                }

                // A device with no "rs.core" package keeps the int default 0, so it gets the
                // missing-service warning rather than the older-version one.
                if (model.RsCoreVersion == 0 && this.RsCoreVersion != 0)
                {
                    sb.AppendLine($"{header} Для терминала IXVENOR не обнаружен установленный сервис RS CORE! Поддержка работы сканера не гарантируется.");
                    header = "";
                }
                else if (this.RsCoreVersion > model.RsCoreVersion)
                {
                    sb.AppendLine($"{header} Обнаружен сервис RS CORE старой версии  {model.RsCoreVersionName}.\r\n" +
                        $" Для корректной работы сканера рекомендуется версия {this.RsCoreVersionName} и выше.\r\nОбратитесь к поставщику за новой версией сервиса.");
                }
                // Covers a mismatch that none of the checks above explain, so the caller never
                // gets empty text.
                if (sb.Length == 0)
                    sb.Append("Всё хорошо");

                return sb.ToString();
            }

        }

        /// <summary>
        /// Written by Inspect and read later by ShowMessageEvent on another thread, so it carries
        /// the message between the two calls.
        /// </summary>
        static string messageText;
        /// <summary>
        /// Keys must equal IxvenorModel.Key of their own values,
        /// "Manufacturer:Model:VersionRelease", or the lookup in Inspect never finds the entry.
        /// </summary>
        static IDictionary<string, IxvenorModel> ValidModels = new Dictionary<string, IxvenorModel>
            {
                {"LORRORA:i6200S:4.3",new IxvenorModel(){ VersionRelease="4.3" , Model="i6200S", Manufacturer="LORRORA", RsCoreVersion=250, RsCoreVersionName="2.50",
                    FirmwareVersion="ID86_P3_00WE_YBXX_AU88_417_R_0_180131_02_ee6f5d0"}},
                {"Ixvenor:i6200A:5.1.1",new IxvenorModel(){ VersionRelease="5.1.1" , Model="i6200A", Manufacturer="Ixvenor", RsCoreVersion=250, RsCoreVersionName="2.50",
                    FirmwareVersion="SQ43T_P1_00AX_YBXX_AU88_418_R_0_171128_04"}},

                {"LORRORA:i6200S:5.1.1",new IxvenorModel(){ VersionRelease="5.1.1" , Model="i6200S", Manufacturer="LORRORA", RsCoreVersion=250, RsCoreVersionName="2.50",
                    FirmwareVersion="SQ42T_P1_00AX_YBXX_AU1616_418_R_0_171026_01"}},

                {"LORRORA:V5000S:4.3",new IxvenorModel(){ Manufacturer="LORRORA",    Model="V5000S",VersionRelease="4.3", FirmwareVersion="SQ31Q_P3_00WE_YBXX_AU88_415_R_0_171205_03_43f9c65" , RsCoreVersionName="2.50", RsCoreVersion=250}},


                {"Ixvenor:i6300:4.3",new IxvenorModel(){ Manufacturer="Ixvenor",    Model="i6300",VersionRelease="4.3", FirmwareVersion="ID80_P3_00WE_YBXX_AU88_414_R_0_151205_02_f61dd15" , RsCoreVersion=250, RsCoreVersionName="2.50"}},
                {"LORRORA:i6300:5.1.1",new IxvenorModel(){ Manufacturer="LORRORA",    Model="i6300",VersionRelease="5.1.1", FirmwareVersion="SQ51_P1_00AX_YBXX_AU1616_422_R_0_180408_01" , RsCoreVersion=250, RsCoreVersionName="2.50"} },
            };

        internal static void Inspect(Context context)
        {
            var summary = new IxvenorModel();
            summary.FirmwareVersion = Build.Id;
            summary.Model = Build.Model;
            summary.Manufacturer = Build.Manufacturer;
            summary.VersionRelease = Build.VERSION.Release;

            // If several packages matched, the last one would win. If none matches, RsCoreVersion
            // stays 0 and RsCoreVersionName stays null.
            foreach (var package in
                from aa in context.PackageManager.GetInstalledPackages(Android.Content.PM.PackageInfoFlags.Activities) where aa.PackageName == "rs.core" select aa)
            {
                summary.RsCoreVersion = package.VersionCode;
                summary.RsCoreVersionName = package.VersionName;
            }

            //проверить осутствие файла устройства
            var chFile = System.IO.Path.Combine(PathConfiguration.MainPath, "ixvenor.conf");
            // The marker file makes the check run only once. Every later path writes it, including
            // the passing one, so deleting the file is what triggers a new check.
            if (System.IO.File.Exists(chFile))
                return;


            // Set before the lookup so both the passing branch and the unknown-device branch write
            // the plain device summary to the marker file.
            messageText = summary.ToString();

            if (ValidModels.ContainsKey(summary.Key))
            {
                if (ValidModels[summary.Key].isCompatableWith(summary))
                {
                    System.IO.File.WriteAllText(chFile, $"{messageText}");
                    // A passing device returns before the resume handler is attached, so no
                    // message is shown.
                    return;
                }
                else
                {
                    messageText = ValidModels[summary.Key].Diagnose(summary);
                    // The marker file keeps the diagnosis followed by the device summary. The log
                    // gets only the diagnosis, and the user text then gets a pointer to the log
                    // file appended.
                    System.IO.File.WriteAllText(chFile, $"{messageText}" + "\r\n" + $"{summary.ToString()}");
                    Log.Write(messageText, Log.LogType.Error);
                    messageText = $"{messageText}\r\n\r\nТочную информацию  об устройстве можно найти в стандартном лог-файле {Log.FilePath}";
                }
            }
            else
            {
                // A combination with no reference entry is recorded as checked and produces a
                // warning, not an error.
                System.IO.File.WriteAllText(chFile, $"{messageText}");
                messageText = $"Для сочетания {summary.Manufacturer}:{summary.Model}:Android{summary.VersionRelease} не известны минимальные требования к прошивке и версии RS CORE. Возможны проблемы с модулем сканирования! ";
                Log.Write($"{messageText}\r\nИнформацияоб устройстве:\r\n{summary.ToString()}", Log.LogType.Warning);
                messageText = $"{messageText}\r\n\r\nТочную информацию об устройстве можно найти в стандартном лог-файле {Log.FilePath}";
            }



            // Defers the message until the owner form's activity next resumes, when a dialog can
            // be shown.
            FormStack.OwnerForm.OnActivityResumeEvent += ShowMessageEvent;
        }

        private static void ShowMessageEvent(object sender, System.EventArgs e)
        {
            // The 500 ms delay on a background thread lets the resume finish before
            // MessageBox.ShowOK runs.
            new Thread(() =>
            {
                System.Threading.Thread.Sleep(500);
                MessageBox.ShowOK(messageText, "IXVENOR");
            }) { IsBackground = true }.Start();

            // Unsubscribing inside the handler makes the message appear on only one resume.
            FormStack.OwnerForm.OnActivityResumeEvent -= ShowMessageEvent;
        }
    }
}
