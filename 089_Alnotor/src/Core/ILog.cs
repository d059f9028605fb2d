namespace Alnotor.Core
{
    /// <summary>
    /// The log an application hands its parts (ApplicationBase.Log, the KIZ database's migration steps).
    /// </summary>
    public interface ILog
    {
        void Write(string text);
        void Write(System.Exception exp);
        void Write(string additionText, System.Exception exp);
    }
}
