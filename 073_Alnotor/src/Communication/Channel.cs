/*
 * Builds and fronts a chain of nodes. Create links the channel, an optional serializer, any
 * transforms needed and a transport through their Next/Prev references, so that each node's output
 * medium type equals the next node's input type. Send pushes an object down the chain through
 * Node.In. Incoming data climbs back through Out calls until it reaches Channel.Out, which
 * dispatches NetworkMessage objects to callbacks registered per MessageCommand. Transport connect
 * and disconnect events are relayed as the channel's own events. The transport must be non-null,
 * and Activate must be called to start it.
 */
using System;
using System.Collections.Generic;
using Alnotor.Network;

namespace Alnotor.Communication
{
	/// <summary>
	/// Обеспечивает двунаправленный обмен объектами: из любого объекта превращает в объект типа NetworkMessage и возвращает результат обработки
	/// </summary>
	/// <remarks>
	/// При необходимости может использовать класс Transforms для добавления дополнительных трансформаций входного объекта
	/// </remarks>
	public class Channel : Node, IChannel
	{
		#region Fields - Factory

		private ISerializer _serializer = null;
		private ITransport _transport = null;
		/// <summary>
		/// Set by the constructor and by SetTransforms; Create passes null for both.
		/// </summary>
		private LinkedList<INode> _listBeforeSerializer = null;
		private LinkedList<INode> _listBeforeTransport = null;

		#endregion Fields - Factory

		#region CTor - Factory team

		/// <summary>
		/// Создает новый канал со всеми необходимыми добавлениями трансформов и проверками
		/// </summary>
		public static IChannel Create(ISerializer serializer, ITransport transport, params ITransform[] arrTransforms)
		{
			// Создаем канал где nodeOut и nodeIn совпадают
			Channel channel = new Channel(serializer, transport);

			// Fast paths: when the types already line up, the nodes are linked directly and no
			// transform is added.
			if (serializer == null)
			{
				// Нет сериализатора, и типы канала и транспорта совпадают, соединям напрямую
				if (channel.OutMediumType == transport.InMediumType)
				{
					channel.Next = transport;
					transport.Prev = channel;
					return channel;
				}
			}
			else
			{
				// Есть сериализатор, и типы соответствуют, соединям напрямую
				if (channel.OutMediumType == serializer.InMediumType && serializer.OutMediumType == transport.InMediumType)
				{
					channel.Next = serializer;
					serializer.Prev = channel;
					serializer.Next = transport;
					transport.Prev = serializer;
					return channel;
				}
			}

			// Типы не совпадают, подготавливаем трансформы для этого случая
			ITransform transformToByteArray = Transform.Create(Transform.Type.StringToByteArray);
			ITransform transformToString    = Transform.Create(Transform.Type.ByteArrayToString);

			// Если трансформы уже добавлены - исключаем их из списка создаваемых
			foreach (ITransform tr in arrTransforms)
			{
				if (tr == transformToByteArray)
					transformToByteArray = null;

				if (tr == transformToString)
					transformToString = null;
			}

			// Делаем список всех возможных вариантов трансформов
			List<INode> listInput = new List<INode>(arrTransforms);
			if (transformToByteArray != null)
				listInput.Add(transformToByteArray);
			if (transformToString != null)
				listInput.Add(transformToString);

			// Проверяем, удастся ли соединить endPoint'ы
			bool bSuccess;
			if (serializer == null)
			{
				bSuccess = CreateConnection(channel, transport, listInput);
			}
			else
			{
				// When the channel already feeds the serializer, only the serializer-to-transport
				// gap is searched. The channel-to-serializer link is set only after that search
				// succeeds, so on failure the channel stays unlinked.
				if (channel.OutMediumType == serializer.InMediumType)
				{
					// Делаем соединение сериализатора и транспорта
					bSuccess = CreateConnection(serializer, transport, listInput);
					// Если соединение успешно - продолжаем со стороны канала
					if (bSuccess)
					{
						channel.Next = serializer;
						serializer.Prev = channel;
					}
				}
				else
				{
					// Делаем соединение канала и сериализатора
					bSuccess = CreateConnection(channel, serializer, listInput);
					// Делаем соединение сериализатора и транспорта
					bSuccess = bSuccess && CreateConnection(serializer, transport, listInput);
				}
			}

			// Null means no path of transforms could join the nodes. Links made by an earlier
			// successful search stay in place.
			return bSuccess ? channel : null;
		}

		/// <summary>
		/// Filters the pool to nodes that accept nodeIn's output type, keeping pool order.
		/// </summary>
		private static List<INode> GetGoods(INode nodeIn, List<INode> listInput)
		{
			List<INode> listOutput = new List<INode>();

			foreach (INode node in listInput)
			{
				if (nodeIn.OutMediumType == node.InMediumType)
					listOutput.Add(node);
			}

			return listOutput;
		}

