using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using Alnotor.Licensing;
using MelleVia.Printing.EncodingSchemes;

namespace MelleVia.Printing
{
    /// <summary>
    /// COM-объект, который вызывает процессор печати (Clspprf) для каждого задания RFID-принтера:
    /// находит модель принтера по драйверу, его настройки (администратора или пользователя), и печатает
    /// этикетку по схеме кодирования текущего типа этикетки. RFID-кодирование требует лицензии принтера
    /// с признаками схемы (LicenseLimitationKeys); без нее задание не печатается.
    /// </summary>
    [ComVisible(true)]
    [Guid("0B0F6F3E-5C39-4C55-9C1E-4E2A8A6C7B41")]
    [ProgId("MelleVia.Printing.PrintProcessorHelper")]
    [ClassInterface(ClassInterfaceType.None)]
    public class PrintProcessorHelper : PPInterface
    {
        /// <summary>Поддержка прошивки принтера.</summary>
        public enum Firmware
        {
            NotRead,
            Supported,
            NotSupported,
            Old,
            New
        }

        /// <summary>Последняя ошибка обработки задания.</summary>
        public PrintingError LastError { get; private set; }

        public void ProcessJob(string zpl, string MachineName, string PrinterName, string UserName, string Document, Int64 JobID)
        {
            LastError = PrintingError.NoError;
            try
            {
                SupportedPrinterInfo printerInfo = SupportedPrinters.Instance.GetSupportedPrinterInfo(PrinterName);
                if (printerInfo == null)
                {
                    AppLog.Write(string.Format("Принтер '{0}' не поддерживается.", PrinterName), null, AppLog.LogType.Error);
                    LastError = PrintingError.NotPrinted;
                    return;
                }

                var settingsSource = new PrintingDllSettingsSource { PrinterId = PrinterName, MachineName = MachineName, UserName = UserName };
                settingsSource.Init();
                RFIDPrinterSettings settings = DllPrintingSettHelper.UsingUserSettings(settingsSource)
                    ? RFIDPrinterSettings.FindRfidSettings_ForUser(PrinterName, MachineName, UserName)
                    : RFIDPrinterSettings.FindRfidSettings(PrinterName);
                LabelType labelType = settings == null ? null : settings.CurrentLabelType;
                if (labelType == null)
                {
                    AppLog.Write(string.Format("Для принтера '{0}' не заданы настройки этикетки.", PrinterName), null, AppLog.LogType.Error);
                    LastError = PrintingError.NotPrinted;
                    return;
                }

                PrinterBase printer = printerInfo.Create(PrinterName);
                printer.Connect(settings);
                printer.PrintLabelImage = true;

                var label = new RFIDLabel
                {
                    JobId = JobID, PrinterName = PrinterName, MachineName = MachineName, UserName = UserName,
                    DocumentName = Document, LabelTypeId = labelType.Id, EncodingSchemeId = labelType.EncodingSchemeId
                };

                EncodingScheme scheme = EncodingScheme.Find(labelType.EncodingSchemeId);
                EncodingResult encoded = null;
                if (scheme == null || scheme is NOEncodingScheme)
                {
                    // Печать без RFID кодирования
                    printer.SendLabel(zpl);
                }
                else
                {
                    if (!IsLicensed(printer, scheme))
                    {
                        AppLog.Write(string.Format("Нет лицензии на RFID кодирование '{0}' для принтера '{1}'.", scheme.Id, PrinterName), null, AppLog.LogType.Error);
                        LastError = PrintingError.EncodingError;
                        return;
                    }

                    RfidTag.TID_BANK tid = null;
                    if (scheme.NeedReadTID)
                    {
                        label.TID = printer.ReadTID(labelType);
                        tid = RfidTag.TID_BANK.Decode(label.TID, true);
                    }
                    encoded = scheme.Encode(tid, GetLabelImage(zpl));
                    if (encoded == null)
                    {
                        AppLog.Write("Ошибка кодирования данных этикетки.", null, AppLog.LogType.Error);
                        LastError = PrintingError.EncodingError;
                        return;
                    }
                    label.EPC = encoded.PCAndTagIdHex;
                    printer.WriteEPC(labelType, settings, label.EPC, true);
                    if (!printer.PrintLabel(labelType, settings, zpl, false))
                    {
                        LastError = PrintingError.MaybeNotPrinted;
                        printer.RestoreAfterError();
                        return;
                    }
                }

                label.PrintedAt = DateTime.Now;
                SaveLabel(label, encoded);
                NotifyPlugins(label);
            }
            catch (Exception ex)
            {
                LastError = PrintingError.NotPrinted;
                AppLog.Write(string.Format("Ошибка обработки задания {0} принтера '{1}'.", JobID, PrinterName), ex);
            }
        }

        /// <summary>
        /// Записывает напечатанную этикетку в базу этикеток (RFIDPrinterDB.db, ее читает RFIDPrintingApi) и сообщает о
        /// ней (LabelsPrinted); ошибка базы не отменяет печать.
        /// </summary>
        private static void SaveLabel(RFIDLabel label, EncodingResult encoded)
        {
            try
            {
                new DataAccess.LabelDataDB().AddLabel(label, encoded == null ? null : encoded.SourceCodes, encoded == null ? null : encoded.Barcodes);
                DataAccess.WaitLabelsPrinted.NotifyLabelsPrinted();
            }
            catch (Exception ex)
            {
                AppLog.Write("Ошибка записи этикетки в базу", ex);
            }
        }

        /// <summary>
        /// Сообщает плагинам печати о напечатанной этикетке; их ошибки не отменяют печать.
        /// </summary>
        private static void NotifyPlugins(RFIDLabel label)
        {
            try
            {
                PrintingPluginService.Instance.RaiseOnPrinted(label, null);
            }
            catch (Exception ex)
            {
                AppLog.Write("Ошибка плагинов печати", ex);
            }
        }

        /// <summary>
        /// Лицензия принтера (по его идентификатору) с каждым признаком схемы кодирования.
        /// </summary>
        private static bool IsLicensed(PrinterBase printer, EncodingScheme scheme)
        {
            if (scheme.LicenseLimitationKeys == null || scheme.LicenseLimitationKeys.Length == 0) return true;
            try
            {
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Alnotor\Licenses");
                string deviceId = printer.GetHardwareID();
                List<LicensingInfo> licenses = LicenseManager.CheckLicense(new[] { folder }, deviceId, RfidLicense.ProdName, LicenseManager.DeviceType.Printer);
                foreach (string key in scheme.LicenseLimitationKeys)
                {
                    if (LicenseManager.CheckAdditionalLicenseKey(licenses, deviceId, key, LicenseManager.DeviceType.Printer).Count == 0) return false;
                }
                return licenses.Count > 0;
            }
            catch (Exception ex)
            {
                AppLog.Write("Проверка лицензии принтера", ex);
                return false;
            }
        }

        /// <summary>Изображение этикетки из задания (графика ~DG или :Z64:).</summary>
        private static Bitmap GetLabelImage(string zpl)
        {
            return zpl.IndexOf(":Z64:") > -1 ? ZPL_Parser.Utils.EncodeZ64(zpl) : ZPL_Parser.Utils.ParseGRF(zpl);
        }
    }
}
