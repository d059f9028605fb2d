/*
 * Drives a handheld RFID reader through the BRI.NET BRIReader API, connecting in the background
 * and running reads and writes on worker threads. TurnOn records the host control and starts
 * ConnectReader_Async, which retries ConnectReader every five seconds until a BRIReader is open
 * and then sets readerConnectionMutex. ReadTags and WriteTagsInt store a BRI command and start a
 * read or write worker. Each worker blocks until the reader is connected, its own gate is open and
 * the center trigger is held, then runs the command and reports results on the host thread through
 * host.Invoke. Reading and writing exclude each other by resetting the other's gate.
 */
using System;
using System.Windows.Forms;
using System.Threading;

using Intermec.DataCollection.RFID;
using MelleVia;
using System.IO;
using Alnotor.CompactForms;
using Alnotor.Parsing;
using System.Collections.Generic;
using Alnotor.Compact.Core.Microsoft;
using Alnotor.Licensing;

namespace Alnotor.Compact.Core.Intermec
{
	public class IntermecRfidReader : RfidReader, IDisposable
	{
		/// <summary>
		/// Pause between connection attempts in ConnectReader_Async, in milliseconds (5 * 1000 = 5
		/// s).
		/// </summary>
		public const int RfidDeviceReconnectionTimeout = 5 * 1000;

		//Интерфейс работы с DCE клиентом BRI.NET ( http://www.intermec.cz/sdk/datacollection/quickstart.aspx )
		private BRIReader reader;
		//Интерфейс настройки среды .NET для работы с BRI.NET ( http://www.intermec.cz/sdk/datacollection/rfid_bri.aspx ).
		private BRIReader dce;

		/// <summary>
		/// Control, на котором должны будут вызываться event handlers от reader'а.
		/// </summary>
		private Control host;
		/// <summary>
		/// Background connector; ConnectReader sets this to null on success, which ends
		/// ConnectReader_Async, so TurnOn can start a new one later.
		/// </summary>
		private Thread connectionThread;
		/// <summary>
		/// Set while the reader is connected and turned on; both workers wait on it before every
		/// command, and TurnOn and TurnOff open and close it.
		/// </summary>
		private ManualResetEvent readerConnectionMutex;

		/// <summary>
		/// Mirrors the center trigger: the trigger handler sets it on press and resets it on
		/// release, so workers run commands only while the trigger is held.
		/// </summary>
		private ManualResetEvent centralTriggerMutex;

		private bool turnedOn = false;
		private EVTADV_CenterTrigger_EventArgs.STATE centralTriggerState = EVTADV_CenterTrigger_EventArgs.STATE.OFF;
		private EVTADV_DeviceConnectStateEventArgs.States deviceConnectState = EVTADV_DeviceConnectStateEventArgs.States.NOT_CONNECTED;
		private bool rfidLicenseOK = false;
		private bool disposing = false;
		/// <summary>
		/// Makes State report Writing; WriteTagsInt sets it, and ReadTags_Impl and each pass of the
		/// write loop clear it.
		/// </summary>
		private bool readerIsWritingTheTag;

		private String errorString;

		/// <summary>
		/// Static with fixed seeds, so all instances share one repeatable sequence; only
		/// CheckRfidLicense uses them.
		/// </summary>
		private static readonly Random rand1 = new Random(7);
		private static readonly Random rand2 = new Random(69);

		public IntermecRfidReader()
			: base()
		{
			readerConnectionMutex = new ManualResetEvent(false);
			centralTriggerMutex = new ManualResetEvent(false);
		}

		public override RfidReaderCapabilities GetCapabilities()
		{
			return null;
		}

		public override uint TxPower
		{
			get
			{
				return 50;
			}
			set
			{
			}
		}

