/*
 * An exception carrying a message and optionally an inner cause, with no members of its own.
 */
using System;

namespace Alnotor.Infrastructure
{
   
    public class SaveSettingsProxyCacheException : Exception
    {
        public SaveSettingsProxyCacheException(string message) : base (message)
        { }

        public SaveSettingsProxyCacheException(string message, Exception ex) : base(message, ex)
        { }

    }

}
