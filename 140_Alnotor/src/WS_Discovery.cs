/*
 * Finds devices on the local network with WS-Discovery over UDP multicast, then fetches each
 * device's metadata over HTTP. Callers must call Init, which opens and binds the socket and joins
 * the multicast group, then Start, which arms the receive loop, then Discover, which multicasts a
 * Probe; Stop and Close end the loop and release the socket. Every datagram goes to OnReceiveFrom.
 * It answers Hello announcements with a Resolve and accepts ProbeMatches and ResolveMatches only
 * for message ids this instance sent. It then posts a transfer Get to the device and builds a
 * WS_Discovery_Device from the reply. Devices are kept by endpoint address and reported through
 * the join callback; Bye removes them through the leave callback.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;

namespace Alnotor
{
	/// <summary>
	/// One hosted service of a device, filled from a Host or Hosted element of the metadata reply;
	/// each field is null when its element is absent or empty.
	/// </summary>
	public class WS_Discovery_Service
	{
		public string	Address;
		public string	Types;
		public string	ServiceId;
	}
}

namespace Alnotor
{
	using StringList = List<string>;
	using ServicesList = List<WS_Discovery_Service>;

	/// <summary>
	/// Device record passed to the join and leave callbacks; deriving from EventArgs lets it serve
	/// as the EventHandler argument.
	/// </summary>
	public class WS_Discovery_Device : EventArgs
	{
		/// <summary>
		/// Endpoint address from wsa:Address of the discovery message; it is the device identity
		/// used by Equals, GetHashCode and the device dictionary.
		/// </summary>
		public string	Address;
		public string	IPAddress;
		public string	Manufacturer;
		public string	ManufacturerUrl;
		public string	ModelName;
		public string	ModelNumber;
		public string	ModelUrl;
		public string	PresentationUrl;
		public string	Category;
		public string	FriendlyName;
		public string	FirmwareVersion;
		public string	SerialNumber;
		/// <summary>
		/// Holds the whole XAddrs text as one entry, which may contain several space-separated
		/// addresses.
		/// </summary>
		public StringList	XAddrs			= new StringList();
		/// <summary>
		/// Likewise a single entry holding the space-separated Types text.
		/// </summary>
		public StringList	Types			= new StringList();
		public ServicesList	Services		= new ServicesList();

		public override bool Equals(object obj)
		{
			// Objects that are not devices fall back to reference equality.
			if (!(obj is WS_Discovery_Device))
				return base.Equals(obj);

			WS_Discovery_Device csDevice = (WS_Discovery_Device)obj;
			// Devices are equal when their addresses match, whatever their other fields hold.
			if (Address == csDevice.Address)
				return true;

			return false;
		}

		public override int GetHashCode()
		{
			// Null and empty addresses hash to 0, so hashing never dereferences null; equal
			// addresses still give equal hashes.
			if (string.IsNullOrEmpty(Address))
				return 0;
			return Address.GetHashCode();
		}
	}
}

namespace Alnotor
{
	using JoinEvent		= EventHandler<WS_Discovery_Device>;
	using LeaveEvent	= EventHandler<WS_Discovery_Device>;
	using ResolveList	= List<string>;
	using ProbeList		= List<string>;
	using DevicesHash	= Dictionary<string, WS_Discovery_Device>;

	public class WS_Discovery : IDisposable
	{
		/// <summary>
		/// Ids of sent Resolve requests; each is removed when its ResolveMatches is taken, so one
		/// answer per request is processed.
		/// </summary>
		private ResolveList		_listResolves	= new ResolveList();
		/// <summary>
		/// Ids of sent Probes; ids stay after a match, so every responder to one probe, and every
		/// repeated copy of a response, is accepted.
		/// </summary>
		private ProbeList		_listProbes		= new ProbeList();
		/// <summary>
		/// Type a Hello must list for its device to be resolved; set by Start and by Discover.
		/// </summary>
		private string			_strDiscoverType= DEVICE_TYPE_GENERIC;
		private bool			_fInitialized	= false;
		private bool			_fStarted		= false;
		private Socket			_socket			= null;
		/// <summary>
		/// One receive buffer for all datagrams; this is possible because at most one receive is
		/// pending, since the next is armed only in the callback's finally block.
		/// </summary>
		private byte[]			_bBuffer		= new byte[32 * 1024];
		private JoinEvent		_onJoin			= null;
		private LeaveEvent		_onLeave		= null;
		/// <summary>
		/// Signalled by Stop; as an AutoResetEvent, the zero-timeout check in OnReceiveFrom
		/// consumes the signal and ends the receive chain.
		/// </summary>
		private AutoResetEvent	_eventStop		= new AutoResetEvent(false);
		/// <summary>
		/// Known devices keyed by endpoint address; read and changed only in the receive callback.
		/// </summary>
		private DevicesHash		_dictDevices	= new DevicesHash();
		private const int		PROBE_PERIOD	= 5 * 1000;
		private const int		UNICAST_UDP_REPEAT	= 1;
		/// <summary>
		/// Number of copies of each Probe that Discover multicasts.
		/// </summary>
		private const int		MULTICAST_UDP_REPEAT= 5;
		/// <summary>
		/// The first pause between probe copies is drawn from [50, 250) ms; it doubles after each
		/// send and is capped at UDP_UPPER_DELAY.
		/// </summary>
		private const int		UDP_MIN_DELAY	= 50;
		private const int		UDP_MAX_DELAY	= 250;
		private const int		UDP_UPPER_DELAY	= 500;

		/// <summary>
		/// Probe envelope split where the message id and the requested type go; the prefixes
		/// declared here are the ones the DEVICE_TYPE values use.
		/// </summary>
		private const string	_strProbe1		= @"<?xml version=""1.0"" encoding=""utf-8""?><soap:Envelope xmlns:soap=""http://www.w3.org/2003/05/soap-envelope"" xmlns:wsa=""http://schemas.xmlsoap.org/ws/2004/08/addressing"" xmlns:wsd=""http://schemas.xmlsoap.org/ws/2005/04/discovery"" xmlns:wsdp=""http://schemas.xmlsoap.org/ws/2006/02/devprof"" xmlns:ZalvaVik=""http://schemas.alnotor.ru/ws/zalvaVik"" xmlns:rdmpdev=""http://standards.iso.org/iso/24791-3/2009/rdmp""><soap:Header><wsa:To>urn:schemas-xmlsoap-org:ws:2005:04:discovery</wsa:To><wsa:Action>http://schemas.xmlsoap.org/ws/2005/04/discovery/Probe</wsa:Action><wsa:MessageID>";
		private const string	_strProbe2		= @"</wsa:MessageID></soap:Header><soap:Body><wsd:Probe><wsd:Types>";
		private const string	_strProbe3		= @"</wsd:Types></wsd:Probe></soap:Body></soap:Envelope>";

		/// <summary>
		/// Resolve envelope split around the message id and the endpoint address being resolved.
		/// </summary>
		private const string	_strResolve1		= @"<?xml version=""1.0"" encoding=""utf-8""?><soap:Envelope xmlns:soap=""http://www.w3.org/2003/05/soap-envelope"" xmlns:wsa=""http://schemas.xmlsoap.org/ws/2004/08/addressing"" xmlns:wsd=""http://schemas.xmlsoap.org/ws/2005/04/discovery""><soap:Header><wsa:To>urn:schemas-xmlsoap-org:ws:2005:04:discovery</wsa:To><wsa:Action>http://schemas.xmlsoap.org/ws/2005/04/discovery/Resolve</wsa:Action><wsa:MessageID>";
		private const string	_strResolve2		= @"</wsa:MessageID></soap:Header><soap:Body><wsd:Resolve><wsa:EndpointReference><wsa:Address>";
		private const string	_strResolve3		= @"</wsa:Address></wsa:EndpointReference></wsd:Resolve></soap:Body></soap:Envelope>";

		/// <summary>
		/// Transfer Get envelope split around the target address and message id; the anonymous
		/// ReplyTo asks for the metadata in the HTTP response itself.
		/// </summary>
		private const string	_strGet1		= @"<?xml version=""1.0"" encoding=""utf-8""?><soap:Envelope xmlns:soap=""http://www.w3.org/2003/05/soap-envelope"" xmlns:wsa=""http://schemas.xmlsoap.org/ws/2004/08/addressing"" xmlns:lms=""http://schemas.microsoft.com/windows/lms/2007/08""><soap:Header><wsa:To>";
		private const string	_strGet2		= @"</wsa:To><wsa:Action>http://schemas.xmlsoap.org/ws/2004/09/transfer/Get</wsa:Action><wsa:MessageID>";
		private const string	_strGet3		= @"</wsa:MessageID><wsa:ReplyTo><wsa:Address>http://schemas.xmlsoap.org/ws/2004/08/addressing/role/anonymous</wsa:Address></wsa:ReplyTo><lms:LargeMetadataSupport/></soap:Header><soap:Body/></soap:Envelope>";

		/// <summary>
		/// Action URIs are compared to the received wsa:Action text by exact string equality.
		/// </summary>
		private const string	_strActionHello			= @"http://schemas.xmlsoap.org/ws/2005/04/discovery/Hello";
		private const string	_strActionProbe			= @"http://schemas.xmlsoap.org/ws/2005/04/discovery/Probe";
		private const string	_strActionProbeMatches	= @"http://schemas.xmlsoap.org/ws/2005/04/discovery/ProbeMatches";
		private const string	_strActionResolve		= @"http://schemas.xmlsoap.org/ws/2005/04/discovery/Resolve";
		private const string	_strActionResolveMatches= @"http://schemas.xmlsoap.org/ws/2005/04/discovery/ResolveMatches";
		private const string	_strActionBye			= @"http://schemas.xmlsoap.org/ws/2005/04/discovery/Bye";

		private const string	URN_UUID			= @"urn:uuid:";

		#region ttl
		/// <summary>
		/// Values for the multicast time-to-live passed to Init.
		/// </summary>
		public const int TTL_HOST = 0x00;
		public const int TTL_LOCAL = 0x01;
		public const int TTL_ORGANIZATION = 0x20;
		public const int TTL_REGION = 0x40;
		public const int TTL_CONTINENT = 0x80;
		public const int TTL_GLOBAL = 0xFF;
		#endregion

		#region Device types
		/// <summary>
		/// Each type relies on a prefix declared in the Probe envelope, so a new type needs its
		/// prefix added there.
		/// </summary>
		public const string DEVICE_TYPE_GENERIC = @"wsdp:Device";
		public const string DEVICE_TYPE_ZALVAVIK = @"ZalvaVik:Server";
		public const string DEVICE_TYPE_RFID = @"rdmpdev:ISO24791-3";
		#endregion

		/// <summary>
		/// Listens on port 3702 on all interfaces; the same object is also passed as the ref
		/// endpoint for each receive.
		/// </summary>
		private static readonly IPEndPoint 	_ipepLocal		= new IPEndPoint(IPAddress.Any, 3702);
		/// <summary>
		/// IPv4 multicast group that WS-Discovery messages are sent to and heard on.
		/// </summary>
		private static readonly IPAddress 	_ipaMulticast	= IPAddress.Parse("239.255.255.250");

		#region Private Class WSDData
		/// <summary>
		/// A parsed message queried by XPath with fixed namespace prefixes; lookups return null
		/// instead of throwing.
		/// </summary>
		private class WSDData
		{
			public WSDData(string strData)
			{
				_strData = strData;

				_xmlDocument = new XmlDocument();
				// A null resolver stops the loader from fetching external DTDs or entities.
				_xmlDocument.XmlResolver = null;
				// Malformed XML throws here, and OnReceiveFrom logs it and drops that datagram.
				_xmlDocument.LoadXml(_strData);

				_xmlNamespaceManager = new XmlNamespaceManager(_xmlDocument.NameTable);
				_xmlNamespaceManager.AddNamespace("SOAP-ENV",	"http://www.w3.org/2003/05/soap-envelope");
				_xmlNamespaceManager.AddNamespace("un0",		"http://schemas.microsoft.com/windows/pnpx/2005/10");
				_xmlNamespaceManager.AddNamespace("wsa",		"http://schemas.xmlsoap.org/ws/2004/08/addressing");
				_xmlNamespaceManager.AddNamespace("wsd",		"http://schemas.xmlsoap.org/ws/2005/04/discovery");
				_xmlNamespaceManager.AddNamespace("wsm",		"http://schemas.xmlsoap.org/ws/2004/09/mex");
				_xmlNamespaceManager.AddNamespace("wdp",		"http://schemas.xmlsoap.org/ws/2006/02/devprof");
				// These three prefixes name the same namespace, so queries may use any of them.
				_xmlNamespaceManager.AddNamespace("llrp",		"http://standards.iso.org/iso/24791-3/2009/rdmp");
				_xmlNamespaceManager.AddNamespace("mgmt",		"http://standards.iso.org/iso/24791-3/2009/rdmp");
				_xmlNamespaceManager.AddNamespace("rdmpdev",	"http://standards.iso.org/iso/24791-3/2009/rdmp");
				_xmlNamespaceManager.AddNamespace("ZalvaVik","http://schemas.alnotor.ru/ws/zalvaVik");
			}

			/// <summary>
			/// Returns the first child's value of the first match: for
			/// &lt;wsa:Action&gt;X&lt;/wsa:Action&gt; this is "X", while an empty element, one
			/// whose first child is an element, or a bad path gives null.
			/// </summary>
			public string GetValue(string strPath)
			{
				try
				{
					XmlNode xmlNode = _xmlDocument.SelectSingleNode(strPath, _xmlNamespaceManager);
					if (xmlNode == null)
						return null;
					if (xmlNode.FirstChild == null)
						return null;
					return xmlNode.FirstChild.Value;
				}
				catch
				{
					return null;
				}
			}

			/// <summary>
			/// Same lookup, but relative to the given node, so a path without // searches only
			/// beneath it.
			/// </summary>
			public string GetValue(XmlNode xmlNodeRoot, string strPath)
			{
				try
				{
					if (xmlNodeRoot == null)
						return null;
					XmlNode xmlNode = xmlNodeRoot.SelectSingleNode(strPath, _xmlNamespaceManager);
					if (xmlNode == null)
						return null;
					if (xmlNode.FirstChild == null)
						return null;
					return xmlNode.FirstChild.Value;
				}
				catch
				{
					return null;
				}
			}

			public XmlNodeList SelectNodes(string strPath)
			{
				try
				{
					return _xmlDocument.SelectNodes(strPath, _xmlNamespaceManager);
				}
				catch
				{
					return null;
				}
			}
			private string					_strData;
			private XmlDocument				_xmlDocument;
			private XmlNamespaceManager		_xmlNamespaceManager;
		}
		#endregion

		/// <summary>
		/// TTL 1 keeps multicast traffic on the local subnet.
		/// </summary>
		public bool Init(JoinEvent onJoin, LeaveEvent onLeave)
		{
			return Init(onJoin, onLeave, 1);
		}

		/// <summary>
		/// Must succeed before Start; a bind or socket-option error is logged and returns false.
		/// The callbacks are stored even then, and they later run on the socket's callback threads.
		/// </summary>
		public bool Init(JoinEvent onJoin, LeaveEvent onLeave, int nTTL)
		{
			try
			{
				_onJoin = onJoin;
				_onLeave = onLeave;

				_socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
				_socket.Bind(_ipepLocal);
				// Joining the group lets the socket hear multicast Hello, Bye and replies sent to
				// the group.
				_socket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddMembership, new MulticastOption(_ipaMulticast, IPAddress.Any));
				_socket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastTimeToLive, nTTL);

				_fInitialized = true;
				return true;
			}
			catch (Exception ex)
			{
				Log.Write("WS-Discovery::Init failed", ex);
				return false;
			}
		}

		public bool Start()
		{
			return Start(DEVICE_TYPE_GENERIC);
		}

		public bool Start(string strDeviceType)
		{
			// Calling this before a successful Init throws instead of returning false.
			if (!_fInitialized)
				throw new Exception("WS-Discovery not initialized");

			try
			{
				_strDiscoverType = strDeviceType;

				EndPoint ep = _ipepLocal;
				// Arms the first receive; each later receive is armed in OnReceiveFrom, so exactly
				// one stays pending.
				_socket.BeginReceiveFrom(_bBuffer, 0, _bBuffer.Length, SocketFlags.None, ref ep, OnReceiveFrom, null);

				_fStarted = true;

				return true;
			}
			catch (Exception ex)
			{
				Log.Write("WS-Discovery::Start failed", ex);
				return false;
			}
		}

		/// <summary>
		/// Only clears the flag and signals the event; the loop actually ends when the next
		/// datagram's callback sees the signal. Returns true if already stopped.
		/// </summary>
		public bool Stop()
		{
			try
			{
				if (!_fStarted)
					return true;

				_fStarted = false;

				if (_eventStop == null)
					return false;

				return _eventStop.Set();
			}
			catch (Exception ex)
			{
				Log.Write("WS-Discovery::Stop failed", ex);
				return false;
			}
		}

		public bool Discover()
		{
			return Discover(DEVICE_TYPE_GENERIC);
		}

		/// <summary>
		/// Needs Start first; blocks the caller across all sends, e.g. a first delay of 100 gives
		/// 100+200+400+500+500 = 1700 ms.
		/// </summary>
		public bool Discover(string strDeviceType)
		{
			if (!_fStarted)
				throw new Exception("WS-Discovery not started");

			try
			{
				_strDiscoverType = strDeviceType;

				string strWSAMessageId;
				byte[] bData = GetQueryProbe(strDeviceType, out strWSAMessageId);
				// Recorded before sending, so even a very fast ProbeMatches finds its id.
				_listProbes.Add(strWSAMessageId);

				Random rnd = new Random((int)DateTime.Now.Ticks);
				int nDelay = rnd.Next(UDP_MIN_DELAY, UDP_MAX_DELAY);
				IPEndPoint ipep = new IPEndPoint(_ipaMulticast, 3702);

				for (int nAttempt = 0; nAttempt < MULTICAST_UDP_REPEAT; nAttempt++)
				{
					// Serializes with the receive re-arming, which locks the same socket.
					lock (_socket)
					{
						_socket.SendTo(bData, ipep);
					}

					Thread.Sleep(nDelay);
					nDelay *= 2;
					if (nDelay > UDP_UPPER_DELAY)
						nDelay = UDP_UPPER_DELAY;
				}

				return true;
			}
			catch (Exception ex)
			{
				Log.Write("WS-Discovery::Discover failed", ex);
				return false;
			}
		}

		/// <summary>
		/// After closing, a pending receive that fails with ObjectDisposedException makes
		/// OnReceiveFrom clear _socket and stop re-arming.
		/// </summary>
		public void Close()
		{
			if (!_fInitialized)
				return;

			Stop();

			_socket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.DropMembership, new MulticastOption(_ipaMulticast, IPAddress.Any));
			_socket.Shutdown(SocketShutdown.Both);
			_socket.Close();
		}

		public void Dispose()
		{
			Close();
		}

		/// <summary>
		/// Returns inside the try still run the finally block, so the join check and re-arming
		/// happen for ignored messages too.
		/// </summary>
		private void OnReceiveFrom(IAsyncResult ar)
		{
			WS_Discovery_Device	dvs = null;
			string	strWSAMessageId = null;

			try
			{
				EndPoint epSource = new IPEndPoint(IPAddress.Any, 0);
				// epSource is filled with the sender's address, which later becomes the device
				// IPAddress.
				int nLength = _socket.EndReceiveFrom(ar, ref epSource);
				string strBuffer = Encoding.UTF8.GetString(_bBuffer, 0, nLength);

				WSDData	wsdata = new WSDData(strBuffer);
				// First wsa:Address anywhere in the message; for Hello, Bye and the match replies
				// this is the device endpoint address.
				string strWSAAddress = wsdata.GetValue("//wsa:Address");
				string strWSAAction = wsdata.GetValue("//wsa:Action");
				// Probe and Resolve messages from other clients, and this instance's own copies
				// looped back, are ignored.
				if (strWSAAction == _strActionProbe)
					return;
				if (strWSAAction == _strActionResolve)
					return;
				if (strWSAAction == _strActionHello)
				{
					string		strDVtypes	= wsdata.GetValue("//wsd:Types");
					// Types is compared as raw prefixed text, so "wsdp:Device" matches only when
					// the device writes the same prefix.
					string[]	strTypes	= strDVtypes.Split(new char[] {' '});
					List<string> list		= new List<string>(strTypes);
					if (list.Contains(_strDiscoverType))
					{
						// A Resolve is multicast once; its ResolveMatches comes back through this
						// same callback.
						byte[] bResolve = GetQueryResolve(strWSAAddress, out strWSAMessageId);
						_listResolves.Add(strWSAMessageId);
						IPEndPoint ipepResolve = new IPEndPoint(_ipaMulticast, 3702);
						_socket.SendTo(bResolve, ipepResolve);
					}
					return;
				}
				if (strWSAAction == _strActionBye)
				{
					// A Bye for an unknown address does nothing; the leave callback runs before
					// removal.
					if (_dictDevices.TryGetValue(strWSAAddress, out dvs))
					{
						_onLeave(this, dvs);
						_dictDevices.Remove(strWSAAddress);
						dvs = null;
					}
					return;
				}
				if (strWSAAction == _strActionResolveMatches)
				{
					string strResponseWSAMessageId = wsdata.GetValue("//wsa:RelatesTo");
					// Accept only answers to this instance's own Resolve requests.
					if (!_listResolves.Contains(strResponseWSAMessageId))
						return;
					_listResolves.Remove(strResponseWSAMessageId);
				}
				else
				if (strWSAAction == _strActionProbeMatches)
				{
					string strResponseWSAMessageId = wsdata.GetValue("//wsa:RelatesTo");
					if (!_listProbes.Contains(strResponseWSAMessageId))
						return;
				}
				else
					return;

				byte[] bGet = null;
				// Without an endpoint address no Get can be built, so the message is dropped.
				if (!string.IsNullOrEmpty(strWSAAddress))
					bGet = GetQueryGet(strWSAAddress, out strWSAMessageId);

				if (bGet == null)
					return;

				string strDVaddrs = wsdata.GetValue("//wsd:XAddrs");
				// Posts the Get synchronously to the first address in XAddrs, so the receive loop
				// waits for the HTTP reply.
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(strDVaddrs.Split(new char[] {' '}, StringSplitOptions.RemoveEmptyEntries)[0]);
				request.Method = "POST";
				request.ContentType = "application/soap+xml";
				request.ContentLength = bGet.Length;

				using (Stream stream = request.GetRequestStream())
					stream.Write(bGet, 0, bGet.Length);
				WebResponse webResponse = request.GetResponse();
				using (StreamReader sr = new StreamReader(webResponse.GetResponseStream()))
					strBuffer = sr.ReadToEnd();

				// dvs is created only after the HTTP reply, so a failed fetch leaves it null and
				// raises no join.
				dvs = new WS_Discovery_Device();
				dvs.Address			= strWSAAddress;
				dvs.XAddrs.Add(strDVaddrs);
				dvs.Types.Add(wsdata.GetValue("//wsd:Types"));
				if (epSource is IPEndPoint)
				{
					IPEndPoint ipepSource	= (IPEndPoint)epSource;
					dvs.IPAddress			= ipepSource.Address.ToString();
				}

				// The metadata reply is parsed separately; a field stays null when its element is
				// missing.
				wsdata = new WSDData(strBuffer);
				dvs.Manufacturer		= wsdata.GetValue("//wdp:Manufacturer");
				dvs.ManufacturerUrl		= wsdata.GetValue("//wdp:ManufacturerUrl");
				dvs.ModelName			= wsdata.GetValue("//wdp:ModelName");
				dvs.ModelNumber			= wsdata.GetValue("//wdp:ModelNumber");
				dvs.ModelUrl			= wsdata.GetValue("//wdp:ModelUrl");
				dvs.PresentationUrl		= wsdata.GetValue("//wdp:PresentationUrl");
				dvs.Category			= wsdata.GetValue("//un0:DeviceCategory");
				dvs.FriendlyName		= wsdata.GetValue("//wdp:FriendlyName");
				dvs.FirmwareVersion		= wsdata.GetValue("//wdp:FirmwareVersion");
				dvs.SerialNumber		= wsdata.GetValue("//wdp:SerialNumber");

				// Hosted services are added first, then Host entries, all into the same Services
				// list.
				XmlNodeList xmlNodeListHosted = wsdata.SelectNodes("//wdp:Hosted");
				foreach (XmlNode xmlNodeHosted in xmlNodeListHosted)
				{
					WS_Discovery_Service svc = new WS_Discovery_Service();
					svc.Address		= wsdata.GetValue(xmlNodeHosted, "wsa:EndpointReference/wsa:Address");
					svc.Types		= wsdata.GetValue(xmlNodeHosted, "wdp:Types");
					svc.ServiceId	= wsdata.GetValue(xmlNodeHosted, "wdp:ServiceId");
					dvs.Services.Add(svc);
				}

				XmlNodeList xmlNodeListHost = wsdata.SelectNodes("//wdp:Host");
				foreach (XmlNode xmlNodeHost in xmlNodeListHost)
				{
					WS_Discovery_Service svc = new WS_Discovery_Service();
					svc.Address		= wsdata.GetValue(xmlNodeHost, "wsa:EndpointReference/wsa:Address");
					svc.Types		= wsdata.GetValue(xmlNodeHost, "wdp:Types");
					svc.ServiceId	= wsdata.GetValue(xmlNodeHost, "wdp:ServiceId");
					dvs.Services.Add(svc);
				}
			}
			catch (ObjectDisposedException)
			{
				_socket = null;
			}
			catch (Exception ex)
			{
				Log.Write("WS-Discovery::OnReceiveFrom failed", ex);
			}
			finally
			{
				// Runs even after an exception, so a device built before a later failure is
				// reported with the fields filled so far. Repeated replies for a known address are
				// fetched but not joined again.
				if ((dvs != null) && (!_dictDevices.ContainsKey(dvs.Address)))
				{
					_onJoin(this, dvs);
					_dictDevices.Add(dvs.Address, dvs);
				}

				// A zero timeout only tests the stop signal without blocking.
				if (!_eventStop.WaitOne(0, false))
				{
					if (_socket != null)
					{
						EndPoint ep = _ipepLocal;
						lock (_socket)
						{
							try
							{
								_socket.BeginReceiveFrom(_bBuffer, 0, _bBuffer.Length, SocketFlags.None, ref ep, OnReceiveFrom, null);
							}
							catch (ObjectDisposedException)
							{
							}
							catch (Exception ex)
							{
								Log.Write("WS-Discovery::BeginReceiveFrom failed", ex);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Ids have the form urn:uuid: followed by a new GUID in hyphenated form.
		/// </summary>
		private byte[] GetQueryProbe(string strDeviceType, out string strWSAMessageId)
		{
			strWSAMessageId = WS_Discovery.URN_UUID + Guid.NewGuid().ToString();
			return GetQueryProbe(strDeviceType, strWSAMessageId);
		}

		private byte[] GetQueryProbe(string strDeviceType, string strWSAMessageId)
		{
			// An empty type falls back to the generic device type.
			if (string.IsNullOrEmpty(strDeviceType))
				strDeviceType = WS_Discovery.DEVICE_TYPE_GENERIC;
			if (string.IsNullOrEmpty(strWSAMessageId))
				throw new ArgumentNullException("strWSAMessageId");

			string strQuery = _strProbe1 + strWSAMessageId + _strProbe2 + strDeviceType + _strProbe3;
			return Encoding.UTF8.GetBytes(strQuery);
		}

		private byte[] GetQueryGet(string strWSATo, out string strWSAMessageId)
		{
			strWSAMessageId = WS_Discovery.URN_UUID + Guid.NewGuid().ToString();
			return GetQueryGet(strWSATo, strWSAMessageId);
		}

		private byte[] GetQueryGet(string strWSATo, string strWSAMessageId)
		{
			if (string.IsNullOrEmpty(strWSATo))
				throw new ArgumentNullException("strWSATo");
			if (string.IsNullOrEmpty(strWSAMessageId))
				throw new ArgumentNullException("strWSAMessageId");

			string strQuery = _strGet1 + strWSATo + _strGet2 + strWSAMessageId + _strGet3;
			return Encoding.UTF8.GetBytes(strQuery);
		}

		private byte[] GetQueryResolve(string strWSAAddress, out string strWSAMessageId)
		{
			strWSAMessageId = WS_Discovery.URN_UUID + Guid.NewGuid().ToString();
			return GetQueryResolve(strWSAAddress, strWSAMessageId);
		}

		private byte[] GetQueryResolve(string strWSAAddress, string strWSAMessageId)
		{
			if (string.IsNullOrEmpty(strWSAAddress))
				throw new ArgumentNullException("strWSAAddress");
			if (string.IsNullOrEmpty(strWSAMessageId))
				throw new ArgumentNullException("strWSAMessageId");

			string strQuery = _strResolve1 + strWSAMessageId + _strResolve2 + strWSAAddress + _strResolve3;
			return Encoding.UTF8.GetBytes(strQuery);
		}

		/// <summary>
		/// Same lookup as WSDData.GetValue but with a caller-supplied namespace manager; a null
		/// root or manager gives null.
		/// </summary>
		private string GetValue(XmlNode xmlNodeRoot, string strPath, XmlNamespaceManager xmlNamespaceManager)
		{
			try
			{
				if (xmlNodeRoot == null)
					return null;
				if (xmlNamespaceManager == null)
					return null;
				XmlNode xmlNode = xmlNodeRoot.SelectSingleNode(strPath, xmlNamespaceManager);
				if (xmlNode == null)
					return null;
				if (xmlNode.FirstChild == null)
					return null;
				return xmlNode.FirstChild.Value;
			}
			catch
			{
				return null;
			}
		}

        /// <summary>
        /// Blocking helper. It initializes with organization-scope TTL, starts, probes for
        /// deviceType, waits ms milliseconds, then stops and disposes. It returns the devices the
        /// join callback collected. If Init fails, Start throws.
        /// </summary>
        public static List<WS_Discovery_Device> Discover(string deviceType, int ms) {
            WS_Discovery disco = new WS_Discovery();
			var result = new List<WS_Discovery_Device>();
			disco.Init( ( s, dvs ) => {
				result.Add(dvs);
			}, (s,dvs) => {}, WS_Discovery.TTL_ORGANIZATION);
            disco.Start();
            disco.Discover(deviceType);

            Thread.Sleep(ms);

            disco.Stop();
            disco.Dispose();

            return result;
        }
	}
}
