/*
 * Builds an NF command, with a nested protocol enum whose UDP and TCP values are sent as 0 and 1.
 */
using System.Collections.Generic;

namespace MelleVia.Printing.PPLE.Commands
{
    public class NF_CONFIGURING_NETWORK_FEEDBACK_PARAMETERS : PPLECommand
    {
        public enum CommunicationProtocol
        {
            UDP = 0,
            TCP = 1
        }



        public NF_CONFIGURING_NETWORK_FEEDBACK_PARAMETERS()
        {
            Name = "NF";
        }
        public NF_CONFIGURING_NETWORK_FEEDBACK_PARAMETERS(string name, string sourceString) 
        {
            Name = name;
            SourceString = sourceString;
        }

        public NF_CONFIGURING_NETWORK_FEEDBACK_PARAMETERS(int port, string ip, CommunicationProtocol protocol) : this()
        {
            // Parameters go in the fixed order port, ip, protocol number; e.g. port 9100 with TCP
            // yields "9100", the ip text as given, then "1".
            StringParameters.AddRange(new string[] { port.ToString(), ip, ((int)protocol).ToString() });
        }
    }
}
