using System;
using System.Net;

namespace Alnotor.Communication
{
    /// <summary>
    /// The class implements the Endpoint interface for TCP communications
    /// </summary>
    public class EndpointTcp : IEndpoint
    {
        /// <summary>
        /// Set once by a constructor and never changed after, so the endpoint is fixed for the life
        /// of the object.
        /// </summary>
        private IPEndPoint _iep;

        /// <summary>
        /// Get the internal IPEndPoint
        /// </summary>
        public IPEndPoint IPEndPoint
        {
            get { return _iep; }
        }

        /// <summary>
        /// Initialize the EndpointTcp object with the given data
        /// </summary>
        /// <param name="strHostname">Hostname of the local or remote machine</param>
        /// <param name="nPort">TCP port to connect</param>
        public EndpointTcp(String strHostname, int nPort)
        {
            // Name resolution runs in the constructor, so creating the endpoint can block on DNS
            // and throws if the host cannot be resolved.
            IPHostEntry iphe = Dns.GetHostEntry(strHostname);
            // Only the first resolved address is used; a host with several addresses is always
            // reached through that one.
            _iep = new IPEndPoint(iphe.AddressList[0], nPort);
        }

        /// <summary>
        /// Initialize the EndpointTcp object with the given data
        /// </summary>
        /// <param name="ipa">IP Address object of the local or remote machine</param>
        /// <param name="nPort">TCP port to connect</param>
        public EndpointTcp(IPAddress ipa, int nPort)
        {
            _iep = new IPEndPoint(ipa, nPort);
        }

        /// <summary>
        /// Initialize the EndpointTcp object with the given data
        /// </summary>
        /// <param name="iep">IPEndPoint object</param>
        public EndpointTcp(IPEndPoint iep)
        {
            // The IPEndPoint is stored as the same reference, so later changes made by the caller
            // to it show through here.
            _iep = iep;
        }
    }

    /// <summary>
    /// The class implements the Endpoint interface for the message queue communications
    /// </summary>
    public class EndpointMessageQueue : IEndpoint
    {
        /// <summary>
        /// Internal representation of the name of the Endpoint
        /// </summary>
        public string Name
        {
            // Machine and path are joined with a backslash; the default machine "." with path
            // "orders" gives ".\orders".
            get { return String.Format(@"{0}\{1}", _strMachineName, _strPath); }
        }

        /// <summary>
        /// Neither field is checked, so a null machine or path shows up as an empty part in Name.
        /// </summary>
        private String _strMachineName;
        private String _strPath;

        /// <summary>
        /// Create the EndpointMessageQueue object with the given queue name (and current machine)
        /// </summary>
        /// <param name="strPath">Path to the message queue</param>
        public EndpointMessageQueue(String strPath)
            : this(".", strPath)
        {
        }

        /// <summary>
        /// Create the EndpointMessageQueue object with the given queue name and machine name
        /// </summary>
        /// <param name="strMachineName">Net name of the machine with the queue</param>
        /// <param name="strPath">Path to the message queue</param>
        public EndpointMessageQueue(String strMachineName, String strPath)
        {
            // A path given alone through the one-argument constructor gets "." as the machine
            // name.
            _strMachineName = strMachineName;
            _strPath = strPath;
        }
    }
}
