using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Alnotor.Connectivity
{
    /// <summary>
    /// Derives from KnownException, so code that catches KnownException also receives access
    /// errors.
    /// </summary>
    [Serializable]
    public class AccessException : KnownException
    {
        public AccessException(string message)
            : base(message) { }

        /// <summary>
        /// Deserialization constructor, needed for the exception to cross a remoting or
        /// serialization boundary.
        /// </summary>
        protected AccessException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
    }

    [Serializable]
    public class ArgumentsException : KnownException
    {
        public ArgumentsException(string message)
            : base(message) { }

        protected ArgumentsException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }

        /// <summary>
        /// The parameter name is appended to the message text. For example, ("Bad value.", "qty")
        /// gives "Bad value.  Параметр: qty.".
        /// </summary>
        public ArgumentsException(string message, string parameter) : base(string.Format("{0}  Параметр: {1}.", message, parameter)) { }
    }

    [Serializable]
    public class AuthenticationException : Exception
    {
        public AuthenticationException(string message)
            : base(message) { }

        protected AuthenticationException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
    }

    /// <summary>
    /// Если исключение возникло на сервере, то нужно выбросить exception этого типа.
    /// Если нужно передать детализированную информацию, то можно перехватить исключение ДО вызова Event, обработать и выбросить исключение из Event
    /// Одна из целей - не давать обрабатывать ошибку в двух разных местах (не обрабатывать exception дважды)
    /// </summary>
    [Serializable]
    public class DatabaseException : Exception
    {
        public DatabaseException(string message)
            : base(message) { }

        protected DatabaseException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
    }

    /// <summary>
    /// If an exception has occured on the server than we need to throw this typed exception.
    /// In the case when we need to send a detailed information we can intercept the exception BEFORE the Event is called, handle the error and throw an exception from the corresponding Event.
    /// One of goals - not to handle the error in two places (not handling the exception twice)
    /// </summary>
    [Serializable]
    public class KnownException : Exception
    {
        /// <summary>
        /// Base type for the typed server exceptions. Catching it covers AccessException,
        /// ArgumentsException and ServerEventException.
        /// </summary>
        public KnownException(string message)
            : base(message) { }

        public KnownException(string message, Exception innerException)
            : base(message, innerException) { }

        /// <summary>
        /// Deserialization constructor that the derived serializable exceptions chain to.
        /// </summary>
        protected KnownException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
    }
}
