/*
 * Carries an error message plus the name of the operation that failed; the single-argument
 * constructor sets OperationName to an empty string.
 */
using System.Xml.Serialization;

namespace Alnotor.Connectivity
{
    /// <summary>
    /// Исключение уровня клиент-сервер
    /// </summary>
    public class ServerEventException : KnownException
    {
        public ServerEventException(string error, string opName) : base(error) {
            this.OperationName = opName;
        }

        public ServerEventException(string error)
            : this(error, "") { }
        
        public string OperationName
        {
            get;
        }
    }
}
