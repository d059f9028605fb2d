/*
 * Sits at the head of a node chain: outgoing objects become transport traffic, and incoming
 * messages are dispatched to registered callbacks. Create links the channel, an optional
 * serializer, any transforms needed and the transport through Next and Prev, matching each node's
 * output type to the next node's input type. Incoming data reaches Out, where a NetworkMessage is
 * looked up in the command-to-callbacks dictionary kept by RegisterMessage and UnregisterMessage.
 * The transport's connection events are raised again as the channel's own events, and Activate and
 * Deactivate go straight to the transport.
 */
using System;
using System.Collections.Generic;
using Alnotor.Network;
using System.Runtime.CompilerServices;

namespace Alnotor.Communication
{
    /// <summary>
    /// Represents a class that provides a communication channel.
    /// </summary>
    public class Channel : Node, IChannel
    {
        /// <summary>
        /// The type of incoming data.
        /// </summary>
        private static readonly Type TYPE_IN = typeof(object);
        /// <summary>
        /// The type of outgoing data.
        /// </summary>
        private static readonly Type TYPE_OUT = typeof(object);

        #region Members

        /// <summary>
        /// The GUID of the node.
        /// </summary>
        private static readonly Guid ID = new Guid("{D59A0A0B-6DCE-4F51-8E9F-7787EA839C8B}");

        /// <summary>
        /// The serialization protocol.
        /// </summary>
        private ISerializer _serializer;
        /// <summary>
        /// The transport protocol.
        /// </summary>
        private ITransport _transport;
        /// <summary>
        /// The list of transformations before serializing.
        /// </summary>
        private LinkedList<INode> _listBeforeSerializer;
        /// <summary>
        /// The list of transformations before transferring.
        /// </summary>
        private LinkedList<INode> _listBeforeTransport;

        /// <summary>
        /// Gets the GUID of the node.
        /// </summary>
        public override Guid Id
        {
            get { return ID; }
        }

        /// <summary>
        /// Gets the boolean value indicating two-way data passing or not.
        /// </summary>
        public override bool IsTwoWay
        {
            get { return false; }
        }

        /// <summary>
        /// Gets the boolean value indicating connection status or not.
        /// </summary>
        public bool IsConnected
        {
            get
            {
                // The value comes from the transport; the channel keeps no connection state of its
                // own.
                return _transport != null &&
                    _transport.IsConnected;
            }
        }

        /// <summary>
        /// Occurred on connection.
        /// </summary>
        public event OnConnectCallback OnConnect;
        /// <summary>
        /// Occurred on disconnection.
        /// </summary>
        public event OnDisconnectCallback OnDisconnect;

        /// <summary>
        /// The dictionary of network callbacks by the message commands.
        /// </summary>
        private Dictionary<MessageCommand, List<MessageCallback>> _dictCallbacks =
                        new Dictionary<MessageCommand, List<MessageCallback>>();

        #endregion

        #region Create