		/// <summary>
		/// If the same control is passed while connecting or connected, handlers are removed and
		/// then re-added so none is subscribed twice, and the connection gate is reopened.
		/// Otherwise the gate is closed, the old reader is disposed and a connection thread is
		/// started unless one is already running.
		/// </summary>
		public override void TurnOn(Control control)
		{
			if (host == control)
			{
				if (deviceConnectState == EVTADV_DeviceConnectStateEventArgs.States.CONNECTING
					|| (reader != null && reader.IsConnected))
				{
					RemoveEventHandlers();
					AddEventHandlers();

					readerConnectionMutex.Set();
					turnedOn = true;
					return;
				}
			}
			readerConnectionMutex.Reset();

			host = control;
			if (reader != null)
			{
				RemoveEventHandlers();
				try
				{
					reader.Dispose();
				}
				catch { }
				reader = null;
			}

			if (connectionThread == null)
			{
				connectionThread = new Thread(ConnectReader_Async);
				connectionThread.Start();
			}
			turnedOn = true;
		}
		/// <summary>
		/// Closes the connection, read and write gates and disables the center button, but leaves
		/// the reader connected so TurnOn can resume it.
		/// </summary>
		public override void TurnOff()
		{
			readerConnectionMutex.Reset();
			if (readTagsMutex != null)
				readTagsMutex.Reset();
			if (writeTagsMutex != null)
				writeTagsMutex.Reset();
			if (reader != null)
				reader.RFIDButtonDisable(BRIReader.RFIDButtonIDs.Center); // In background mode. Disable reading.
			turnedOn = false;
			// Set followed by Reset wakes workers already blocked on the trigger, so they loop
			// round, see turnedOn false and block again on the closed gates.
			centralTriggerMutex.Set();
			centralTriggerMutex.Reset();
		}

		// Written from the reader base (135): reading and writing are permitted while the reader is connected.
		public override bool AllowTagReading
		{
			get { return reader != null && reader.IsConnected; }
		}

		public override bool AllowTagWriting
		{
			get { return reader != null && reader.IsConnected; }
		}

		/// <summary>
		/// When connected, Writing ranks above Reading (trigger held), which ranks above Ready.
		/// Without a connection, deviceConnectState picks Initializing, NotInitialized or Unknown,
		/// and a null reader is always NotInitialized.
		/// </summary>
		public override RfidReaderState State
		{
			get
			{
				if (reader == null)
					return RfidReaderState.NotInitialized;
				else if (reader.IsConnected)
				{
					if (readerIsWritingTheTag)
						return RfidReaderState.Writing;
					else if (centralTriggerState == EVTADV_CenterTrigger_EventArgs.STATE.ON)
						return RfidReaderState.Reading;
					else
						return RfidReaderState.Ready;
				}
				else
				{
					if (deviceConnectState == EVTADV_DeviceConnectStateEventArgs.States.CONNECTING)
						return RfidReaderState.Initializing;
					else if (deviceConnectState == EVTADV_DeviceConnectStateEventArgs.States.NOT_CONNECTED)
						return RfidReaderState.NotInitialized;
					else
						return RfidReaderState.Unknown;
				}
			}
		}
		/// <summary>
		/// Subscribers are raised on the host control's thread, since BRI events and worker threads
		/// are not the UI thread. The base call is wrapped: Mono's Invoke calls a delegate made of
		/// base.OnStateChanged virtually, which would land here again.
		/// </summary>
		protected override void OnStateChanged()
		{
			if (host != null)
				host.Invoke(new ThreadStart(delegate { base.OnStateChanged(); }));
			else
				base.OnStateChanged();
		}
		/// <summary>
		/// Raises the state change from a new thread, so the caller does not wait on host.Invoke.
		/// </summary>
		protected void OnStateChanged_Async()
		{
			new Thread(OnStateChanged).Start();
		}

		public override string ErrorString
		{
			get
			{
				return errorString;
			}
		}

		/// <summary>
		/// Exits when a successful ConnectReader clears connectionThread, or when disposing;
		/// between attempts it sleeps for RfidDeviceReconnectionTimeout.
		/// </summary>
		private void ConnectReader_Async()
		{
			while (true)
			{
				try
				{
					if (connectionThread == null)
						return;
					if (reader == null || !reader.IsConnected)
					{
						if (deviceConnectState != EVTADV_DeviceConnectStateEventArgs.States.CONNECTING) // Skip if some other thread is connecting the device right now
							ConnectReader();
					}
					if (connectionThread == null)
						return;
					Thread.Sleep(RfidDeviceReconnectionTimeout);
					if (disposing)
						return;
				}
				catch
				{
					//avoid *any* exceptions - for example, if oject is not disposed in time, or even if VM is running out of memory
				}
			}
		}

