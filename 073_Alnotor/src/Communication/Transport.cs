using System;
using System.Net;

namespace Alnotor.Communication
{
    public static class Pipeline
    {
        /// <summary>
        /// Create transport pipeline chain
        /// </summary>
        public static IChannel CreateChannel(ISerializer serializer, ITransport transport, params ITransform[] arrTransforms)
        {
            return Channel.Create(serializer, transport, arrTransforms);
        }

        internal static readonly ITransform TRANSFORM_STRING_TO_BYTEARRAY = new TransformStringToByteArray();
        internal static readonly ITransform TRANSFORM_BYTEARRAY_TO_STRING = new TransformByteArrayToString();
    }

    /// <summary>
    /// Message transformers
    /// </summary>
    public static class Transform
    {
        public enum Type
        {
            ByteArrayToString,
            StringToByteArray,
        }

        public static ITransform Create(Type type)
        {
            switch (type)
            {
                case Type.ByteArrayToString:
                    return new TransformByteArrayToString();

                case Type.StringToByteArray:
                    return new TransformStringToByteArray();

                default:
                    return null;
            }
        }
    }

    /// <summary>
    /// Message serializers
    /// </summary>
    public static class Serializer
    {
        public enum Type
        {
            Xml,
            Json,
            Binary,
        }

        public static ISerializer Create(Type type)
        {
            switch (type)
            {
                case Type.Xml:
                    return new XmlSerializer();

                case Type.Binary:
                    return new BinarySerializer();

                case Type.Json:
                default:
                    return null;
            }
        }
    }

    /// <summary>
    /// Message transports
    /// </summary>
    public static class Transport
    {
        public enum Type
        {
            Pipe,
            MessageQueue,
            Tcp,
            Udp,
        }

        public enum Side
        {
            Server,
            Client,
        }

        public static ITransport Create(Type type, Side side, IEndpoint endpoint)
        {
            if (type == Type.Tcp)
            {
                switch (side)
                {
                    case Side.Server:
                        return new TransportTcpServer(endpoint);

                    case Side.Client:
                        return new TransportTcpClient(endpoint);

                    default:
                        return null;
                }
            }

            return null;
        }
    }

    /// <summary>
    /// TCP endpoint
    /// </summary>
    public class EndpointTcp : IEndpoint
    {
        private IPEndPoint _iep;

        public IPEndPoint IPEndPoint
        {
            get { return _iep; }
        }

        public EndpointTcp(string strHostname, int nPort)
        {
            IPHostEntry hostEntry = Dns.GetHostEntry(strHostname);
            _iep = new IPEndPoint(hostEntry.AddressList[0], nPort);
        }

        public EndpointTcp(IPAddress ipa, int nPort)
        {
            _iep = new IPEndPoint(ipa, nPort);
        }

        public EndpointTcp(IPEndPoint iep)
        {
            _iep = iep;
        }
    }

    /// <summary>
    /// Message queue endpoint
    /// </summary>
    public class EndpointMessageQueue : IEndpoint
    {
        private string _strMachineName;
        private string _strPath;

        public string Name
        {
            get { return string.Format("{0}\\{1}", _strMachineName, _strPath); }
        }

        public EndpointMessageQueue(string strPath) : this(".", strPath)
        {
        }

        public EndpointMessageQueue(string strMachineName, string strPath)
        {
            _strMachineName = strMachineName;
            _strPath = strPath;
        }
    }
}