        /// <summary>
        /// Creates a communication channel.
        /// </summary>
        /// <param name="serializer"></param>
        /// <param name="transport"></param>
        /// <param name="arrTransforms"></param>
        /// <returns></returns>
        public static IChannel Create(ISerializer serializer, ITransport transport, params ITransform[] arrTransforms)
        {
            // The constructor subscribes to transport events, so transport must be non-null before
            // any type matching takes place.
            Channel channel = new Channel(serializer, transport);

            // Direct links without transforms are tried first. Medium types are compared with ==,
            // so they must be exactly the same Type; a byte[] output does not match an object
            // input.
            if (serializer == null)
            {
                if (channel.OutMediumType == transport.InMediumType)
                {
                    channel.Next = transport;
                    transport.Prev = channel;

                    return channel;
                }
            }
            else
            {
                if (channel.OutMediumType == serializer.InMediumType &&
                    serializer.OutMediumType == transport.InMediumType)
                {
                    channel.Next = serializer;
                    serializer.Prev = channel;

                    serializer.Next = transport;
                    transport.Prev = serializer;

                    return channel;
                }
            }

            // When the direct layout fails, the built-in string-to-byte[] and byte[]-to-string
            // transforms join the candidate pool.
            ITransform stringToByteArray = Transform.Create(Transform.Type.StringToByteArray);
            ITransform byteArrayToString = Transform.Create(Transform.Type.ByteArrayToString);

            foreach (ITransform transform in arrTransforms)
            {
                // == on interface references compares identity, so a built-in is left out only
                // when that same instance was passed in arrTransforms.
                if (transform == stringToByteArray)
                    stringToByteArray = null;
                if (transform == byteArrayToString)
                    byteArrayToString = null;
            }

            // The caller's transforms come first in the pool, so the search tries them before the
            // built-ins.
            List<INode> listTransforms = new List<INode>(arrTransforms);
            if (stringToByteArray != null)
                listTransforms.Add(stringToByteArray);
            if (byteArrayToString != null)
                listTransforms.Add(byteArrayToString);

            bool fResult;
            if (serializer == null)
            {
                fResult = CreateConnection(channel, transport, listTransforms);
            }
            else
            {
                // Example: a serializer takes object and produces string, and the transport takes
                // byte[]. The channel's object output matches the serializer directly, and the
                // search from serializer to transport finds a transform from string to byte[],
                // linking serializer, transform and transport.
                if (channel.OutMediumType == serializer.InMediumType)
                {
                    fResult = CreateConnection(serializer, transport, listTransforms);
                    if (fResult)
                    {
                        channel.Next = serializer;
                        serializer.Prev = channel;
                    }
                }
                else
                {
                    // Both searches start from the full pool, each on its own copy.
                    fResult = CreateConnection(channel, serializer, listTransforms);
                    fResult = CreateConnection(serializer, transport, listTransforms);
                }
            }

            // A null result tells the caller that no type-compatible path was found.
            if (fResult)
                return channel;

            return null;
        }

        /// <summary>
        /// Gets nodes with suitable types of incoming data.
        /// </summary>
        /// <param name="nodeIn">The node.</param>
        /// <param name="listInput">The list of input nodes.</param>
        /// <returns></returns>
        private static List<INode> GetGoods(INode nodeIn, List<INode> listInput)
        {
            // GetGoods and CanConnect apply the same filter: transforms whose input type equals
            // nodeIn's output type.
            List<INode> listGoods = new List<INode>();

            foreach (INode node in listInput)
            {
                if (nodeIn.OutMediumType == node.InMediumType)
                    listGoods.Add(node);
            }

            return listGoods;
        }

        /// <summary>
        /// Returns the ending node.
        /// </summary>
        /// <param name="listInput">The list of input nodes.</param>
        /// <param name="nodeOut">The node that gets information from a node.</param>
        /// <returns></returns>
        private static INode IsEndNodeReached(List<INode> listInput, INode nodeOut)
        {
            // Returns the first candidate whose output matches nodeOut's input, that is, one
            // transform that bridges the gap; list order decides between several.
            foreach (INode node in listInput)
            {
                if (node.OutMediumType == nodeOut.InMediumType)
                {
                    return node;
                }
            }

            return null;
        }

        /// <summary>
        /// Enumerates nodes that accept the output data type of the node.
        /// </summary>
        /// <param name="nodeIn">The node.</param>
        /// <param name="listInput">The list of input nodes.</param>
        /// <returns></returns>
        private static IEnumerable<INode> CanConnect(INode nodeIn, List<INode> listInput)
        {
            // This is lazy, but safe: the recursion works on copies of the list, so listWork is
            // never changed while it is being enumerated.
            foreach (INode node in listInput)
            {
                if (nodeIn.OutMediumType == node.InMediumType)
                    yield return node;
            }
        }