		/// <summary>
		/// Reports CONNECTING first, then requires the DCE transport; without it the state goes to
		/// NOT_CONNECTED and the next loop pass retries. A BasicReaderException leaves reader null
		/// and the state INVALID, with the message and code in errorString.
		/// </summary>
		private void ConnectReader()
		{
			errorString = null;
			deviceConnectState = EVTADV_DeviceConnectStateEventArgs.States.CONNECTING;
			OnStateChanged();

			if (!EnableDCETransport())
			{
				deviceConnectState = EVTADV_DeviceConnectStateEventArgs.States.NOT_CONNECTED;
				reader = null;
				OnStateChanged();
				return;
			}

			if (reader != null)
				reader.Dispose();

			string lastFolder = null;
			BRIReader.LoggerOptionsAdv options = new BRIReader.LoggerOptionsAdv();
			options.LogFilePath = Path.Combine(Alnotor.Warehouse.PathConfiguration.MainPath, "rfidDebugLog.txt");
			options.ShowNonPrintableChars = true;
			options.MaxFileSize = 200000;

			try
			{
				reader = new BRIReader(host, lastFolder, options);

				//Strictly necessary for Ring and C1
				reader.Attributes.RFIDTagType = BRIReader.RFIDTagTypes.ISO181006;

				reader.RFIDButtonEnable(BRIReader.RFIDButtonIDs.Center);
				AddEventHandlers();

				deviceConnectState = EVTADV_DeviceConnectStateEventArgs.States.CONNECTED;
				readerConnectionMutex.Set();
				connectionThread = null;
			}
			catch (BasicReaderException be)
			{
				Log.Write("ConnectReader() BasicReaderException " + be.ErrorCode, be);
				Log.Write("Попробуйте перезагрузить ТСД. Если всё равно не работает - проверьте, может быть вы удалили из автозагрузки какие-то важные компоненты системы.");
				reader = null;
				errorString = be.Message + " code " + be.ErrorCode;
				deviceConnectState = EVTADV_DeviceConnectStateEventArgs.States.INVALID;
			}
			OnStateChanged();
		}
		private void AddEventHandlers()
		{
			try
			{
				if (reader == null)
					return;
				reader.EventHandlerTag += reader_EventHandlerTag;
				reader.EventHandlerCenterTrigger += reader_EventHandlerCenterTrigger;
				reader.EventHandlerDeviceConnectState += reader_EventHandlerDeviceConnectState;
			}
			catch (Exception e)
			{
				Log.Write("Exception trying to create event handlers", e);
			}
		}
		private void RemoveEventHandlers()
		{
			try
			{
				if (reader == null)
					return;
				reader.EventHandlerTag -= reader_EventHandlerTag;
				reader.EventHandlerCenterTrigger -= reader_EventHandlerCenterTrigger;
				reader.EventHandlerDeviceConnectState -= reader_EventHandlerDeviceConnectState;
			}
			catch (Exception e)
			{
				Log.Write("Exception trying to remove event handlers", e);
			}
		}

		/// <summary>
		/// Reuses dce while it is connected. Otherwise it opens a BRIReader on the local DCE port,
		/// asks for adminstatus and turns it on if the reply lacks ADMINSTATUS=ON; success means
		/// the last reply contains no ERR. The connection is kept as dce only on success and
		/// disposed otherwise; exceptions set errorString and return false.
		/// </summary>
		public bool EnableDCETransport()
		{
			if (dce != null && dce.IsConnected)
				return true;
			bool o_success = false;

			try
			{
				//Подключаемся к DCE клиенту
				BRIReader br = new BRIReader(null, "TCP://127.0.0.1:2188");
				//Проверяем статус сервера
				string status = br.Execute("device 1 attrib adminstatus");
				if (status.IndexOf("ADMINSTATUS=ON", 0) == -1)
				{
					//Устанавливаем сервер в административный статус ADMINSTATUS=ON
					status = br.Execute("device 1 attrib adminstatus=on");
				}
				if (status.IndexOf("ERR") == -1)
					o_success = true;
				else
					o_success = false;

				br.EventHandlerDCE += DCEConfig_EventHandlerDCE;

				if (o_success)
					dce = br;
				else
					br.Dispose();
			}
			catch (BasicReaderException eb)
			{
				o_success = false;
				errorString = eb.Message + " code " + eb.ErrorCode;
				Log.Write("EnableDCETransport BasicReaderException" + eb.ErrorCode, eb);
			}
			catch (Exception e)
			{
				o_success = false;
				errorString = e.Message;
				Log.Write("EnableDCETransport", e);
			}
			return o_success;
		}

