/*
 * Within namespace MotoSDL, Console.WriteLine resolves here, so formatted text goes to
 * Alnotor.Log.Write.
 */
using System;

namespace MotoSDL
{
    public static class Console
    {
        public static void WriteLine(string strFormat, params object[] arrParams)
        {
            string formatted = string.Format(strFormat, arrParams);
            Alnotor.Log.Write(formatted);
        }
    }
}