		/// <summary>
		/// Returns the first candidate whose output matches nodeOut's input, that is, a single node
		/// that closes the gap, or null if there is none.
		/// </summary>
		private static INode IsEndNodeReached(List<INode> listInput, INode nodeOut)
		{
			foreach (INode node in listInput)
			{
				if (node.OutMediumType == nodeOut.InMediumType)
					return node;
			}
			return null;
		}

		/// <summary>
		/// Lazily yields the same candidates as GetGoods; CreateConnection enumerates it while
		/// recursing.
		/// </summary>
		private static IEnumerable<INode> CanConnect(INode nodeIn, List<INode> listInput)
		{
			foreach (INode node in listInput)
			{
				if (nodeIn.OutMediumType == node.InMediumType)
					yield return node;
			}
		}

		/// <summary>
		/// Depth-first search for a chain of at least one pool node from nodeIn to nodeOut. A
		/// single closing node is preferred. Otherwise each accepting candidate is tried as the
		/// next hop, with itself removed from the pool so that no node repeats on one path. Links
		/// are written only on success, from the far end back, so dead branches leave nothing
		/// linked. Example: a serializer that outputs string, a transport that takes byte[], and a
		/// pool node that maps string to byte[]. That node is found at once and linked as
		/// serializer, node, transport.
		/// </summary>
		private static bool CreateConnection(INode nodeIn, INode nodeOut, List<INode> listInput)
		{
			List<INode> list = new List<INode>(listInput);
			INode nodeEnd = IsEndNodeReached(GetGoods(nodeIn, list), nodeOut);
			if (nodeEnd == null)
			{
				foreach (INode node in CanConnect(nodeIn, list))
				{
					List<INode> listRest = new List<INode>(list);
					listRest.Remove(node);
					bool bSuccess = CreateConnection(node, nodeOut, listRest);
					if (bSuccess)
					{
						nodeIn.Next = node;
						node.Prev = nodeIn;
						return true;
					}
				}
			}
			else
			{
				nodeIn.Next = nodeEnd;
				nodeEnd.Prev = nodeIn;
				nodeEnd.Next = nodeOut;
				nodeOut.Prev = nodeEnd;
				return true;
			}

			return false;
		}

		/// <summary>
		/// CTor
		/// </summary>
		private Channel(ISerializer serializer, ITransport transport)
			: this(serializer, transport, null, null)
		{
		}

		#endregion CTor - Factory team

		#region CTOR


		/// <summary>
		/// Input type of this node
		/// </summary>
		private static readonly Type TYPE_IN  = typeof (object);

		/// <summary>
		/// Output type of this node
		/// </summary>
		private static readonly Type TYPE_OUT = typeof (object);

		/// <summary>
		/// ID of this node type
		/// </summary>
		private static readonly Guid ID = new Guid("{D59A0A0B-6DCE-4F51-8E9F-7787EA839C8B}");


		/// <summary>
		/// CTor
		/// </summary>
		/// <param name="serializer">Сериализатор</param>
		/// <param name="transport">Транспорт</param>
		/// <param name="listBeforeSerializer">Список итемов, которые должны находиться ДО сериализатора</param>
		/// <param name="listBeforeTransport">Список итемов которые должны находиться между сериализатором и транспортом</param>
		private Channel(ISerializer serializer, ITransport transport, LinkedList<INode> listBeforeSerializer, LinkedList<INode> listBeforeTransport)
			: base(TYPE_IN, TYPE_OUT)
		{
			_serializer = serializer;
			_transport = transport;

			_listBeforeSerializer = listBeforeSerializer;
			_listBeforeTransport = listBeforeTransport;

			// Subscribing here relays transport events from construction on; a null transport
			// throws NullReferenceException at this point.
			_transport.OnConnect += _transport_OnConnect;
			_transport.OnDisconnect += _transport_OnDisconnect;
		}

		/// <summary>
		/// Forwards the transport's disconnect to the channel's subscribers; with no subscriber it
		/// reports false.
		/// </summary>
		private bool _transport_OnDisconnect()
		{
			if (OnDisconnect != null)
			{
				return OnDisconnect();
			}

			return false;
		}

		/// <summary>
		/// Forwards the transport's connect to the channel's subscribers; with no subscriber it
		/// reports false, which the client transport then returns from Activate.
		/// </summary>
		private bool _transport_OnConnect()
		{
			if (OnConnect != null)
			{
				return OnConnect();
			}

			return false;
		}

		#endregion CTOR

		#region IChannel Members

		public event OnConnectCallback    OnConnect;
		public event OnDisconnectCallback OnDisconnect;

		public override Guid Id
		{
			get
			{
				return ID;
			}
		}
		public override bool IsTwoWay
		{
			get
			{
				return false;
			}
		}

