/*
 * Declares a logging contract whose three Write overloads accept text, an exception, or both.
 */
namespace Alnotor.Connectivity
{

    /// <summary>
    /// Интерфейс общего лога
    /// </summary>
    public interface ILog
    {
        void Write(string text);
        void Write(string additionText, System.Exception exp);
        void Write(System.Exception exp);
    }
}
