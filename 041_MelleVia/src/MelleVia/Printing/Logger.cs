/*
 * Lazily created shared ILogger whose two Write overloads forward to AppLog unchanged.
 */
using System;

namespace MelleVia.Printing
{
    public class Logger : ILogger
    {
        private static Logger _instance;
        /// <summary>
        /// Created on first access and reused after that. The settings source's Init passes this
        /// instance to its storage.
        /// </summary>
        public static Logger Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new Logger();
                }

                return _instance;
            }
        }

        public void Write(string text, Exception exception)
        {
            AppLog.Write(text, exception);
        }

        public void Write(string msg)
        {
            AppLog.Write(msg);
        }
    }

}