		#region dce callbacks

		private void DCEConfig_EventHandlerDCE(object sender, EVTADV_DCE_EventArgs EvtArgs)
		{

		}

		#endregion

		/// <summary>
		/// Reads the rfidEnabled license option while not yet licensed, and also on about one call
		/// in five once licensed; nothing here clears a positive result. Returns true if licensed,
		/// and otherwise still true unless rand2 yields 2, about four calls in five. Lookup errors
		/// are swallowed.
		/// </summary>
		private bool CheckRfidLicense()
		{
			if (!rfidLicenseOK || rand1.Next(5) == 1)
			{
				try
				{
					LicensingInfo li = LicenseManager.GetLicense(null);
					if (li != null)
					{
						string o_rfidEnabled = li.GetOption("rfidEnabled");
						if ("true".Equals(o_rfidEnabled))
							rfidLicenseOK = true;
					}
				}
				catch { }
			}
			return rfidLicenseOK || rand2.Next(5) != 2;
		}

		/// <summary>
		/// The lock keeps concurrent Dispose calls apart; the reader is disposed on a separate
		/// thread, so Dispose returns without waiting for it.
		/// </summary>
		public override void Dispose()
		{
			lock (this)
			{
				disposing = true;
				TurnOff();
				if (reader != null)
					new Thread(DisposeReader_Async).Start();
			}
		}

		/// <summary>
		/// Each event is set before it is closed, which releases threads still waiting on it; any
		/// failure is swallowed, and reader and dce are always cleared.
		/// </summary>
		private void DisposeReader_Async()
		{
			try
			{
				reader.Dispose();
				dce.Dispose();
				centralTriggerMutex.Set();
				centralTriggerMutex.Close();
				readTagsMutex.Set();
				readTagsMutex.Close();
				writeTagsMutex.Set();
				writeTagsMutex.Close();

				readerConnectionMutex.Close();
			}
			catch { }
			finally
			{
				reader = null;
				dce = null;
			}
		}

		/// <summary>
		/// On NOT_CONNECTED the reader is dropped and TurnOn(host) runs with the same host. Because
		/// reader is now null and the state is NOT_CONNECTED, TurnOn takes the full path: it closes
		/// the gate and starts a connection thread if none is running.
		/// </summary>
		void reader_EventHandlerDeviceConnectState(object sender, EVTADV_DeviceConnectStateEventArgs EvtArgs)
		{
			try
			{
				deviceConnectState = EvtArgs.DeviceConnectState;
				switch (EvtArgs.DeviceConnectState)
				{
					case EVTADV_DeviceConnectStateEventArgs.States.NOT_CONNECTED:
						{
							RemoveEventHandlers();
							reader = null;
							TurnOn(host);
							break;
						}
					case EVTADV_DeviceConnectStateEventArgs.States.CONNECTING:
						{
							break;
						}
					case EVTADV_DeviceConnectStateEventArgs.States.CONNECTED:
						{
							AddEventHandlers();
						}
						break;
				}
				OnStateChanged();
			}
			catch (Exception e)
			{
				Log.Write("reader_EventHandlerDeviceConnectState", e);
			}
		}

		void reader_EventHandlerTag(object sender, EVTADV_Tag_EventArgs EvtArgs)
		{
		}

		/// <summary>
		/// Keeps centralTriggerState for State, and opens or closes centralTriggerMutex, which lets
		/// workers execute commands only while the trigger is held.
		/// </summary>
		void reader_EventHandlerCenterTrigger(object sender, EVTADV_CenterTrigger_EventArgs EvtArgs)
		{
			centralTriggerState = EvtArgs.CenterTriggerState;
			switch (EvtArgs.CenterTriggerState)
			{
				case EVTADV_CenterTrigger_EventArgs.STATE.ON:
					{
						centralTriggerMutex.Set();
						break;
					}
				case EVTADV_CenterTrigger_EventArgs.STATE.OFF:
					{
						centralTriggerMutex.Reset();
						break;
					}
			}
		}

		#region Интерфейс IRfidReader

		/// <summary>
		/// Keeps the original command for result parsing and event arguments, then hands its BRI
		/// form to ReadTags_Impl.
		/// </summary>
		public override void ReadTags(RfidReadCommand command)
		{
			if (command == null)
				throw new ArgumentNullException("command");

			readTagsRfidCommand = command;
			ReadTags_Impl(BriCommandBuilder.BuildReadCommand(command));
		}

