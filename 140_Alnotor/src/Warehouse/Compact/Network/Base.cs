/*
 * Runs one framed TCP connection. After a subclass obtains a connected socket and calls OnConnect,
 * three threads run until Close. The receive thread cuts incoming bytes into NetworkMessage frames
 * and queues every frame except keep-alives. The dispatch thread hands queued frames to the
 * callbacks registered for their MessageCommand, and an object[] result goes back as a reply with
 * the request's Id. The send thread batches queued frames into one asynchronous send per pass.
 * Close stops the workers through a shared event and their stop flags, connection-reset errors
 * start Reconnect, and static helpers send UDP broadcasts to each local IPv4 subnet.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Collections.Generic;

using Alnotor.Warehouse.Compact;
using Alnotor.DataCollection.Xml;

namespace Alnotor.Warehouse.Compact.Network
{
		public abstract class Base : IDisposable
		{
				public event EventHandler OnConnectCallback;
				public event EventHandler OnDisconnectCallback;

				/// <summary>
				/// QueueSendThread compares this with DateTime ticks (100 ns each), so it spans 0.1
				/// ms; with the 50 ms wait between passes, a keep-alive is sent on each pass.
				/// </summary>
				const int _nKeepAlive = 1000;

				/// <summary>
				/// Handlers per command; RegisterMessage keeps each delegate at most once per
				/// command, and OnMessage calls them in list order.
				/// </summary>
				Dictionary<MessageCommand, List<MessageCallback>> dictCallbacks = new Dictionary<MessageCommand, List<MessageCallback>>();

				/// <summary>
				/// Close sets this to end the two queue threads and resets it only once the workers
				/// have raised their stop flags, so the next OnConnect can reuse it.
				/// </summary>
				ManualResetEvent _eventStop = new ManualResetEvent(false);
				/// <summary>
				/// Each worker raises its flag in its finally block; Close spins on them after a
				/// connection and clears them again afterwards.
				/// </summary>
				bool _fQueueReceiveStop = true;
				bool _fQueueSendStop = true;
				bool _fReceiveStop = true;
				/// <summary>
				/// The receive thread fills this queue and the dispatch thread drains it; both lock
				/// the queue object itself.
				/// </summary>
				Queue<NetworkMessage> _queueReceive = new Queue<NetworkMessage>();
				/// <summary>
				/// Serialized frames waiting for the send thread; Send, OnMessage replies and
				/// QueueSendThread all lock on this queue.
				/// </summary>
				Queue<byte[]> _queueSend = new Queue<byte[]>();

				protected Socket _sockClient;

				protected Compression _compression;
				protected bool _fUseCompression;

				/// <summary>
				/// Scratch buffer for subclasses; the client receives its broadcast datagram into
				/// it.
				/// </summary>
				protected byte[] _bBuffer;

				public bool IsConnected
				{
						get { return _sockClient != null && _sockClient.Connected; }
				}

				/// <summary>
				/// Records the compression mode and returns true.
				/// </summary>
				public virtual bool Initialize(Compression compression)
				{
					_compression = compression;
					return true;
				}

				/// <summary>
				/// The base step only tears the connection down through Close; subclasses call it
				/// first and then open their sockets again.
				/// </summary>
				protected virtual bool Reconnect()
				{
						if (!Close())
								return false;

						return true;
				}

				/// <summary>
				/// Order matters: the event is set and the socket dropped first so each worker loop
				/// can end, then the method spins until every stop flag is up, and only then resets
				/// the event; resetting it earlier could leave the queue threads looping into the
				/// next connection.
				/// </summary>
				public virtual bool Close()
				{
						if (_eventStop != null)
						{
								_eventStop.Set();
						}

						if (_sockClient != null)
						{
								// Shutdown and Close run only on a still-connected socket; the
								// reference is dropped either way, which also ends the receive
								// thread's loop.
								if (_sockClient.Connected)
								{
										_sockClient.Shutdown(SocketShutdown.Both);
										_sockClient.Close();
								}
								_sockClient = null;
						}

						// The wait happens only when OnConnect started the workers; otherwise no
						// thread would ever raise the flags and this loop would spin forever.
						if (_fConnected)
						{
								while (!_fQueueReceiveStop || !_fQueueSendStop || !_fReceiveStop)
								{
										Thread.Sleep(0);
								}
						}

						if (_eventStop != null)
						{
								_eventStop.Reset();
						}

						// Lowered again so the next Close waits for the threads that the next
						// OnConnect starts.
						_fQueueReceiveStop = false;
						_fQueueSendStop = false;
						_fReceiveStop = false;

						_fConnected = false;

						return true;
				}

				public void Dispose()
				{
						Close();
				}

				/// <summary>
				/// Runs on the dispatch thread for each received frame that is not a keep-alive. An
				/// exception from one handler goes to ProcessException, and the remaining handlers
				/// still run.
				/// </summary>
				protected virtual void OnMessage(NetworkMessage message)
				{
						try
						{
							List<MessageCallback> lst;
							if (dictCallbacks.TryGetValue(message.Command, out lst))
							{
								foreach (var cb in lst)
								{
									try
									{
										object oResult = cb(message.Params);
										// A bool result is only checked: false is logged together
										// with the parameters, joined by commas.
										if (oResult is bool)
										{
											bool fResult = (bool)oResult;

											if (!fResult)
											{
												string strError = "OnMessage "+message.Command+ " error: ";
												foreach (object objParam in message.Params)
														strError += objParam.ToString() + ", ";
												// Cuts the trailing ", "; with no parameters it cuts
												// the ": " of the prefix instead, leaving "error".
												strError = strError.Substring(0, strError.Length - 2);
												Log.Write(strError);
											}
										}
										else
										{
											// Any other result must be an object[], because
											// anything else throws InvalidCastException here; it
											// is sent back with the request's command and Id.
											object[] objResult = (object[])oResult;

											NetworkMessage msgResult = new NetworkMessage(message.Command, message.Id, objResult);
											byte[] bBufferResult = msgResult.SaveToBytesArray();
											lock (_queueSend)
												_queueSend.Enqueue(bBufferResult);
										}
									}
									catch (Exception ex)
									{
										ProcessException(ex);
									}
								}
							}
						}
						catch (Exception ex)
						{
								ProcessException(ex);
						}
				}

				/// <summary>
				/// Adding the same delegate twice for one command is ignored; a command seen for
				/// the first time gets its own list.
				/// </summary>
				public virtual void RegisterMessage(MessageCommand msgCmd, MessageCallback msgCallback)
				{
					try
					{
						List<MessageCallback> lst;
						if (dictCallbacks.TryGetValue(msgCmd, out lst))
						{
							if (lst.Contains(msgCallback)) return;
							lst.Add(msgCallback);
						}
						else
						{
							lst = new List<MessageCallback>();
							lst.Add(msgCallback);
							dictCallbacks.Add(msgCmd, lst);
						}
					}
					catch (Exception ex)
					{
						ProcessException(ex);
					}
				}

				/// <summary>
				/// Removing a delegate or command that was never registered does nothing; emptied
				/// lists stay in the dictionary.
				/// </summary>
				public virtual void UnregisterMessage(MessageCommand msgCmd, MessageCallback msgCallback)
				{
					try
					{
						List<MessageCallback> lst;
						if (dictCallbacks.TryGetValue(msgCmd, out lst))
						{
							if (!lst.Contains(msgCallback)) return;
							lst.Remove(msgCallback);
						}
					}
					catch (Exception ex)
					{
						ProcessException(ex);
					}
				}

				/// <summary>
				/// Frames the command with a fresh Guid and only queues it; the send thread
				/// transmits it on its next pass. Nothing is queued while disconnected.
				/// </summary>
				public virtual void Send(MessageCommand msgCmd, object[] objParams)
				{
						if (!IsConnected)
								return;

						try
						{
								NetworkMessage request = new NetworkMessage(msgCmd, objParams);
								byte[] bBuffer = request.SaveToBytesArray();

								lock (_queueSend)
										_queueSend.Enqueue(bBuffer);
						}
						catch (Exception ex)
						{
								ProcessException(ex);
						}
				}

				protected void Send(byte[] bBuffer)
				{
						Send(bBuffer, bBuffer.Length);
				}

				protected void Send(byte[] bBuffer, int nLength)
				{
						Send(bBuffer, 0, nLength);
				}

				/// <summary>
				/// Starts an asynchronous send of nLength bytes from nIndex and passes nLength as
				/// the state, so OnSend can compare it with the count actually sent.
				/// </summary>
				protected virtual void Send(byte[] bBuffer, int nIndex, int nLength)
				{
						try
						{
								if (IsConnected)
								{
										_sockClient.BeginSend(bBuffer, nIndex, nLength, SocketFlags.None, new AsyncCallback(OnSend), nLength);
								}
						}
						catch (Exception ex)
						{
								ProcessException(ex);
						}
				}

				protected virtual void OnSend(IAsyncResult ar)
				{
						int nLength = (int)(ar.AsyncState);

						try
						{
								int nResult = 0;
								if (IsConnected)
										nResult = _sockClient.EndSend(ar);
								// A partial send, or a disconnect before EndSend that leaves
								// nResult at 0, is reported through ProcessException as a plain
								// Exception and only logged; an empty batch of 0 bytes passes this
								// check.
								if (nResult != nLength)
										throw new Exception("Network: send error: " + nResult + " of " + nLength + " bytes");
						}
						catch (Exception ex)
						{
								ProcessException(ex);
						}
				}

				#region OnConnect & receive threads

				/// <summary>
				/// OnConnect sets this once the workers are started; it tells Close whether it must
				/// wait for them. It is private, so a subclass field with the same name is a
				/// separate flag.
				/// </summary>
				bool _fConnected;

				/// <summary>
				/// Subclasses call this after obtaining a connected _sockClient; it starts the
				/// three worker threads and then raises OnConnectCallback on the calling thread.
				/// </summary>
				protected virtual void OnConnect(EndPoint localEndPoint, EndPoint remoteEndPoint)
				{
						try
						{
								Thread threadReceive = new Thread(ReceiveThread);
								threadReceive.Name = "Receive";
								threadReceive.Start();

								threadReceive = new Thread(QueueReceiveThread);
								threadReceive.Name = "Receive Queue";
								threadReceive.Start();

								threadReceive = new Thread(QueueSendThread);
								threadReceive.Name = "Send Queue";
								threadReceive.Start();

								_fConnected = true;

								ConnectEventArgs args = new ConnectEventArgs(localEndPoint, remoteEndPoint);
								if (OnConnectCallback != null)
								{
									OnConnectCallback(this, args);
								}
						}
						catch (Exception ex)
						{
								ProcessException(ex);
						}
				}

				/// <summary>
				/// Loops while the socket is non-null and connected, sleeping 50 ms when no data is
				/// available. It reads into a 2 MB buffer that keeps an incomplete frame's bytes at
				/// its front between reads.
				/// </summary>
				void ReceiveThread()
				{
						try
						{
								byte[] bBuffer = new byte[2 * 1024 * 1024];
								int nIndex = 0;
								int nReceiveLength = 0;

								while (_sockClient != null && _sockClient.Connected)
								{
										if (_sockClient != null && _sockClient.Available > 0)
										{
												nReceiveLength = _sockClient.Receive(bBuffer, nIndex, bBuffer.Length - nIndex, SocketFlags.None);

												// nReceiveLength now counts the carried-over bytes
												// plus the new ones, and parsing restarts at offset
												// 0.
												nReceiveLength += nIndex;
												nIndex = 0;

												bool fUnfinishedPacket = false;

												while (nIndex < nReceiveLength)
												{
														// Create moves nIndex past a whole frame, or returns
														// null and leaves nIndex at the frame's start when
														// the frame is incomplete or cannot be parsed.
														NetworkMessage nm = NetworkMessage.Create(bBuffer, nReceiveLength, ref nIndex);

														if (nm == null)
														{
																fUnfinishedPacket = true;
																// Example: 100 bytes are read and a 60-byte frame is
																// parsed, but the next frame is cut short; the
																// remaining 40 bytes move to offset 0 and the next
																// Receive writes from offset 40.
																if (nIndex != 0)
																{
																		int nBufferLength = nReceiveLength - nIndex;
																		byte[] bNewBuffer = new byte[nBufferLength];
																		Array.Copy(bBuffer, nIndex, bNewBuffer, 0, nBufferLength);
																		Array.Copy(bNewBuffer, 0, bBuffer, 0, nBufferLength);
																		nIndex = nBufferLength;
																}
																else
																{
																		// The very first frame is incomplete: its bytes
																		// already sit at offset 0, so the next read simply
																		// appends after them.
																		nIndex = nReceiveLength;
																}
																break;
														}
														else if (nm.Command != MessageCommand.KeepAlive)
														{
															lock (_queueReceive)
																_queueReceive.Enqueue(nm);
														}
												}
												// Every byte was consumed, so the next read starts
												// at the beginning of the buffer.
												if (!fUnfinishedPacket) 
												{	
												 nIndex = 0;
												}
										}
										else
										{
												Thread.Sleep(50);
										}
								}
						}
						catch (Exception ex)
						{
								ProcessException(ex);
						}
						finally
						{
								_fReceiveStop = true;
						}
				}

				/// <summary>
				/// Waits up to 50 ms on the stop event, then drains the receive queue, checking the
				/// event again before each message. Handlers run outside the lock so the receive
				/// thread is not blocked while they work.
				/// </summary>
				protected virtual void QueueReceiveThread()
				{
						try
						{
								while (_eventStop != null && !_eventStop.WaitOne(50, false))
								{
										while (!_eventStop.WaitOne(0, false))
										{
												NetworkMessage nm;
												lock (_queueReceive)
												{
														if (_queueReceive.Count == 0)
																break;
														nm = _queueReceive.Dequeue();
												}

												OnMessage(nm);
										}
								}
						}
						catch (Exception ex)
						{
								Log.Write(ex.Message);
						}
						finally
						{
								_fQueueReceiveStop = true;
						}
				}
		
		/// <summary>
		/// Per instance, so each connection batches its own messages.
		/// </summary>
		List<byte> _listMessages = new List<byte>();
				
				
				/// <summary>
				/// On each pass, about 50 ms apart, every queued frame is moved into one byte list
				/// and handed to a single asynchronous send, so frames queued close together leave
				/// as one write.
				/// </summary>
				protected virtual void QueueSendThread()
				{
						try
						{
								DateTime dtKeepAlive = DateTime.Now;

								while (_eventStop != null && !_eventStop.WaitOne(50, false))
								{
									_listMessages.Clear();
									lock (_queueSend)
									{
										while (_queueSend.Count > 0)
										{
											byte[] bBuffer = _queueSend.Dequeue();
											_listMessages.AddRange(bBuffer);
										}
									}

									// Also runs when nothing was queued; the 0-byte send then
									// matches its expected length in OnSend.
									if (IsConnected) Send(_listMessages.ToArray());

										if ((DateTime.Now - dtKeepAlive).Ticks >= _nKeepAlive)
										{
												NetworkMessage msgKeepAlive = new NetworkMessage(MessageCommand.KeepAlive, new object[0]);
												Send(msgKeepAlive.SaveToBytesArray());

												dtKeepAlive = DateTime.Now;
										}
								}
						}
						catch (Exception ex)
						{
								Log.Write(ex.Message);
						}
						finally
						{
								_fQueueSendStop = true;
						}
				}

				#endregion

				#region Exceptions

				/// <summary>
				/// Only the two listed socket errors lead to the disconnect event and a reconnect;
				/// every other exception is just logged.
				/// </summary>
				protected virtual void ProcessException(Exception ex)
				{
					ThreadStart asyncReconnect = null;
					if (ex is SocketException)
					{
						SocketException exSocket = (SocketException)ex;
						switch (exSocket.ErrorCode)
						{
							case 10053: // WSAECONNABORTED	Software caused connection abort
							case 10054: // WSAECONNRESET	Connection reset by peer
								if (OnDisconnectCallback != null)
									OnDisconnectCallback(this, System.EventArgs.Empty);

							if (asyncReconnect == null)
								asyncReconnect = new System.Threading.ThreadStart(
									() =>
									{
										Reconnect();
									});
								// Reconnect runs on a new thread because the Close it calls waits
								// for the workers' stop flags, and a worker that reported this
								// error must first return and raise its flag.
								new Thread(asyncReconnect).Start();
								break;
							default:
								Log.Write(exSocket);
								break;
						}
					}
					else
						Log.Write(ex);
				}

				#endregion

				#region Broadcasting & local interfaces processing

				protected static void BroadcastOnLocalInterfaces(byte[] bBuffer, int nPort)
				{
						BroadcastOnLocalInterfaces(bBuffer, nPort, 5);
				}

				/// <summary>
				/// Sends bBuffer to the broadcast address of each local IPv4 address with its last
				/// octet set to 255, on nPort and the nTryNextPorts-1 ports after it.
				/// </summary>
				protected static void BroadcastOnLocalInterfaces(byte[] bBuffer, int nPort, int nTryNextPorts)
				{
						IPAddress[] ipAddressLocal = GetLocalIPAddresses();
						foreach (IPAddress ipAddress in ipAddressLocal)
						{
								long lIPAddress = (long)BitConverter.ToUInt32(ipAddress.GetAddressBytes(), 0);
								lIPAddress = lIPAddress | 0xFF000000; //Broadcasts only to 255.255.255.0
								IPAddress ipAddressBroadcast = new IPAddress(lIPAddress);

								Broadcast(bBuffer, ipAddressBroadcast, nPort, nTryNextPorts);
						}
				}

				/// <summary>
				/// Opens a new UDP socket per call and sends one datagram to each port from nPort
				/// to nPort+nTryNextPorts-1; for example, 5000 and 5 cover ports 5000 to 5004.
				/// </summary>
				protected static void Broadcast(byte[] bBuffer, IPAddress ipAddress, int nPort, int nTryNextPorts)
				{
						Socket sockBroadcast = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
						for (int nPortNumber = nPort; nPortNumber < nPort + nTryNextPorts; nPortNumber++)
						{
								IPEndPoint ipBroadcast = new IPEndPoint(ipAddress, nPortNumber);
								EndPoint endpBroadcast = ipBroadcast;
								sockBroadcast.SendTo(bBuffer, endpBroadcast);
								Log.Write("Server: broadcasting " + bBuffer.Length +" byte(s) to " + ipBroadcast);
						}
				}

				/// <summary>
				/// Collects the addresses of all adapters that ToolHelp reports, keeping IPv4 ones
				/// only.
				/// </summary>
				protected static IPAddress[] GetLocalIPAddresses()
				{
						List<IPAddress> lstIPAddressResult = new List<IPAddress>();
						List<IpAdapterInfo> lstAdapters = ToolHelp.GetLocalAdaptersInfo();
						foreach (IpAdapterInfo adapter in lstAdapters)
						{
								IPAddress[] ipAddressAdapter = adapter.IpAddressList;
								foreach (IPAddress ipAddress in ipAddressAdapter)
								{
										if (ipAddress.AddressFamily == AddressFamily.InterNetwork)
										{
												lstIPAddressResult.Add(ipAddress);
										}
								}
						}
						return lstIPAddressResult.ToArray();
				}

				#endregion
		}
}