        /// <summary>
        /// Creates a connection.
        /// </summary>
        /// <param name="nodeIn">The node that sends data.</param>
        /// <param name="nodeOut">The node that receives data.</param>
        /// <param name="listInput">The list of input nodes.</param>
        /// <returns></returns>
        private static bool CreateConnection(INode nodeIn, INode nodeOut, List<INode> listInput)
        {
            // Depth-first search for a chain of at least one transform from nodeIn to nodeOut.
            // Each level works on a copy, so a failed branch leaves the caller's pool unchanged.
            List<INode> listWork = new List<INode>(listInput);

            // The one-hop case is checked first: a transform that takes nodeIn's output and
            // produces nodeOut's input ends the search.
            INode nodeLast = IsEndNodeReached(GetGoods(nodeIn, listWork), nodeOut);
            if (nodeLast == null)
            {
                foreach (INode node in CanConnect(nodeIn, listWork))
                {
                    List<INode> listRest = new List<INode>(listWork);
                    // The chosen transform is removed from the remaining pool, so a path never
                    // uses the same transform twice, and this also keeps the recursion finite.
                    listRest.Remove(node);
                    if (CreateConnection(node, nodeOut, listRest))
                    {
                        // Links are set while the recursion unwinds, so only nodes on the
                        // successful path get their Next and Prev changed.
                        nodeIn.Next = node;
                        node.Prev = nodeIn;
                        return true;
                    }
                }
            }
            else
            {
                nodeIn.Next = nodeLast;
                nodeLast.Prev = nodeIn;

                nodeLast.Next = nodeOut;
                nodeOut.Prev = nodeLast;

                return true;
            }

            // Reached when no transform fits or every branch has failed.
            return false;
        }

        #endregion

        #region Initialization

        /// <summary>
        /// "Initializes a newly created Node."
        /// </summary>
        /// <param name="serializer">The serialization protocol.</param>
        /// <param name="transport">The transport protocol.</param>
        private Channel(ISerializer serializer, ITransport transport)
            : this(serializer, transport, null, null)
        {   }

        /// <summary>
        /// "Initializes a newly created Node."
        /// </summary>
        /// <param name="serializer">The serialization protocol.</param>
        /// <param name="transport">The transport protocol.</param>
        /// <param name="listBeforeSerializer">If serializer equal null is a list of transforms.</param>
        /// <param name="listBeforeTransport">If serializer not equal null is a list of transforms.</param>
        private Channel(ISerializer serializer, ITransport transport, LinkedList<INode> listBeforeSerializer, LinkedList<INode> listBeforeTransport)
            : base(TYPE_IN, TYPE_OUT)
        {
            _serializer = serializer;
            _transport = transport;
            _listBeforeSerializer = listBeforeSerializer;
            _listBeforeTransport = listBeforeTransport;

            // The channel passes on the transport's connect and disconnect events through the two
            // handlers below.
            _transport.OnConnect += new OnConnectCallback(_transport_OnConnect);
            _transport.OnDisconnect += new OnDisconnectCallback(_transport_OnDisconnect);
        }

        /// <summary>
        /// Handles the OnDisconnect event of the _transport control.
        /// </summary>
        /// <returns></returns>
        private bool _transport_OnDisconnect()
        {
            // Returns false when the channel's OnDisconnect has no subscribers; otherwise it
            // returns the last handler's value.
            if (OnDisconnect != null)
                return OnDisconnect();

            return false;
        }

        /// <summary>
        /// Handles the OnConnect event of the _transport control.
        /// </summary>
        /// <returns></returns>
        private bool _transport_OnConnect()
        {
            // Returns false when the channel's OnConnect has no subscribers. An event call returns
            // its last handler's value, so when the channel is the transport's only subscriber
            // this value becomes TransportTcpClient.Activate's result.
            if (OnConnect != null)
                return OnConnect();

            return false;
        }

        /// <summary>
        /// Sets up List of transformations.
        /// </summary>
        /// <param name="listBeforeSerializer">The list of transformations before serializing.</param>
        /// <param name="listBeforeTransport">The list of transformations before transferring.</param>
        private void SetTransforms(LinkedList<INode> listBeforeSerializer, LinkedList<INode> listBeforeTransport)
        {
            _listBeforeSerializer = listBeforeSerializer;
            _listBeforeTransport = listBeforeTransport;
        }

        #endregion

        #region IChannel

        /// <summary>
        /// Adds data without processing and transfers it from the previous staged to the next.
        /// </summary>
        /// <param name="obj">Information.</param>
        /// <returns></returns>
        public override object Out(object obj)
        {
            // Data coming back from the next node ends here. Only NetworkMessage values are
            // dispatched; anything else gets false.
            if (obj is NetworkMessage)
                return OnMessage((NetworkMessage)obj);

            return false;
        }