		/// <summary>
		/// Switches to reading: closes the write gate, clears the writing flag and opens the read
		/// gate. The worker is started only when none is alive, since it clears readTagsThread when
		/// it exits.
		/// </summary>
		private void ReadTags_Impl(String command)
		{
			readTagsBriCommand = command;
			if (writeTagsMutex != null)
				writeTagsMutex.Reset();
			readerIsWritingTheTag = false;
			if (readTagsMutex == null)
				readTagsMutex = new ManualResetEvent(true);
			else
				readTagsMutex.Set();
			if (readTagsThread == null)
			{
				readTagsThread = new Thread(ReadTags_Async);
				readTagsThread.IsBackground = true;
				readTagsThread.Priority = ThreadPriority.BelowNormal;
				readTagsThread.Start();
			}

			if (reader != null)
				reader.RFIDButtonEnable(BRIReader.RFIDButtonIDs.Center);
		}

		private String readTagsBriCommand;
		private RfidReadCommand readTagsRfidCommand;

		private ManualResetEvent readTagsMutex;
		private Thread readTagsThread;
		private void ReadTags_Async()
		{
			// Once connected, stops any read already running on the reader; a failure here is only
			// logged.
			readerConnectionMutex.WaitOne();
			try
			{
				reader.Execute("READ STOP");
			}
			catch (Exception e)
			{
				Log.Write("Intermec ReadTags_Async", e);
			}

			while (true)
			{
				// Blocks until the reader is connected, reading is enabled and the trigger is
				// held; each command runs only while all three are open.
				readerConnectionMutex.WaitOne();
				readTagsMutex.WaitOne();
				centralTriggerMutex.WaitOne();

				// When turned off, loops back to the gates, which TurnOff has closed, instead of
				// executing.
				if (!turnedOn)
					continue;

				// Exiting clears readTagsThread, so the next ReadTags_Impl starts a fresh worker.
				if (disposing || reader == null || !reader.IsConnected)
				{
					readTagsThread = null;
					return;
				}
				try
				{
					String result = reader.Execute(readTagsBriCommand);
					// A no-tag reply is not reported; the loop reads again while the trigger stays
					// held.
					if (result.StartsWith(BRIConstants.ATTRIBUTE_NOTAG))
					{
						continue;
					}
					// Events are raised on the host control's thread; a reply that does not end in
					// OK> becomes errorString and a failed read.
					if (result.EndsWith("OK>"))
					{
						host.Invoke((RfidSuccessEventDelegate)OnSuccessfulRead, readTagsRfidCommand, ParseResult(result));
					}
					else
					{
						errorString = result;
						host.Invoke((RfidFailEventDelegate)OnFailedRead, readTagsRfidCommand, new Exception(result), ParseResult(result));
					}
				}
				catch (Exception e)
				{
					Log.Write("Intermec ReadTags_Async", e);
				}
			}
		}

		/// <summary>
		/// Splits the reply into event records and stops at the record ending with the success
		/// marker. It keeps each tag BriResultParser builds from the earlier records and drops
		/// records it returns null for.
		/// </summary>
		private RfidTag[] ParseResult(String result)
		{
			var o_result = new List<RfidTag>();
			BriResultParser briResultParser = new BriResultParser();
			foreach (String read in result.Split(BRIConstants.EVENT_END_INVERT))
			{
				if (read.EndsWith(BRIConstants.BRI_COMMAND_SUCCESS))
					break;
				RfidTag tag = briResultParser.ParseReadResult(read, readTagsRfidCommand);
				if (tag != null)
					o_result.Add(tag);
			}
			return o_result.ToArray();
		}

		/// <summary>
		/// Without a license, tags are not passed on; a message naming the first tag is shown
		/// instead, and nothing is shown when there are no tags.
		/// </summary>
		protected override void OnSuccessfulRead(RfidCommand command, params RfidTag[] tags)
		{
			if (CheckRfidLicense())
				base.OnSuccessfulRead(command, tags);
			else if (tags.Length > 0)
				Alnotor.CompactForms.MessageBox.Show(string.Format("Не обнаружена лицензия для работы RFID - работа в демо-режиме.  Метка {0} не будет прочитана.", tags[0].TagId));
		}

