/*
 * Runs a TCP server that takes a single client, and only one connecting from the same host address
 * as the listening socket. Start keeps both ports and goes through Reconnect, which starts the
 * listener and moves accepting to a thread-pool worker. Reconnect then broadcasts the listen port
 * over UDP until that worker reports a client or about three seconds pass; StartLocal only
 * listens. _fConnected is the state shared across threads: the worker sets it, the broadcast loop
 * polls it, and Reconnect and Close clear it.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using Alnotor.Communication;

namespace Alnotor.Network.Server
{
	/// <summary>
	/// Класс необходимый для соединения с мобильным устройством, 
	/// для доступа к статической памяти.
	/// </summary>
	public class Tcp: Base
	{
		private TcpListener _tcpListener;						// Слушатель входящих TCP-соединений
		private int _nListenPort;										// Порт, с которым слушаем TCP-соединения
		private int _nBroadcastPort;									// Порт, куда отсылаем широковещательные пакеты
		/// <summary>
		/// Set only by AcceptThread on the pool thread; cleared by Reconnect and Close so that a
		/// later start accepts a new client.
		/// </summary>
		private bool _fConnected;										// Клиент законектился?

		/// <summary>
		/// Заново запустить сервер
		/// </summary>
		/// <returns></returns>
		protected override bool Reconnect()
		{
			if (!base.Reconnect ())
				return false;

			// Cleared before listening so the broadcast loop waits for a fresh client.
			_fConnected = false;

			// Слушаем входящие TCP-коннекты
			if (!Listen ())
				return false;

			// Рассылаем по всем сетям широковещательные пакеты, пока кто-нибудь не законнектится
			if (!Broadcast ())
				return false;
			return true;
		}

		private bool Broadcast()
		{
			try
			{
				// The payload is the listen port as 4 bytes in machine byte order; port 5000 on a
				// little-endian host gives 88 13 00 00.
				byte[] arrBroadcastData = BitConverter.GetBytes (_nListenPort);

				// Меняем курсор на песочные часы, в течение последующих трёх секунд отсылаем UDP бродкасты на все локальные статические интерфейсы
				Cursor.Current = Cursors.WaitCursor;
				int nTicks = 3;
				// At most three rounds of broadcast plus a one-second sleep, so about three
				// seconds; the loop leaves early once AcceptThread sets _fConnected.
				while (!_fConnected && nTicks != 0)
				{
					BroadcastOnLocalInterfaces (arrBroadcastData, _nBroadcastPort);
					nTicks--;
					Thread.Sleep (1000);
				}
				Cursor.Current = Cursors.Default;

				// With no client in that window Start fails, although the listener and its accept
				// loop keep running.
				if (!_fConnected)
					return false;

				return true;
			}
			catch (Exception e)
			{
				ProcessException (e);
				return false;
			}
		}

		private bool Listen()
		{
			try
			{
				// IPAddress.Any binds the port on every local interface; a port already in use
				// throws into the catch.
				_tcpListener = new TcpListener (new IPEndPoint (IPAddress.Any, _nListenPort));
				_tcpListener.Start ();

				// Слушаем входящее соединение в другом потоке асинхронно
				ThreadPool.QueueUserWorkItem (new WaitCallback (AcceptThread), null);
				return true;
			}
			catch (Exception e)
			{
				ProcessException (e);
				return false;
			}
		}

		/// <summary>
		/// Ждёт входящих соединений, слушает указанный порт.
		/// </summary>
		/// <param name="objParam"></param>
		private void AcceptThread(object objParam)
		{
			IPEndPoint ep = new IPEndPoint (IPAddress.Any, _nListenPort);
			Log.Write ("Server: listening on port " + _nListenPort);

			// The loop ends only after Close has stopped the listener and set it to null; failed
			// accepts are swallowed and retried.
			while (_tcpListener != null)
			{
				TcpClient tcpClient = null;
				// Здесь поток блокируется до тех пор, пока нет входящих коннектов
				try
				{
					tcpClient = _tcpListener.AcceptTcpClient ();
				}
				catch
				{ }

				if (tcpClient == null)
					continue;
				if (_fConnected)
				{
					tcpClient.Close ();
					continue;
				}
				_tcpClient = tcpClient;

				// Входящий коннект определён, проверяем, что локальный и удалённый адреса соединения совпадают
        if (_tcpClient != null)
        {
          IPEndPoint ipClientLocal = _tcpClient.Client.LocalEndPoint as IPEndPoint;
          IPEndPoint ipClientRemote = _tcpClient.Client.RemoteEndPoint as IPEndPoint;
          if (!ipClientLocal.Address.Equals(ipClientRemote.Address))
          {
            _tcpClient.Close();
            _tcpClient = null;
            continue;
          }

          // Set before OnConnect so the broadcast loop stops and any later connection is closed at
          // once.
          _fConnected = true;
          ep = _tcpClient.Client.RemoteEndPoint as IPEndPoint;

          int nPathMTU = Common.GetPathMTU (ep.Address);
          Log.Write ("Server: client connected from " + ep.ToString () + ", path MTU is " + nPathMTU);

          // Вызываем событие OnConnect, которое оповестит все блоки об успешном соединении
          OnConnect (ep);
        }
			}
		}

		/// <summary>
		/// Запускает сервер.
		/// </summary>
		/// <param name="nListenPort">Порт, на котором ждём входящих соединений?</param>
		/// <returns></returns>
		public bool StartLocal(int nListenPort)
		{
			_nListenPort = nListenPort;
			if (!base.Reconnect ())
				return false;

			// Слушаем входящие TCP-коннекты
			return Listen ();
		}

		/// <summary>
		/// Starts listening
		/// </summary>
		/// <param name="nListenPort">Our connect port</param>
		/// <param name="nBroadcastPort">Port to broadcast to</param>
		/// <returns>Success?</returns>
		public bool Start(int nListenPort, int nBroadcastPort)
		{
			_nListenPort = nListenPort;
			_nBroadcastPort = nBroadcastPort;
			return Reconnect ();
		}

		/// <summary>
		/// Завершает работу объекта, вызывает освобождение памяти.
		/// </summary>
		/// <returns>Удачно закрылся?</returns>
		public override bool Close()
		{
			if (!base.Close ())
				return false;

			// Stopping and clearing the listener ends the accept loop; if base.Close fails, none
			// of this runs.
			if (_tcpListener != null)
			{
				_tcpListener.Stop ();
				_tcpListener = null;
			}
			_fConnected = false;
			return true;
		}
	}
}