        /// <summary>
        /// Activates or initializes a node or transport mode to be able to transfer messages.
        /// </summary>
        /// <param name="fAsync">If it is false, the current thread will block until it completes.</param>
        /// <returns></returns>
        public bool Activate(bool fAsync)
        {
            // Only the transport is activated; the other nodes in the chain get no call.
            return _transport.Activate(fAsync);
        }

        /// <summary>
        /// Deactivates a node or transport mode that prevents information processing.
        /// </summary>
        /// <returns></returns>
        public bool Deactivate()
        {
            return _transport.Deactivate();
        }

        #endregion

        #region IMessage

        /// <summary>
        /// Sends data to the broker.
        /// </summary>
        /// <param name="obj">The information.</param>
        /// <returns></returns>
        public bool Send(object obj)
        {
            // In passes obj down the chain built by Create. A bool result is returned as it is,
            // and any other value, including null, counts as success.
            object result = In(obj);

            if (result is bool)
                return (bool)result;
            return true;
        }

        /// <summary>
        /// Handles the NetworkMessage.
        /// </summary>
        /// <param name="message">The NetworkMessage.</param>
        /// <returns></returns>
        private bool OnMessage(NetworkMessage message)
        {
            try
            {
                List<MessageCallback> listCallbacks = null;
                // A command with no handler list reports false. A command whose list was emptied
                // by UnregisterMessage still reports true.
                if (!_dictCallbacks.TryGetValue(message.Command, out listCallbacks))
                    return false;

                foreach (MessageCallback callback in listCallbacks)
                {
                    // A callback that throws is ignored so the remaining callbacks still run. A
                    // null parameter makes the error text below throw, and that is ignored the
                    // same way.
                    try
                    {
                        // Each callback gets a new array built from Params, so one callback
                        // replacing an element does not affect the next callback.
                        object objResult = callback.Invoke(message.Params.ToArray());

                        if (objResult is bool)
                        {
                            bool fResult = (bool)objResult;
                            if (!fResult)
                            {
                                // Example: command X with params 1 and "a" logs OnMessage 'X'
                                // error: 1, a. The Substring drops the final comma and space, or,
                                // when there are no params, the colon and space.
                                string strError = "OnMessage '" + message.Command + "' error: ";
                                foreach (object objParam in message.Params)
                                    strError += objParam.ToString() + ", ";
                                strError = strError.Substring(0, strError.Length - 2);
                                Log.Write(strError);
                            }
                        }
                    }
                    catch (Exception) { }
                }

                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Registers a message and its callback method.
        /// </summary>
        /// <param name="msgCmd">The command.</param>
        /// <param name="msgCallback">The callback method.</param>
        /// <returns></returns>
        public bool RegisterMessage(MessageCommand msgCmd, MessageCallback msgCallback)
        {
            try
            {
                List<MessageCallback> listCallbacks = null;

                // A list is created on the first registration for a command and is never removed
                // afterwards.
                if (!_dictCallbacks.TryGetValue(msgCmd, out listCallbacks))
                {
                    listCallbacks = new List<MessageCallback>();
                    _dictCallbacks.Add(msgCmd, listCallbacks);
                }

                // Duplicates are found with delegate equality, so registering the same method on
                // the same target twice keeps one entry and still returns true.
                if (listCallbacks.Contains(msgCallback))
                    return true;

                listCallbacks.Add(msgCallback);
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Unregisters a message by command.
        /// </summary>
        /// <param name="msgCmd">The message command, e.g. HELLO_REQUEST</param>
        /// <param name="msgCallback">Callback to unregister</param>
        /// <returns></returns>
        public bool UnregisterMessage(MessageCommand msgCmd, MessageCallback msgCallback)
        {
            try
            {
                List<MessageCallback> listCallbacks = null;

                // Unregistering something never registered also returns true; false comes only
                // from an exception.
                if (!_dictCallbacks.TryGetValue(msgCmd, out listCallbacks))
                    return true;

                if (!listCallbacks.Contains(msgCallback))
                    return true;

                listCallbacks.Remove(msgCallback);
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        #endregion
    }
}
