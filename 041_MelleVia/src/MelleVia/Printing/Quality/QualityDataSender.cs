/*
 * Runs a single background queue that uploads quality data. Callers pass any object to Send; if
 * collection is allowed by the registry check made once at type initialization, the object is
 * queued unless 25 items already wait. A background thread polls the queue, looks up the upload
 * method registered for the item's exact runtime type through RegisterSendingMethod, runs it on
 * the thread pool, and passes a non-null result to the paired callback. UploadImage is one such
 * transport, posting a JPEG and a folder-route tag as multipart form data. Items whose type has no
 * registered method when dequeued are logged and discarded.
 */
using MelleVia.Printing.EncodingSchemes;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace MelleVia.Printing.Quality
{
    /// <summary>
    /// UploadImage appends .jpg to FileName, so a name of label1 is posted as label1.jpg.
    /// </summary>
    internal struct UploadImageData
    {
        public string FileName { get; }
        public Bitmap Content { get; }
        public QualityFolderRoute QualityFolderRoute { get; }

        public UploadImageData(string fileName, Bitmap content, QualityFolderRoute qualityFolderRoute)
        {
            Guard.NotNullOrEmpty(nameof(fileName), fileName);
            Guard.NotInvalidFilePath(nameof(fileName), fileName);
            Guard.NotNull(nameof(content), content);

            FileName = fileName;
            Content = content;
            QualityFolderRoute = qualityFolderRoute;
        }
    }

    /// <summary>
    /// A closed set of tags sent as the text form field of an image upload; the private constructor
    /// allows only the four static values, though default(QualityFolderRoute) has a null Value.
    /// </summary>
    public struct QualityFolderRoute
    {
        public readonly string Value;

        private QualityFolderRoute(string value)
        {
            Guard.NotNullOrEmpty(nameof(value), value);

            Value = value;
        }

        public static readonly QualityFolderRoute BeforeRecognition = new QualityFolderRoute("before_recognition");
        public static readonly QualityFolderRoute Fail = new QualityFolderRoute("fail");
        public static readonly QualityFolderRoute Success = new QualityFolderRoute("success");
        public static readonly QualityFolderRoute Suspicious = new QualityFolderRoute("suspicious");
    }

    /// <summary>
    /// Same closed-set pattern as QualityFolderRoute; Value becomes the level of a statistics
    /// event.
    /// </summary>
    public struct QualityLogLevel
    {
        public readonly string Value;

        private QualityLogLevel(string value)
        {
            Guard.NotNullOrEmpty(nameof(value), value);

            Value = value;
        }

        public static readonly QualityLogLevel Info = new QualityLogLevel("Info");
        public static readonly QualityLogLevel Error = new QualityLogLevel("Error");
        public static readonly QualityLogLevel Warning = new QualityLogLevel("Warning");
    }

    internal static class QualityDataSender
    {
        #region non-public types

        internal delegate Task<UploadEventArgs> UploadMethodAsync(object data);

        internal delegate void UploadDelegate(UploadEventArgs eventArgs);
        #endregion

        /// <summary>
        /// Items sent while 25 are already queued are dropped, not blocked.
        /// </summary>
        private const int MAX_QUEUE_COUNT = 25;

        /// <summary>
        /// Keyed by exact runtime type; registering the same type again is ignored, so the first
        /// pair wins.
        /// </summary>
        private static readonly Dictionary<Type, QualityUploadPair> _sendingMethodForType = new Dictionary<Type, QualityUploadPair>();

        private static readonly Queue<object> _sendingQueue = new Queue<object>();

        private static readonly object _lock = new object();

        /// <summary>
        /// Never changes, so the sending loop runs for the whole life of the process; as a
        /// background thread it does not keep the process alive.
        /// </summary>
        private static readonly bool _isSendThreadRunning = true;

        /// <summary>
        /// Read once in the static constructor, so registry changes made afterwards have no effect
        /// until the process restarts.
        /// </summary>
        private static readonly bool _canSendingData;

        /// <summary>
        /// Runs before the first use of any static member, e.g. the first Send or
        /// RegisterSendingMethod call, and that starts the sending thread.
        /// </summary>
        static QualityDataSender()
        {
            _canSendingData = CanSendingData();
            AppLog.Write($"Can sending data = {_canSendingData}");

            var thread = new Thread(SendingCycle);
            thread.IsBackground = true;
            thread.Start();
        }

        public static void RegisterSendingMethod(Type targetType, QualityUploadPair reaction)
        {
            try
            {
                if (!_sendingMethodForType.ContainsKey(targetType))
                {
                    _sendingMethodForType.Add(targetType, reaction);
                }
            }
            catch (Exception ex)
            {
                AppLog.Write("Register sending method error", ex);
            }
        }

        /// <summary>
        /// Takes one item per pass and sleeps a second whenever the queue is empty, so an idle
        /// queue is checked about once per second.
        /// </summary>
        private static void SendingCycle()
        {
            while (_isSendThreadRunning)
            {
                try
                {
                    bool isQueueNotEmpty;
                    lock (_lock)
                    {
                        isQueueNotEmpty = _sendingQueue.Count > 0;
                    }

                    if(!isQueueNotEmpty)
                    {
                        Thread.Sleep(1000);
                        continue;
                    }

                    // The count check and the dequeue use separate locks; this thread is the only
                    // shown code that dequeues, so the counted item is still present here.
                    object dataToSend;
                    lock (_lock)
                    {
                        dataToSend = _sendingQueue.Dequeue();
                    }
                    // GetType gives the exact runtime type, so an item whose class derives from a
                    // registered type finds no method.
                    var type = dataToSend.GetType();
                    if(_sendingMethodForType.TryGetValue(type, out var uploadPair))
                    {
                        try
                        {
                            // The task is started but not awaited, so the loop dequeues the next
                            // item at once and several uploads can run at the same time.
                            Task.Run(
                                async () =>
                                {
                                    UploadEventArgs uploadResult = null;
                                    try
                                    {
                                        // On an exception uploadResult stays null, so the callback
                                        // below is skipped.
                                        uploadResult = await uploadPair.UploadMethod(dataToSend);
                                    }
                                    catch (Exception ex)
                                    {
                                        AppLog.Write("Sending data error in thread!", ex);
                                    }

                                    try
                                    {
                                        //the upload method can return null; then the UploadDelegate is not invoked
                                        if (uploadResult != null)
                                        {
                                            // Args carrying null Data are still non-null here, so
                                            // the callback runs for them too.
                                            uploadPair.UploadDelegate?.Invoke(uploadResult);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        AppLog.Write("Post-sending data error in thread!", ex);
                                    }
                                }
                            );
                        }
                        catch(Exception ex)
                        {
                            AppLog.Write("Queue sending data error!", ex);
                        }
                    }
                    else
                    {
                        AppLog.Write($"Cannot find sending method for type '{type}'!");
                    }
                }
                catch(Exception ex)
                {
                    AppLog.Write("Sending cycle error!", ex);
                }
            }
        }

        /// <summary>
        /// Builds the multipart body by hand: a part named text holding the folder route, e.g.
        /// fail, then a file part with the bitmap re-encoded as JPEG, then the closing boundary.
        /// Returns the response body as a string, or null on any failure, which is logged and not
        /// thrown.
        /// </summary>
        public static async Task<string> UploadImage(string url, UploadImageData imageData)
        {
            Guard.NotNullOrEmpty(nameof(url), url);

            try
            {
                // The boundary is a run of dashes plus the current tick count in hex, so requests
                // made at different ticks get different boundaries.
                string boundary = "---------------------------" + DateTime.Now.Ticks.ToString("x");
                // Every part delimiter is CRLF, two dashes and the boundary; the trailer adds two
                // more dashes to close the body.
                byte[] boundaryBytes = Encoding.ASCII.GetBytes("\r\n--" + boundary + "\r\n");
                byte[] trailer = Encoding.ASCII.GetBytes("\r\n--" + boundary + "--\r\n");

                HttpWebRequest request = (HttpWebRequest) WebRequest.Create(url);
                request.Method = "POST";
                request.ContentType = "multipart/form-data; boundary=" + boundary;
                request.KeepAlive = true;
                // Five seconds, applied to obtaining the request stream and to the GetResponse
                // call.
                request.Timeout = 5000;
                using (Stream requestStream = request.GetRequestStream())
                {
                    await requestStream.WriteAsync(boundaryBytes, 0, boundaryBytes.Length);
                    //Write the text data
                    string text ="Content-Disposition: form-data; name=\"text\"\r\n\r\n";
                    byte[] body = Encoding.UTF8.GetBytes(text);
                    await requestStream.WriteAsync(body, 0, body.Length);
                    //Write the quality folder data
                    byte[] qualityFolderBody = Encoding.UTF8.GetBytes(imageData.QualityFolderRoute.Value);
                    await requestStream.WriteAsync(qualityFolderBody, 0, qualityFolderBody.Length);
                    await requestStream.WriteAsync(boundaryBytes, 0, boundaryBytes.Length);

                    //Write the file data
                    string header = "Content-Disposition: form-data; name=\"file\"; filename=\"" + imageData.FileName + ".jpg\"\r\nContent-Type: image/jpeg\r\n\r\n";
                    byte[] headerBytes = Encoding.UTF8.GetBytes(header);
                    await requestStream.WriteAsync(headerBytes, 0, headerBytes.Length);
                    using (MemoryStream imageStream = new MemoryStream())
                    {
                        // The bitmap is encoded into memory first, then copied to the request in
                        // 4096-byte chunks.
                        imageData.Content.Save(imageStream, ImageFormat.Jpeg);
                        imageStream.Position = 0;
                        int bytesRead;
                        byte[] buffer = new byte[4096];
                        while ((bytesRead = imageStream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            await requestStream.WriteAsync(buffer, 0, bytesRead);
                        }
                    }

                    await requestStream.WriteAsync(trailer, 0, trailer.Length);
                }

                // A non-success HTTP status surfaces as a WebException from GetResponse and is
                // handled below.
                using (var response = request.GetResponse())
                {
                    using (var responseStream = response.GetResponseStream())
                    {
                        using (var reader = new StreamReader(responseStream))
                        {
                            var httpResponse = response as HttpWebResponse;
                            var result = await reader.ReadToEndAsync();
                            AppLog.Write($"Sending data code = '{httpResponse?.StatusCode}', response = {result}");
                            return result;
                        }
                    }
                }
            }
            catch (WebException webEx)
            {
                AppLog.Write($"Sending data error! Code = '{webEx.Status}', response = {webEx}");
                AppLog.Write($"Sending data error!", webEx);
            }
            catch(Exception ex)
            {
                AppLog.Write("Sending data error!", ex);
            }
            return null;
        }

        /// <summary>
        /// Send the data by real-server
        /// </summary>
        public static void Send(object data)
        {
            Guard.NotNull(nameof(data), data);

            // With collection turned off, data is dropped here without queueing or logging.
            if (!_canSendingData) return;

            lock (_lock)
            {
                // Checked under the same lock as the enqueue, so concurrent callers cannot push
                // the queue past 25.
                if (_sendingQueue.Count >= MAX_QUEUE_COUNT)
                {
                    AppLog.Write($"Sending queue is full ({_sendingQueue.Count}/{MAX_QUEUE_COUNT})! Data dropped.");
                    return;
                }
                
                _sendingQueue.Enqueue(data);
            }
        }

        /// <summary>
        /// Returns false only when the value exists, is non-empty and is not exactly "1". A missing
        /// key, a missing or empty value, or a read error all allow sending; e.g. a value of 0
        /// disables it and 1 enables it.
        /// </summary>
        public static bool CanSendingData()
        {
            // The key path is obtained through MultiLang.TR.Translate and opened under the current
            // user's hive.
            var keyName = MultiLang.TR.Translate("Ceqr4w-574", @"Software\Alnotor Soft LLC\Jallaza Label");
            var valueName = "AllowCollectStat";
            try
            {
                using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyName))
                {
                    if (key == null) return true;
                    var result = key.GetValue(valueName)?.ToString();
                    if (!string.IsNullOrEmpty(result))
                    {
                        return result == "1";
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                AppLog.Write($"Error to read registry key '{keyName}', value '{valueName}'", ex);
                return true;
            }
        }
    }

    /// <summary>
    /// UploadMethod is required; UploadDelegate may be null, in which case results are discarded.
    /// </summary>
    internal struct QualityUploadPair
    {
        public readonly QualityDataSender.UploadMethodAsync UploadMethod;
        public readonly QualityDataSender.UploadDelegate UploadDelegate;

        public QualityUploadPair(QualityDataSender.UploadMethodAsync uploadMethod, QualityDataSender.UploadDelegate uploadDelegate)
        {
            Guard.NotNull(nameof(uploadMethod), uploadMethod);

            UploadMethod = uploadMethod;
            UploadDelegate = uploadDelegate;
        }
    }

    /// <summary>
    /// Data may be null: LabelsSender returns null Data after a failed image upload and from every
    /// log upload.
    /// </summary>
    public sealed class UploadEventArgs : EventArgs
    {
        public object Data { get; }

        public UploadEventArgs(object data)
        {
            Data = data;
        }
    }
}
