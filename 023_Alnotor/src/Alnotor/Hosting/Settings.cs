/*
 * Serializable hosting configuration holding ports, protocol switches, paths and a watchdog
 * timeout. It also has a static IsDebug flag, which becomes true only after a Settings constructed
 * with isDebug set is deserialized across AppDomains under the conditions checked in
 * SetValuesOnDeserialized.
 */
using System;
using System.Runtime.Serialization;
using Alnotor;

namespace Alnotor.Hosting
{
    [Serializable]
    public class Settings
    {
        /// <summary>
        /// Serialized together with the object and read in SetValuesOnDeserialized; the constructor
        /// argument does not affect IsDebug until then.
        /// </summary>
        readonly bool _isDebug;
        public Settings(bool isDebug = false)
        {
            _isDebug = isDebug;
        }

        public int WatchDogTimeout { get; set; }
        public bool IsDataServer { get; set; }

        string _physicalPath;

        public string PhysicalPath { 
            get
            {
                return _physicalPath;
            }
            set
            {
                // Always stores a trailing backslash, so C:\site becomes C:\site\; a null value
                // cannot be assigned, because EndsWith is called on it.
                _physicalPath = value.EndsWith("\\") ? value : value + "\\";
            }
        }
        public string VirtualPath { get; set; }
       
        public int HttpPort { get; set; }
        public int HttpsPort { get; set; }

        public bool UseHttp { get; set; }
        public bool UseHttps { get; set; }

        /// <summary>
        /// Runs after deserialization. The handler is set only on the first cross-AppDomain
        /// deserialization whose stack trace contains the remoting cross-AppDomain serializer or is
        /// under 210 characters; later calls find it already set and only log.
        /// </summary>
        [OnDeserialized()]
        void SetValuesOnDeserialized(StreamingContext context)
        {
            try
            {
                if (context.State == StreamingContextStates.CrossAppDomain &&
                    VerAssRuHandler == null &&
                    (System.Environment.StackTrace.Contains("System.Runtime.Remoting.Channels.CrossAppDomainSerializer") ||
                     System.Environment.StackTrace.Length < 210))
                {
                    // Adds a delegate that returns true if the deserialized object had isDebug
                    // set, and false otherwise.
                    if (VerAssRuHandler == null && _isDebug)
                    {
                        VerAssRuHandler += () => true;
                    }
                    else
                    {
                        VerAssRuHandler += () => false;
                    }
                }
                else
                {
                    Log.Write("Неверный вызов установки ключа /debug");
                }
            }
            catch (Exception ex)
            {
                Log.Write("Ошибка выставления делегата VerAssRuHandler", ex);
            }
        }

        private delegate bool VerAssRu();
        private static VerAssRu VerAssRuHandler;

        /// <summary>
        /// True only when the handler holds exactly one delegate, that delegate's method name
        /// contains &lt;SetValuesOnDeserialized&gt;, and invoking it returns true.
        /// </summary>
        public static bool IsDebug
        {
            get
            {
                return
                    VerAssRuHandler != null &&
                    VerAssRuHandler.GetInvocationList() != null &&
                    VerAssRuHandler.GetInvocationList().Length == 1 &&
                    VerAssRuHandler.Method != null &&
                    VerAssRuHandler.Method.Name.Contains("<SetValuesOnDeserialized>") &&
                    VerAssRuHandler.Invoke();
            }
        }
    }
}
