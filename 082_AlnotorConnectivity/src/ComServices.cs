/*
 * Creates a late-bound COM object from its ProgID and turns each failed step into an argument
 * exception, so callers get a typed error instead of a null.
 */
namespace Alnotor.Connectivity
{
    using System;

    /// <summary>
    /// Provides additional methods for working with COM objects.
    /// </summary>
    public sealed class ComServices
    {
        /// <summary>
        /// Creates COM instance.
        /// </summary>
        /// <param name="progId">Com object ProgID.</param>
        /// <returns>General type object instance.</returns>
        public static object CreateComInstance(string progId)
        {
            if (progId == null)
            {
                throw new ArgumentNullException("progId");
            }

            // GetTypeFromProgID returns null rather than throwing when the ProgID is not
            // registered, and the next check turns that null into ArgumentException.
            var t = Type.GetTypeFromProgID(progId);
            if (t == null)
            {
                throw new ArgumentException(string.Format("Cannot obtaing COM type '{0}'.", progId), "progId");
            }

            var res = Activator.CreateInstance(t);
            if (res == null)
            {
                throw new ArgumentException(string.Format("Cannot create COM instance. ProgId = {0}.", progId), "progId");
            }

            return res;                        
        }
    }
}
