using System;
using System.IO;

namespace Alnotor.Core
{
    /// <summary>
    /// One application (a driver, an add-in): its name and version, the folder of its settings
    /// (%ProgramData%\Alnotor\&lt;AppName&gt;) and its log, which goes to the common Alnotor.Log.
    /// </summary>
    public abstract class ApplicationBase<T> where T : ApplicationBase<T>, new()
    {
        static readonly Lazy<T> instance = new Lazy<T>(() => new T());
        public static T Instance { get { return instance.Value; } }

        public abstract string AppName { get; }
        public abstract string Version { get; }

        readonly ILog log = new CommonLog();
        public ILog Log { get { return log; } }

        public string DataFolder
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Alnotor", AppName);
            }
        }

        class CommonLog : ILog
        {
            public void Write(string text) { Alnotor.Log.Write(text); }
            public void Write(Exception exp) { Alnotor.Log.Write(exp); }
            public void Write(string pattern, params object[] args) { Alnotor.Log.Write(string.Format(pattern, args)); }
            public void Write(string additionText, Exception exp) { Alnotor.Log.Write(additionText, exp); }
            public void Write(string additionText, Alnotor.Log.LogType logType) { Alnotor.Log.Write(additionText, logType); }
            public void Write(string additionText, Exception exp, Alnotor.Log.LogType logType) { Alnotor.Log.Write(additionText, exp, logType); }
            public void WriteByteArray(string strName, byte[] bArray) { Alnotor.Log.WriteByteArray(strName, bArray); }
        }
    }
}
