/*
 * Provides the two upload steps for label quality data, each taking a boxed context object as
 * QualityDataSender's queue delivers it. UploadLabel posts a label image to a fixed endpoint and
 * wraps the returned string, with the original label context, in a LabelLogUploadContext.
 * UploadLog flattens a LabelLogUploadContext into a field dictionary and sends it as one
 * statistics event through ElasticStatisticSender. The reply from the image step becomes the
 * LabelFilename field of the log step. Assembly and driver version strings are cached in static
 * fields for the life of the process.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Linq;
using System.Threading.Tasks;
using MelleVia.Printing.Quality.Statistics.Elastic;

namespace MelleVia.Printing.Quality
{
    internal static class LabelsSender
    {
        #region Properties

        private const string URL = "https://rfidquality.example/api/ImagesReceiver/upload";

        /// <summary>
        /// Looked up lazily; an empty result is not cached, so the lookup repeats on every read
        /// until it yields a non-empty string.
        /// </summary>
        public static string AssemblyVersion
        {
            get
            {
                if (string.IsNullOrEmpty(_assemblyVersion))
                {
                    _assemblyVersion = AssemblyHelper.GetCurrentAssemblyVersion();
                }

                return _assemblyVersion;
            }
        }

        #endregion

        #region Fields

        private static string _assemblyVersion = string.Empty;
        private static string _driverPrinterVersion = string.Empty;

        #endregion

        #region non-public methods

        /// <summary>
        /// Caches the first non-empty version across all printers: once it is set, later calls
        /// return it whatever printer they pass.
        /// </summary>
        private static string GetDriverPrinterVersion(PrinterBase printer)
        {
            if (string.IsNullOrEmpty(_driverPrinterVersion))
            {
                _driverPrinterVersion = Common.GetPrinterDriverVersion(printer);
            }

            return _driverPrinterVersion;
        }

        #endregion

        /// <summary>
        /// The response is wrapped even when UploadImage returned null, because UploadImage reports
        /// its own failures by returning null instead of throwing. Only an exception here yields
        /// args with null Data, and the args object itself is never null.
        /// </summary>
        public static async Task<UploadEventArgs> UploadLabel(object contextObject)
        {
            Guard.Is(nameof(contextObject), contextObject, out LabelImageUploadContext context);

            try
            {
                // A new UploadImageData is built from the context's parts, so its constructor
                // re-checks the file name and the image before the post.
                var response = await QualityDataSender.UploadImage(
                    URL,
                    new UploadImageData(context.UploadImageData.FileName, context.UploadImageData.Content,
                        context.UploadImageData.QualityFolderRoute));
                return new UploadEventArgs(new LabelLogUploadContext(response, context.LabelUploadContext));
            }
            catch (Exception ex)
            {
                AppLog.Write("Sending label error!", ex);
            }

            return new UploadEventArgs(null);
        }

        /// <summary>
        /// Always returns args with null Data, so any callback run after it gets nothing to act on;
        /// failures are logged and not rethrown.
        /// </summary>
        public static async Task<UploadEventArgs> UploadLog(object contextObject)
        {
            Guard.Is(nameof(contextObject), contextObject, out LabelLogUploadContext logContext);

            try
            {
                // Null when the label or its encoding info is absent; the Barcode and Barcodes
                // fields below then become null.
                var barcodes = logContext.LabelUploadContext.LabelInfo?.EncInfo?.EncodedBarcodes;

                var message = logContext.LabelUploadContext.Message;
                // A default QualityLogLevel has a null Value, which is then sent as the level.
                var logLevel = logContext.LabelUploadContext.LogLevel.Value;

                // Each field is added in its own try. The value is evaluated before Add, so if
                // evaluating it throws, the key is still absent and the catch adds it with null,
                // leaving the other fields unaffected. A record that reaches the sender therefore
                // always has the same seventeen keys.
                var fields = new Dictionary<string, object>();
                try { fields.Add("Version", AssemblyVersion); }
                catch (Exception ex)
                {
                    AppLog.Write("Error to fill data!", ex);
                    fields.Add("Version", null);
                }

                try { fields.Add("PrinterId", logContext.LabelUploadContext.HardwareId); }
                catch (Exception ex)
                {
                    AppLog.Write("Error to fill data!", ex);
                    fields.Add("PrinterId", null);
                }

                try { fields.Add("PrinterModel", logContext.LabelUploadContext.Printer?.ModelId); }
                catch (Exception ex)
                {
                    AppLog.Write("Error to fill data!", ex);
                    fields.Add("PrinterModel", null);
                }

                // Uses the cached driver version, so this reports the version found for the first
                // printer that yielded one, not necessarily this record's printer.
                try { fields.Add("DriverVersion", GetDriverPrinterVersion(logContext.LabelUploadContext.Printer)); }
                catch (Exception ex)
                {
                    AppLog.Write("Error to fill data!", ex);
                    fields.Add("DriverVersion", null);
                }
                
                try { fields.Add("Licensed", logContext.LabelUploadContext.Licensed); }
                catch (Exception ex)
                {
                    AppLog.Write("Error to fill data!", ex);
                    fields.Add("Licensed", null);
                }
                
                try { fields.Add("LabelName", logContext.LabelUploadContext.LabelInfo?.LabelTypeName); }
                catch (Exception ex)
                {
                    AppLog.Write("Error to fill data!", ex);
                    fields.Add("LabelName", null);
                }
                
                // Holds the string that UploadImage returned inside UploadLabel, which is null
                // when that upload failed.
                try { fields.Add("LabelFilename", logContext.UploadedLabelImageFileName); }
                catch (Exception ex)
                {
                    AppLog.Write("Error to fill data!", ex);
                    fields.Add("LabelFilename", null);
                }
                
                try { fields.Add("TagName", logContext.LabelUploadContext.LabelType.Id); }
                catch (Exception ex)
                {
                    AppLog.Write("Error to fill data!", ex);
                    fields.Add("TagName", null);
                }
                
                try { fields.Add("ChipName", logContext.LabelUploadContext.LabelType.ChipModel?.DisplayName); }
                catch (Exception ex)
                {
                    AppLog.Write("Error to fill data!", ex);
                    fields.Add("ChipName", null);
                }
                
                try { fields.Add("EncodingType", logContext.LabelUploadContext.EncodingScheme?.Name); }
                catch (Exception ex)
                {
                    AppLog.Write("Error to fill data!", ex);
                    fields.Add("EncodingType", null);
                }
                
                try { fields.Add("Barcode", barcodes?.FirstOrDefault()); }
                catch (Exception ex)
                {
                    AppLog.Write("Error to fill data!", ex);
                    fields.Add("Barcode", null);
                }
                
                // Joins all barcodes with a pipe, e.g. barcodes A and B give "A|B"; Barcode above
                // holds only the first.
                try { fields.Add("Barcodes", barcodes != null ? string.Join("|", barcodes) : null); }
                catch (Exception ex)
                {
                    AppLog.Write("Error to fill data!", ex);
                    fields.Add("Barcodes", null);
                }
                
                try { fields.Add("EPC", logContext.LabelUploadContext.LabelInfo?.EPC); }
                catch (Exception ex)
                {
                    AppLog.Write("Error to fill data!", ex);
                    fields.Add("EPC", null);
                }
                
                try { fields.Add("TID", logContext.LabelUploadContext.LabelInfo?.TID); }
                catch (Exception ex)
                {
                    AppLog.Write("Error to fill data!", ex);
                    fields.Add("TID", null);
                }
                
                try { fields.Add("level", logLevel); }
                catch (Exception ex)
                {
                    AppLog.Write("Error to fill data!", ex);
                    fields.Add("level", null);
                }
                
                try { fields.Add("JobStatus", logContext.LabelUploadContext.JobStatus); }
                catch (Exception ex)
                {
                    AppLog.Write("Error to fill data!", ex);
                    fields.Add("JobStatus", null);
                }
                
                try { fields.Add("Message", message); }
                catch (Exception ex)
                {
                    AppLog.Write("Error to fill data!", ex);
                    fields.Add("Message", null);
                }
                

                // ElasticStatisticSender catches its own send errors, so a failed post is not
                // logged by the catch below.
                await ElasticStatisticSender.SendMessageAsync(message, logLevel, logContext.LabelUploadContext.MessageTemplate, fields, System.Threading.CancellationToken.None);
            }
            catch(Exception ex)
            {
                AppLog.Write("Error while sending log!", ex);
            }

            return new UploadEventArgs(null);
        }
    }
}
