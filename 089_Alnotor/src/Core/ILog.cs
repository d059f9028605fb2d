namespace Alnotor.Core
{
    /// <summary>
    /// The log an application hands its parts (ApplicationBase.Log, the KIZ database's migration steps, the CydaLix add-in's
    /// exchange service).
    /// </summary>
    public interface ILog
    {
        void Write(string text);
        void Write(System.Exception exp);
        void Write(string pattern, params object[] args);
        void Write(string additionText, System.Exception exp);
        void Write(string additionText, Log.LogType logType);
        void Write(string additionText, System.Exception exp, Log.LogType logType);
        void WriteByteArray(string strName, byte[] bArray);
    }
}