		private delegate void RfidSuccessEventDelegate(RfidCommand command, params RfidTag[] tags);
		private delegate void RfidFailEventDelegate(RfidCommand command, Exception error, params RfidTag[] tags);



		/// <summary>
		/// Switches to writing: closes the read gate, opens the write gate and starts the worker
		/// only if none is alive. When the trigger is already held, its event is set again so the
		/// write runs without a new press; OnStateChanged then reports Writing.
		/// </summary>
		protected override void WriteTagsInt(RfidWriteCommand command, bool immediately)
		{
			readerIsWritingTheTag = true;
			if (readTagsMutex != null)
				readTagsMutex.Reset();
			writeTagsRfidCommand = command;
			writeTagsBriCommand = BriCommandBuilder.BuildWriteCommand(command);
			if (writeTagsMutex == null)
				writeTagsMutex = new ManualResetEvent(true);
			else
				writeTagsMutex.Set();
			if (writeTagsThread == null)
			{
				writeTagsThread = new Thread(WriteTags_Async);
				writeTagsThread.Priority = ThreadPriority.BelowNormal;
				writeTagsThread.IsBackground = true;
				writeTagsThread.Start();
			}

			if (reader != null)
				reader.RFIDButtonEnable(BRIReader.RFIDButtonIDs.Center);

			if (centralTriggerState == EVTADV_CenterTrigger_EventArgs.STATE.ON)
				centralTriggerMutex.Set();
			OnStateChanged();
		}

		private String writeTagsBriCommand;
		private RfidWriteCommand writeTagsRfidCommand;

		private ManualResetEvent writeTagsMutex;
		private Thread writeTagsThread;
		/// <summary>
		/// Each outer pass stops any running read, then tries the write command until a tag answers
		/// or the retry limit is reached.
		/// </summary>
		private void WriteTags_Async()
		{
			readerConnectionMutex.WaitOne();
			while (true)
			{
				try
				{
					try
					{
						reader.Execute("READ STOP");
					}
					catch (Exception e)
					{
						Log.Write("Intermec WriteTags_Async", e);
					}
					var counter = 0;
					bool skip = false;
					String result = null;
					while (true)
					{
						readerConnectionMutex.WaitOne();
						writeTagsMutex.WaitOne();
						centralTriggerMutex.WaitOne();

						if (!turnedOn)
						{
							skip = true;
							break;
						}

						if (disposing || reader == null)
						{
							writeTagsThread = null;
							return;
						}

						result = reader.Execute(writeTagsBriCommand);

						// Retries when no tag answers, or when the reply ends in the success
						// marker but carries the write-error marker.
						if (result.StartsWith(BRIConstants.ATTRIBUTE_NOTAG) || (result.EndsWith(BRIConstants.BRI_COMMAND_SUCCESS) && result.IndexOf(String_Ext.AsString(BRIConstants.BRI_WRITE_ERROR)) != -1))
						{
							// The test runs before the increment, so one attempt plus up to 100
							// retries gives at most 101 executions.
							if (counter++ < 100)
							{
								continue;
							}
						}

						break;
					}

					// Turned off: goes back to the outer loop, which stops reading again and waits
					// on the closed gates.
					if (skip)
						continue;

					// On failure the write gate stays open, so the same command is tried again on
					// the next pass while the trigger is held; only a success below closes it.
					if (result.StartsWith(BRIConstants.BRI_WRITE_ERROR) || result.StartsWith(BRIConstants.BRI_COMMAND_ERROR) || result.StartsWith(BRIConstants.ATTRIBUTE_NOTAG))
					{
						host.Invoke((RfidFailEventDelegate)OnFailedWrite, writeTagsRfidCommand, new InvalidOperationException(result), new RfidTag[0]);
					}
					else
					{
						try
						{
							host.Invoke((RfidSuccessEventDelegate)OnSuccessfulWrite, writeTagsRfidCommand, ParseResult(result));
						}
						finally
						{
							// Closed even if the success handler throws, so a written command is
							// not repeated.
							writeTagsMutex.Reset();
						}
					}
				}
				finally
				{
					// Runs on every pass, including continue; writeTagsThread is cleared only
					// when the loop returns.
					readerIsWritingTheTag = false;
				}
			}
		}

		#endregion
	}
}