		public bool IsConnected
		{
			get { return _transport != null && _transport.IsConnected; }
		}

		private void SetTransforms(LinkedList<INode> listBeforeSerializer, LinkedList<INode> listBeforeTransport)
		{
			_listBeforeSerializer = listBeforeSerializer;
			_listBeforeTransport = listBeforeTransport;
		}

		#endregion

		#region Node's members

		/// <summary>
		/// Фильтрует сообщения, пропускает только объекты типа NetworkMessage, остальные игнорируются со статусом false
		/// </summary>
		/// <param name="obj"></param>
		/// <returns>При обработке объекта NetworkMessage возвращает результат обработки этого сообщения, все остальные объекты отбрасываются со статусом false</returns>
		public override object Out(object obj)
		{
			// Top of the incoming path. Node.Out on the lower nodes walks Prev until it reaches
			// here, and this return value travels back to whichever node called Out.
			if (obj is NetworkMessage)
			{
				return OnMessage((NetworkMessage)obj);
			}

			return false;
		}
		#endregion Node's members

		#region IChannel members

		public bool Activate()
		{
			return _transport.Activate();
		}

		public bool Deactivate()
		{
			return _transport.Deactivate();
		}

		/// <summary>
		/// Only a bool false from the chain counts as failure; any other return, including null,
		/// counts as sent. For example, XmlSerializer returns false when serializing throws, and
		/// the TCP transport returns false when writing to its stream fails.
		/// </summary>
		public bool Send(object obj)
		{
			object objectReturned = base.In(obj);
			if (objectReturned is bool && (bool)objectReturned == false)
				return false;
			else
				return true;
		}

		#endregion IChannel members

		#region Messages Delivery

		/// <summary>
		/// Все зарегистрированные message handlers
		/// </summary>
		private Dictionary<MessageCommand, List<MessageCallback>> _dictCallbacks = new Dictionary<MessageCommand, List<MessageCallback>>();

		/// <summary>
		/// Returns false only when no callback is registered for the command or the lookup itself
		/// throws. Once callbacks exist it returns true, even if every callback declined or threw.
		/// Callbacks run in registration order on the caller's thread and receive the params as an
		/// array.
		/// </summary>
		private bool OnMessage(Alnotor.Network.NetworkMessage message)
		{
			try
			{
				List<MessageCallback> listCallbacks = null;

				// Если нет ни одного коллбека на полученное сообщение - выходим
				if (!_dictCallbacks.TryGetValue(message.Command, out listCallbacks))
					return false;

				// Уведомляем всех, кто заинтересовался
				foreach (MessageCallback callback in listCallbacks)
				{
					try
					{
						object objectReturned = callback(message.Params.ToArray());
						if (objectReturned is bool)
						{
							bool bUnderstoodIt = (bool)objectReturned;
							if (!bUnderstoodIt)
							{
								// Если не смогли обработать сообщение - пишем в лог, для отладки
								string strInfo = "OnMessage '" + message.Command.ToString() + "' error: ";
								foreach (object obj in message.Params)
								{
									strInfo += obj.ToString() + ", ";
								}
								// Обрезаем финальные 2 символа, если они еще существуют
								strInfo = strInfo.Substring(0, strInfo.Length - 2);
								Log.Write(strInfo);
							}
						}
					}
					catch (System.Exception)
					{
						// Если один из обработчиков кинул исключение по какой-либо причине, то это НЕ ДОЛЖНО останавливать остальных, поэтому перехватываем какие-либо исключения, которые могут прилететь от обработчика
						continue;
					}
				}

				return true;
			}
			catch (System.Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Creates the command's list on first use. Registering an equal delegate twice changes
		/// nothing and still returns true.
		/// </summary>
		public bool RegisterMessage(MessageCommand msgCmd, MessageCallback msgCallback)
		{
			try
			{
				List<MessageCallback> listCallbacks = null;
				if (!_dictCallbacks.TryGetValue(msgCmd, out listCallbacks))
				{
					listCallbacks = new List<MessageCallback>();
					_dictCallbacks.Add(msgCmd, listCallbacks);
				}

				// check if callback is already present
				if (listCallbacks.Contains(msgCallback))
				{
					return true;
				}

				// at back of the queue
				listCallbacks.Add(msgCallback);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// A missing command or callback counts as success. An emptied list stays in the
		/// dictionary, so OnMessage then returns true with nothing to call.
		/// </summary>
		public bool UnregisterMessage(MessageCommand msgCmd, MessageCallback msgCallback)
		{
			try
			{
				List<MessageCallback> listCallbacks = null;
				if (!_dictCallbacks.TryGetValue(msgCmd, out listCallbacks))
				{
					return true;
				}

				if (!listCallbacks.Contains(msgCallback))
				{
					return true;
				}

				listCallbacks.Remove(msgCallback);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		#endregion Messages Delivery
	}
}
