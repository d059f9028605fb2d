/*
 * Forwards log messages, prefixed with "Cassini. ", to a log object supplied at run time, finding
 * its Write methods by reflection. Init must be called first: until then, or when the object has
 * no matching methods, every write does nothing. Any exception raised while writing is swallowed,
 * so logging never reaches the caller.
 */
using System;
using System.Text;
using System.Reflection;

namespace Alnotor.Hosting
{
    /// <summary>
    /// Singleton.
    /// </summary>
    public class CassiniLog : ICassiniLog
    {
        /// <summary>
        /// Target log object; null means not initialized.
        /// </summary>
        private object _logI;
        private static CassiniLog _instance;
        private MethodInfo _writeMi, _writeExMi;
        private bool _writeBufferSoap = true;

        private CassiniLog() { }

        public static CassiniLog Instance
        {
            // Created on first access.
            get { if (_instance == null) _instance = new CassiniLog(); return _instance; }
        }

        public bool IsInited{get{return _logI != null;}}

        public void Init(object log)
        {
            _logI = log;
            // Methods are looked up again on every Init, so passing null clears them.
            InitMethods();
        }

        private void InitMethods()
        {
            if (_logI == null)
            {
                _writeMi = null; _writeExMi = null;
                return;
            }
            // Exact parameter-type match; GetMethod returns null when no such public instance
            // method exists, which turns Write into a no-op.
            _writeMi = _logI.GetType().GetMethod("Write", BindingFlags.Instance | BindingFlags.Public, null, new Type[] {typeof(String)}, null);
            _writeExMi = _logI.GetType().GetMethod("Write", BindingFlags.Instance | BindingFlags.Public, null, new Type[] { typeof(String), typeof(Exception) }, null);
        }

        public void Write(String message)
        {
            try { if (_writeMi != null) _writeMi.Invoke(_logI, new object[] { "Cassini. " + message }); }
            catch { }
        }

        public void Write(String message, Exception ex)
        {
            try { if (_writeExMi != null) _writeExMi.Invoke(_logI, new object[] { "Cassini. " + message, ex }); }
            catch { }
        }

        public void WriteBufferSoap(String preamble, byte[] data)
        {
            try
            {
                // Skips decoding the buffer when there is no single-argument writer or the flag is
                // off.
                if (_writeMi == null || !_writeBufferSoap) return;
                // For example, preamble "Req: " and the UTF-8 bytes of "abc" log "Cassini. Req:
                // abc". Null data makes GetString throw, and the catch below absorbs it.
                Write(preamble + Encoding.UTF8.GetString(data));
            }
            catch { }
        }

    }

    public interface ICassiniLog
    {
        void Write(String message);
        void Write(String message, Exception ex);
    }
}
