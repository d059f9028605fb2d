/*
 * Exposes Api to 1C as a COM add-in and forwards RFID reader events to 1C as external events. The
 * static constructor sets the log file name and installs the Api-backed statics before any
 * instance is used. Creating the interop object subscribes static handlers to RfidReader's static
 * events. Each handler goes through StaticEvents_Handler, which drops the event when 1C's
 * AsyncEvent is null, serializes sends by locking on it, and logs exceptions instead of letting
 * them escape.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using MelleVia;

namespace AddIn {
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual), ProgId("AddIn.MelleVia"), Guid("B68F1CD1-6019-41b4-A7D1-12BB86EF416B")]
    public class MelleVia: AlnotorInterop {
        /// <summary>
        /// Runs once per process before the first use of the type, so the statics are in place
        /// before any interop object is created.
        /// </summary>
        static MelleVia() {
            Log.FileName = "JallazaLink_log.txt";
            AlnotorInteropStatics.Instance = new AlnotorApiInteropStatics();
        }
        protected override Object CreateInteropObject() {
            Object result = new Api();
            Log.Write(result.GetType().FullName + ": " + ((Api)result).Version);
            // The handlers are static methods on static events, so they hold no reference to this
            // instance.
            RfidReader.Static_TagRead += StaticEvents_TagRead;
            RfidReader.Static_TagChanged += StaticEvents_TagChanged;
            RfidReader.Static_TagWrite += StaticEvents_TagWrite;
            RfidReader.Static_LookupTagsEnded += StaticEvents_LookupTagsEnded;
            RfidReader.ReaderFound += RfidReader_ReaderFound;
            RfidReader.Static_StatusChanged += StaticEvents_ReaderStatusChanged;
            return result;
        }
        protected override void DisposeImpl() {
            // Object is null if the interop object was never created; DisconnectAllReaders is then
            // skipped. Otherwise it is called late-bound through reflection.
            if (Object != null) {
                InvokeMember("DisconnectAllReaders", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.InvokeMethod, null, Object, null, null, null, null);
            }
        }
        protected override void InitImpl() {}
        protected override void DoneImpl() {}
        /// <summary>
        /// Shared wrapper for every event: t holds the actual ExternalEvent call and runs only when
        /// 1C has supplied an AsyncEvent sink.
        /// </summary>
        protected static void StaticEvents_Handler(String eventName, System.Threading.ThreadStart t) {
            if (Api.Static_DetailedLog) {
                Log.Write(eventName + " event");
            }
            if (_1C.Application.AsyncEvent == null) {
                if (Api.Static_DetailedLog) {
                    Log.Write("Application.AsyncEvent is null!");
                }
                return;
            }
            // Locking on the sink keeps events raised at the same time from calling ExternalEvent
            // concurrently.
            lock (_1C.Application.AsyncEvent) {
                try {
                    t();
                } catch (Exception ex) {
                    Log.Write("_1C.Application.AsyncEvent.ExternalEvent", ex);
                }
            }
        }
        protected static void StaticEvents_ReaderStatusChanged(String readerUrl) {
            StaticEvents_Handler("ReaderStatusChanged", delegate() {
                _1C.Application.AsyncEvent.ExternalEvent("JallazaLink", "ИзменениеСтатусаСчитывателя", readerUrl);
            });
        }
        protected static void StaticEvents_TagRead(Object sender, RfidReadEventArgs e) {
            StaticEvents_Handler("TagRead", delegate() {
                // Sends one external event per tag, not one per batch.
                foreach (RfidTag tag in e.Tags) {
                    if (Api.Static_DetailedLog) {
                        Log.Write("TagRead: " + tag.TagId);
                    }
                    // Builds optional prefixes joined by '@'. For example, command Id 5, reader R1
                    // and tag E200 give "5@R1@E200". With no command and no reader, the data is
                    // just "E200".
                    StringBuilder sb = new StringBuilder();
                    if (tag.Command != null) {
                        sb.Append(tag.Command.Id).Append('@');
                    }
                    if (tag.ReaderUrl != null) {
                        sb.Append(tag.ReaderUrl).Append('@');
                    }
                    sb.Append(tag.TagId);
                    _1C.Application.AsyncEvent.ExternalEvent("JallazaLink", "Чтение", sb.ToString());
                }
            });
        }
        protected static void StaticEvents_TagChanged(Object sender, RfidTagChangedEventArgs e) {
            StaticEvents_Handler("TagRead", delegate() {
                foreach (RfidTag tag in e.Tags) {
                    if (Api.Static_DetailedLog) {
                        Log.Write("TagRead: " + tag.TagId);
                    }
                    StringBuilder sb = new StringBuilder();
                    if (tag.Command != null) {
                        sb.Append(tag.Command.Id).Append('@');
                    }
                    if (tag.ReaderUrl != null) {
                        sb.Append(tag.ReaderUrl).Append('@');
                    }
                    sb.Append(tag.TagId);
                    _1C.Application.AsyncEvent.ExternalEvent("JallazaLink", "Чтение", sb.ToString());
                }
            });
        }
        protected static void StaticEvents_LookupTagsEnded(Object sender, LookupTagsEndedEventArgs e) {
            StaticEvents_Handler("LookupTagsEnded", delegate() {
                // If the sender is not an RfidReader, url becomes empty and the data carries only
                // the end-kind prefix.
                RfidReader reader = sender as RfidReader;
                String url = reader == null ? "" : reader.Url;
                String eventName;
                // Any end type other than TimeElapsed and Halted falls through to the third
                // prefix.
                if (e.Type == LookupTagsEndType.TimeElapsed) {
                    eventName = "ИстеклоВремя@";
                } else if (e.Type == LookupTagsEndType.Halted) {
                    eventName = "Оборвано@";
                } else {
                    eventName = "Исключение@";
                }
                if (Api.Static_DetailedLog) {
                    Log.Write("LookupTagsEnded: url=«" + url + "»");
                }
                // Each prefix already ends in '@', so reader R1 after a halt gives "Оборвано@R1".
                _1C.Application.AsyncEvent.ExternalEvent("JallazaLink", "ЧтениеОкончено", eventName + url);
            });
        }
        protected static void StaticEvents_TagWrite(Object sender, RfidWriteEventArgs e) {
            StaticEvents_Handler("TagWrite", delegate() {
                // A char added to a string yields a string here, so old id A1 and new id B2 give
                // "A1@B2".
                String data = e.OldTagId + '@' + e.NewTagId;
                if (Api.Static_DetailedLog) {
                    Log.Write("TagWrite: " + data);
                }
                _1C.Application.AsyncEvent.ExternalEvent("JallazaLink", "Запись", data);
            });
        }
        /// <summary>
        /// The type is fully qualified because the class name MelleVia hides the MelleVia namespace
        /// inside this class.
        /// </summary>
        protected static void RfidReader_ReaderFound(global::MelleVia.RfidReader reader) {
            StaticEvents_Handler("ReaderFound", delegate() {
                if (Api.Static_DetailedLog) {
                    Log.Write("ReaderFound: url=«" + reader.Url + "»");
                }
                _1C.Application.AsyncEvent.ExternalEvent("JallazaLink", "НайденСчитыватель", reader.Url);
            });
        }
    }
}
