using System;


using MultiLang;


namespace Alnotor.Win
{
    public class Utils
    {
        /// <summary>
        /// Check if application run to RDP session
        /// </summary>
        /// <returns></returns>
        public static bool IsRDPSession()
        {
            return System.Windows.Forms.SystemInformation.TerminalServerSession;
        }

        /// <summary>
        /// Get RDP client name from environment
        /// </summary>
        /// <returns></returns>
        public static string GetClientMachineName()
        {
            // CLIENTNAME is set inside a remote desktop session. Without it, the local machine
            // name is returned.
            if (System.Environment.GetEnvironmentVariable("CLIENTNAME") == null)
            {
                return System.Environment.MachineName;
            }
            else
            {
                return System.Environment.GetEnvironmentVariable("CLIENTNAME");
            }
        }


    }

}
