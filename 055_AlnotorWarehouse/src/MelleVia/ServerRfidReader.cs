/*
 * Puts an LLRP-level RfidReader behind the IRfidReader interface. Connect creates the reader and
 * subscribes to its events. Disconnect and Reload unsubscribe, remove and drop it. Tag events from
 * the reader go to ProcessInputTags, and a lost connection only raises a flag. Every reader call
 * goes through Invoke, which logs exceptions. It rethrows them by default, but the power, GPO-free
 * disconnect and reload paths pass false, so there a failure only leaves a log entry and a default
 * result. StartReading translates the read command into memory-bank flags and lengths before
 * starting the lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelleVia.LLRP;

namespace MelleVia
{
	public partial class ServerRfidReader : Alnotor.Warehouse.IRfidReader, IDisposable
	{
		// ReaderUri
		public const string READER_URI = "ReaderUri";

		public const string READ_TIME = "ReadTime";
		public const string TIME_TO_IGNORE_READ_TAGS = "TimeToIgnoreReadTags";

		public const string SCANNED_TAG = "ScannedTag";
		public const string SCANNED_TAGS = "ScannedTags";

		#region IDisposable Members

		public void Dispose()
		{
			if (IsConnected)
				Disconnect();
		}

		#endregion

		#region IRfidReader Members

		private RfidReader rfidReader;
		private string uri;

		/// <summary> Формируемое событие - информирует о полученной метке от считывателя </summary>
		public event RfidSuccessEventHandler SuccessfulTagsReading;

		/// <summary> URI Ридера </summary>
		public string URI { get { return uri; } }

		private RfidReadCommand readCommand;

		/// <summary>
		/// Set from the reader's ConnectionLost handler and read through IsConnectionLost. Volatile
		/// makes each read see the latest write.
		/// </summary>
		private volatile bool isConnectionLost;
		/// <summary> Соединение с ридером потеряно (флаг) </summary>
		public bool IsConnectionLost { get { return isConnectionLost; } set { isConnectionLost = value; } }

		/// <summary> Ридер подключен (флаг) </summary>
		public bool IsConnected { get; set; }

		/// <summary>
		/// Cached average power. Zero means "not known", and the getter then queries the reader
		/// again.
		/// </summary>
		private int transmitPower = 0;

		/// <summary> Мощность выходного сигнала R/S LLRP </summary>
		public int TransmitPower
		{
			get
			{
				if (transmitPower != 0) return transmitPower;

				// Integer average over all antennas, e.g. 30 and 31 give 61 / 2 = 30. With no
				// antennas or no reader, the exception is logged, the getter returns 0 and the
				// cache stays empty.
				transmitPower = this.Invoke(() =>
				{
					var antennas = GetRFIDInfo().Antennas;
					var avrTransmitPower = (int)antennas.Sum(antenna => antenna.TransmitPower);
					return avrTransmitPower / antennas.Count;
				}, false);

				return transmitPower;
			}
			set
			{
				// The new value is compared with the cache, not with the device. Clearing the
				// cache makes the next get read the real power back.
				if (transmitPower != value)
				{
					Invoke(() => rfidReader.SetTransmitPower(value), false);
					transmitPower = 0;
				}
			}
		}

		/// <summary> Мощность выходного сигнала R/S LLRP </summary>
		public int GetTransmitPower(int antennaId)
		{
			return Invoke(() =>
			{
				foreach (var antenna in GetRFIDInfo().Antennas)
					if (antenna.Id == antennaId)
						return (int)antenna.TransmitPower;
				return 0;
			}, false);
		}

		/// <summary> Мощность выходного сигнала R/S LLRP </summary>
		public void SetTransmitPower(int antennaId, int powerLevel)
		{
			Invoke(() => rfidReader.SetTransmitPower(antennaId, powerLevel), false);
			transmitPower = 0;
		}

		/// <summary> Подключиться к считывателю </summary>
		/// <param name="uri">URI считывателя</param>
		public void Connect(string uri)
		{
			// Connecting while already connected does nothing, and the new uri is ignored.
			// Connection errors are logged and then rethrown to the caller.
			this.Invoke(() =>
			{
				if (!this.IsConnected)
				{
					rfidReader = RfidReader.ConnectToReader(uri);
					ConnectReaderEvents();

					this.uri = uri;
					this.IsConnected = true;

					Log.Write(uri + " connected!", Log.LogType.Info);
				}
			}
			);
		}

		/// <summary> Отключиться от считывателя </summary>
		public void Disconnect()
		{
			this.Invoke(() =>
			{
				if (this.IsConnected)
				{
					// Events are detached before the reader is removed and disconnected, so no
					// late tag or connection-lost callback reaches this object.
					DisconnectReaderEvents();
					RfidReader.RemoveReader(rfidReader);
					this.IsConnected = false;
					rfidReader.Disconnect();
					rfidReader = null;
					Log.Write(uri + " disconnected!", Log.LogType.Info);
				}
			},
			false);
		}

		/// <summary> Перезагрузить все низко-уровневые объекты считывателя </summary>
		public void Reload()
		{
			// Runs the same teardown as Disconnect, without the log line. The next Connect then
			// builds a fresh reader.
			this.Invoke(() =>
			{
				if (this.IsConnected)
				{
					DisconnectReaderEvents();
					RfidReader.RemoveReader(rfidReader);
					this.IsConnected = false;

					rfidReader.Disconnect();
					rfidReader = null;
				}
			},
			false);
		}

		/// <summary> Запустить чтение с параметрами </summary>
		public void StartReading(RfidReadCommand command, Dictionary<string, object> parameters)
		{
			Invoke(() =>
			{
				this.readCommand = command;

				var llrp = new Command(command);
				bool doReservedBank = false, doTidBank = false, doUserBank = false;
				int tidLengthInWords = 0, userLengthInWords = 0;

				foreach (var read in llrp.Reads)
				{
					switch (read.BankId)
					{
						case RfidBankId.ReservedMemoryBank:
							doReservedBank = true;
							break;

						case RfidBankId.MemoryBank2:
							doTidBank = true;
							tidLengthInWords = read.LengthInWords;
							break;

						case RfidBankId.UserMemory:
							doUserBank = true;
							userLengthInWords = read.LengthInWords;
							break;
					}
				}

				object readTime;
				parameters.TryGetValue(READ_TIME, out readTime);
				// A missing ReadTime or TimeToIgnoreReadTags becomes int.MaxValue. For example, a
				// ReadTime of 2000 gives 2000 ms. A null parameters dictionary throws, and the
				// exception is rethrown after logging.
				var readTimeMs = readTime != null ? Convert.ToInt32(readTime) : int.MaxValue;

				object timeToIgnoreReadTags;
				parameters.TryGetValue(TIME_TO_IGNORE_READ_TAGS, out timeToIgnoreReadTags);
				var timeToIgnoreReadTagsMs = timeToIgnoreReadTags != null ? Convert.ToInt32(timeToIgnoreReadTags) : int.MaxValue;

				// The overload with explicit lengths is used only when a TID or user length was
				// given. Otherwise the lengths are left to the reader.
				var operationHandle = tidLengthInWords == 0 && userLengthInWords == 0
					? rfidReader.LookupTagsBegin(readTimeMs, (int)llrp.AccessPassword, doTidBank, doUserBank, doReservedBank, timeToIgnoreReadTagsMs, (int)command.Session)
					: rfidReader.LookupTagsBegin(readTimeMs, (int)llrp.AccessPassword, doTidBank, doUserBank, doReservedBank, timeToIgnoreReadTagsMs, (int)command.Session, (uint)tidLengthInWords, (uint)userLengthInWords);
			});
		}

		/// <summary> Записать метку </summary>
		public void Write(RfidWriteCommand command)
		{
			Invoke(() =>
			{
				var llrp = new Command(command);

				// Writes go out in command order. A failing write stops the remaining ones and
				// rethrows.
				foreach (var write in llrp.Writes)
					rfidReader.WriteTag(write.TagId, write.BankId, write.WordStart, write.OriginalData);
			}
			);
		}

		/// <summary> Управление General Purpose Output </summary>
		/// <param name="generalPurposeOutputId">Идентификатор General Purpose Output</param>
		public void SetGPO(int generalPurposeOutputId, bool isEnable)
		{
			Invoke(() =>
			{
				var capabilities = rfidReader.GetCapabilities();

				// An unknown GPO id is ignored without an error.
				var gpo = capabilities.GPO.FirstOrDefault(val => val.Id == generalPurposeOutputId);
				if (gpo != null)
					gpo.Enable = isEnable;
			});
		}

		#endregion

		#region Приватные методы

		/// <summary> Дозаполнить поля меток из банков памяти, используя параметры чтения команды </summary>
		private void FillExtraFieldsForTags(RfidReadCommand command, IEnumerable<RfidTag> tags)
		{
			if (command == null) return;
			foreach (var t in tags)
			{
				// The EPC bank data is built once per tag, on first need, and shared by all of
				// that tag's EPC-bank fields.
				RfidBankData epcDataCache = null;
				foreach (var read in command.ReadParams)
				{
					// Fields of type KnownRfidField are skipped here.
					if (read.Field is KnownRfidField) continue;

					try
					{
						switch (read.Field.BankId)
						{
							case RfidBankId.MemoryBank1:
								if (t.EPCUIIBANK.IsValid)
								{
									if (epcDataCache == null) epcDataCache = new RfidBankData(RfidBankId.MemoryBank1, t.EPCUIIBANK.BinaryString);
									read.Field.DecodeInto(epcDataCache, t);
								}
								break;

							case RfidBankId.MemoryBank2:
								if ((t.TID != null) && (t.TID.OriginalData != null)) read.Field.DecodeInto(t.TID.OriginalData, t);
								break;

							case RfidBankId.ReservedMemoryBank:
								if ((t.RESERVED != null) && (t.RESERVED.OriginalData != null)) read.Field.DecodeInto(t.RESERVED.OriginalData, t);
								break;

							case RfidBankId.OperationalDataBank:
								read.Field.DecodeInto(new RfidBankData(RfidBankId.OperationalDataBank, t.TagId), t);
								break;
						}
					}
					catch (Exception)
					{
					}

				}
			}
		}

		private void ConnectReaderEvents()
		{
			// Detaches first, so calling this twice never attaches the handlers twice.
			DisconnectReaderEvents();
			this.rfidReader.ConnectionLost += OnConnectionLost;
			this.rfidReader.TagRead += OnReaderTagRead;
			this.rfidReader.TagChanged += OnReaderTagChanged;
		}

		private void DisconnectReaderEvents()
		{
			this.rfidReader.ConnectionLost -= OnConnectionLost;
			this.rfidReader.TagRead -= OnReaderTagRead;
			this.rfidReader.TagChanged -= OnReaderTagChanged;
		}

		private void OnConnectionLost(object sender)
		{
			this.IsConnectionLost = true;
		}

		private void OnReaderTagRead(object sender, RfidReadEventArgs e)
		{
			ProcessInputTags(e.Tags);
		}

		private void OnReaderTagChanged(object sender, RfidTagChangedEventArgs e)
		{
			ProcessInputTags(e.Tags);
		}

		private void Invoke(Action action, bool needRethrowException = true)
		{
			try
			{
				action();
			}
			catch (Exception ex)
			{
				Log.Write(ex);

				if (needRethrowException)
					throw;
			}
		}

		/// <summary>
		/// When the exception is swallowed, the result is default(T), for example 0 for the power
		/// getters.
		/// </summary>
		private T Invoke<T>(Func<T> func, bool needRethrowException = true)
		{
			try
			{
				return func();
			}
			catch (Exception ex)
			{
				Log.Write(ex);

				if (needRethrowException)
					throw;
			}

			return default(T);
		}
		#endregion
	}
}
