/*
 * Adapts the device's UHF RFID SDK to RfidReader, leaving the hardware primitives (init,
 * inventory, buffer reads, writes, power, GPO) to subclasses. Trigger key events and
 * TurnTriggerOn/Off feed ProcessStartStopByTrigger. That method takes the write path while a write
 * command is pending, and otherwise follows TriggerMode. ReadTags and WriteTagsInt only store the
 * command; StartReading and StartWriting then run it on a thread-pool worker. An inventory is
 * polled by a background loop until StopScan clears _readingLoopFlag. The state moves from Enabled
 * to Busy or Writing and back through SetState, which re-runs Init whenever Error is entered.
 */
extern alias android;
using System;
using System.Collections.Generic;
using System.Threading;
using Android.Widget;
using Alnotor.Compact.Core.Dorvator;
using Alnotor.CompactForms;
using MelleVia;
using MelleVia.LLRP;
using Alnotor.Warehouse.Compact;
using LLRP = MelleVia.LLRP;

// The Android forms' FormStack (Alnotor.Compact.Android), not the shared client's of that name.
using FormStack = android::Alnotor.CompactForms.FormStack;

namespace Alnotor.Compact.Core.Dorvator
{
	/// <summary>
	///   Обертка для работы с RFID-модулями фирмы Dorvator (C72/C50)
	/// </summary>
	public abstract class DorvatorRfidReaderBase : RfidReader
	{
		protected static class RfidWriteResultError
		{
			public const string ERROR_WRITE_DATA = "Ошибка WriteData";
			public const string ERROR_LOCK = "Ошибка LockMem/LockMem_EX";
			public const string ERROR_WRITE = "Ошибка обработки данных для записи";
		}

		/// <summary>
		/// Set on trigger press and cleared on release, so one physical press yields exactly one
		/// start and one stop.
		/// </summary>
		bool keyDowned;
		/// <summary>
		/// Changed only by TurnOn/TurnOff. While false, trigger keys and TurnTriggerOn/Off are
		/// ignored.
		/// </summary>
		bool turnedOn;
		/// <summary>
		/// True while an inventory runs. The polling loop in ContinuousRead exits once StopScan
		/// clears it.
		/// </summary>
		bool _readingLoopFlag;
		/// <summary>
		/// Set by StartReading when the command reads the TID bank, and passed to every buffer
		/// read.
		/// </summary>
		bool _hasReadingTID;

		LLRP.Command _lastWriteCommand;
		LLRP.Command currentCommand = null;

		protected uint? powerValue = null;

		RfidReaderState state;

		/// <summary>
		/// True from WriteTagsInt until a write finishes or fails. While set, trigger events go to
		/// the write path instead of the read path.
		/// </summary>
		bool writing;
		/// <summary>
		/// True while StartReading's worker prepares the command. In Hold mode, a trigger release
		/// during that window only clears this flag instead of calling StopReading.
		/// </summary>
		bool starting;

		RfidReadCommand cmdRead;
		RfidWriteCommand cmdWrite;

		/// <summary>
		/// Power range per lowercase device model. Models that are not listed use the "default"
		/// entry.
		/// </summary>
		static Dictionary<string, (int min, int max)> DevicesPowerLimits;

		protected const string DORVATOR_RFID_VALID_DEVICE_KEY = "DorvatorRfidReaderValidDevice";

		protected abstract void SetFrequencyMode();

		protected abstract void EnableCRC();

		protected abstract bool HasInstance
		{
			get;
		}

		protected abstract bool SetEPCTIDMode(bool mode);

		protected abstract bool StartInventoryTag(int p0, int p1, int p2);

		protected abstract bool ReadData(uint password, RfidBankId bankId, int offsetInWords, int lengthInWord);

		protected abstract bool StopInventoryImpl();

		protected abstract RfidTag ReadTagFromBufferInternal(RfidCommand cmdRead, bool hasTid);

		protected abstract string Write(LLRP.Command command, IList<RfidCommandWhereParam> prefilters, bool needLock);

		protected abstract bool Init();

		protected abstract void Uninit();

		protected abstract uint GetPowerPercent(int min, int max);

		protected abstract void SetPowerPercent(uint value, int min, int max);

		protected abstract void SetGPOState(int gpoNumber, bool status);

		/// <summary>
		/// What the reader can do: the plain capabilities, as 014's RfidReaderExtended gives them (the Android reader base
		/// asks it as an abstract member; this reader, written against a base where it was not, lacked it).
		/// </summary>
		public override RfidReaderCapabilities GetCapabilities()
		{
			return new RfidReaderCapabilities();
		}

		#region ХЕЛПЕРЫ

		/// <summary>
		/// Formats as eight uppercase hex digits, zero-padded: 255 becomes "000000FF".
		/// </summary>
		protected virtual string AccessPasswordConvert(uint pass)
		{
			return pass.ToString("X8");
		}

		/// <summary>
		/// Same as Init, except that an exception is logged and reported as false.
		/// </summary>
		public virtual bool TryInit()
		{
			try
			{
				return Init();
			}
			catch (Exception e)
			{
				Log.Write(LR.GetLog("Error initializing rfid reader"), e, Log.LogType.Rfid);
				return false;
			}
		}

		#endregion

		#region Инициализация (Initialization)

		static DorvatorRfidReaderBase()
		{
			DevicesPowerLimits = new Dictionary<string, (int min, int max)>
			{
				{ "c72", (1, 30) },
				{ "c72e", (1, 30) },
				{ "default", (1, 30) }
			};
		}

		protected DorvatorRfidReaderBase()
		{
		}

		public override void Initialize()
		{
			base.Initialize();
			// Frequency mode and CRC are configured only after a successful Init; the toast is
			// shown on the UI thread.
			if (Init())
			{
				SetFrequencyMode();
				EnableCRC();
				FormStack.InvokeIfNeeded(() =>
					Toast.MakeText(FormStack.OwnerForm, "Rfid Init Successful...", ToastLength.Short).Show());
			}
		}

		#endregion

		#region Обработка событий нажатия кнопки (Trigger button)

		protected override void OnGlobalKeyDown(object sender, Android.Views.View.KeyEventArgs e)
		{
			if (!HasInstance || !turnedOn)
				return;
			// Auto-repeat events from a held key are dropped, so holding the trigger does not
			// restart reading.
			if (e.Event.RepeatCount > 0)
				return;
			if (IsTriggerKey(e.KeyCode))
			{
				if (!keyDowned)
				{
					keyDowned = true;
					if (state == RfidReaderState.Enabled)
					{
						// Starting happens only from Enabled, but a trigger key is marked handled
						// even when nothing starts.
						ProcessStartStopByTrigger(true);
					}
				}
				e.Handled = true;
			}
		}

		protected override void OnGlobalKeyUp(object sender, Android.Views.View.KeyEventArgs e)
		{
			if (!HasInstance || !turnedOn)
				return;
			if (e.Event.RepeatCount > 0)
				return;
			if (IsTriggerKey(e.KeyCode))
			{
				if (keyDowned)
				{
					keyDowned = false;
					// Any state other than Enabled (for example Busy or Writing) leads to a stop
					// request on release.
					if (state != RfidReaderState.Enabled)
					{
						ProcessStartStopByTrigger(false);
					}
				}
				e.Handled = true;
			}
		}

		/// <summary>
		///   Включить сканирование кнопкой
		/// </summary>
		public override void TurnTriggerOn()
		{
			if (!HasInstance || !turnedOn)
				return;

			if (this.state == RfidReaderState.Enabled)
			{
				// Reading starts only after ReadTags has supplied a command.
				if (cmdRead != null)
				{
					ProcessStartStopByTrigger(true);
				}
			}
		}

		/// <summary>
		///   Выключить сканирование кнопкой
		/// </summary>
		public override void TurnTriggerOff()
		{
			if (!HasInstance || !turnedOn)
				return;
			if (this.state == RfidReaderState.Busy)
			{
				ProcessStartStopByTrigger(false);
			}
		}

		#endregion

		#region ScanRead

		protected void ScanRead(bool invertory, LLRP.Command command)
		{
			// Ignored while an inventory loop is already running. StartReading passes true when
			// every bank read is EPC, TID or the 255 value. That case starts a continuous EPC+TID
			// inventory; any other command issues one ReadData per entry in command.Reads.
			if (!_readingLoopFlag)
			{
				currentCommand = command;
				if (invertory)
				{
					byte ptr = 0x00; // 0 - память EPC
					byte ptrLen = 0x00; // Длина 0х00 - получаем только тип операции(EPC0, EPCTID1), идентификатор слова и код операции, что не соответствует реальному размеру полученных данных
					SetEPCTIDMode(true);
					// инициализировать параметры команды inventory
					var ret = StartInventoryTag(ptrLen, ptr, 0);
					if (ret)
					{
						_readingLoopFlag = true;
						ContinuousRead();
					}
					else
					{
						Log.Write("Error while start inventory");
						// Entering Error through SetState also re-runs Init.
						SetState(RfidReaderState.Error);
						return;
					}
				}
				else
				{
					foreach (var read in command.Reads)
					{
						ReadData(command.AccessPassword, read.BankId, read.OffsetInWords, read.LengthInWords);
					}
				}
			}
		}

		protected void StopScan()
		{
			// Does nothing when no inventory runs, so repeated calls are harmless.
			if (_readingLoopFlag)
			{
				StopInventoryImpl();
				_readingLoopFlag = false;
			}
		}

		private void ContinuousRead()
		{
			// The worker re-reads cmdRead on every pass. Each tag found is reported on its own as
			// a one-element array. An empty buffer costs a 5 ms sleep rather than a busy spin.
			ThreadPool.QueueUserWorkItem(x =>
			{
				while (_readingLoopFlag)
				{
					var t = ReadTagFromBufferInternal(cmdRead, _hasReadingTID);
					if (t != null)
					{
						OnSuccessfulRead(cmdRead, new RfidTag[] { t });
					}
					else
						Thread.Sleep(5);
				}
			});
		}

		#endregion

		private void ProcessStartStopByTrigger(bool start)
		{
			if (!HasInstance)
				return;
			// A pending write takes precedence over TriggerMode. Both trigger modes start reading
			// on press; in Hold mode the start also requires Enabled.
			if (writing)
			{
				if (start)
					StartWriting();
				else
					StopWriting();
			}
			else
			{
				switch (TriggerMode)
				{
					case RfidTriggerMode.StartStop:

						if (start)
							StartReading();
						else
							StopReading();

						break;

					case RfidTriggerMode.Hold:

						if (start)
						{
							if (state == RfidReaderState.Enabled)
							{
								StartReading();
							}
						}
						else
						{
							if (starting)
							{
								starting = false;
							}
							else
							{
								StopReading();
							}
						}

						break;
				}
			}
		}

		private bool IsOnlyTID()
		{
			return true;
		}

		#region Запись RFID (RFID Write)

		/// <summary>
		///  Вызвать остановку записи кода
		/// </summary>
		private void StopWriting()
		{
			// Returns early unless the state is Writing, so calls from StartWriting's worker after
			// a trigger stop have no further effect.
			if (state != RfidReaderState.Writing)
				return;

			StopScan();

			SetState(RfidReaderState.Enabled);

			FormStack.InvokeIfNeeded(() =>
					Toast.MakeText(FormStack.OwnerForm, "Stop Writing...", ToastLength.Short).Show());
		}

		/// <summary>
		/// Вызвать запуск записи кода
		/// </summary>
		private void StartWriting()
		{
			// State becomes Writing synchronously, so a second call returns at the guard above.
			if (!Enabled || state != RfidReaderState.Enabled)
				return;

			SetState(RfidReaderState.Writing);

			ThreadPool.QueueUserWorkItem(x =>
			{
				FormStack.InvokeIfNeeded(() =>
					Toast.MakeText(FormStack.OwnerForm, "Start Writing...", ToastLength.Short).Show());

				try
				{
					//соединить все параметры между собой
					cmdWrite.DataBind();

					//создание структуры команды записи
					_lastWriteCommand = new LLRP.Command(cmdWrite);

					var lockNeeded = false;
					var writeBanks = 0;
					var clearNeed = false;
					// Only writes that carry data are counted. Any Perma lock among them requires
					// locking, and any Unlock requires clearing. Example: writing both EPC and
					// User data gives writeBanks = 2 and the command is rejected.
					foreach (var wr in _lastWriteCommand.Writes)
						if (wr.Data?.Length > 0)
						{
							writeBanks++;
							lockNeeded |= wr.Lock == LockPayload.Perma;
							clearNeed |= wr.Lock == LockPayload.Unlock;
						}
					if (writeBanks != 1)
						throw new Exception("Считыватель поддерживает только одну операцию записи в команде");

					if (lockNeeded && !IsOnlyTID())
						throw new Exception("Блокирование меток разрешено только при наличии единственного фильтра по TID");

					// A non-empty result means an error. It is raised only if the state is still
					// Writing; if the trigger already stopped the write, the reader's error is
					// dropped and the write is simply ended.
					string writeResult = Write(_lastWriteCommand, cmdWrite.WhereParams, clearNeed || lockNeeded);
					if (!string.IsNullOrEmpty(writeResult))
					{
						if (state == RfidReaderState.Writing) //обработка с уровня приложения при опознанной ошибке
							throw new Exception(writeResult);
						else //при остановке не стоит обрабатывать ошибку, выдаваемую с уровня считывателя
							StopWriting();
					}
					else
					{
						StopWriting();
						writing = false;
						OnSuccessfulWrite(cmdWrite);
					}
				}
				catch (Exception e)
				{
					// Every failure ends in the same way: Writing is left, the pending write is
					// cleared, and OnFailedWrite is raised.
					Log.Write("Запись метки не удалась.", e);
					StopWriting();
					writing = false;
					OnFailedWrite(cmdWrite, e);
				}
			});
		}

		protected Dictionary<RfidBankId, LockPayload> CreateLockArray()
		{
			// EPC, TID and User banks all start unlocked.
			var resultLock = new Dictionary<RfidBankId, LockPayload>(3);
			resultLock.Add(RfidBankId.EPCData, LockPayload.None);
			resultLock.Add(RfidBankId.TIDData, LockPayload.None);
			resultLock.Add(RfidBankId.UserData, LockPayload.None);
			return resultLock;
		}

		//получить префильтр для записи из команды
		protected PreFilter GetPrefilterForWrite(LLRP.Command command)
		{
			// Returns only the first prefilter, or null when there are none.
			if (command == null || command.Prefilters == null || command.Prefilters.Count == 0)
				return null;
			else
				return command.Prefilters[0];
		}

		/// <summary>
		///   Настроить параметры префильтра и сессии Inventory для комманды чтения (не для записи) данных
		/// </summary>
		protected void PreFilterAndSession(LLRP.Command command, InventorySession session)
		{
			if (HasInstance)
			{
				// Only records the command as current when a hardware instance exists.
				currentCommand = command;
			}
		}

		#endregion

		#region Чтение RFID (RFID Read)

		/// <summary>
		///   Вызвать запуск чтения данных
		/// </summary>
		public override void StartReading()
		{
			if (state != RfidReaderState.Enabled)
				return;

			// Busy is set before the worker is queued, so a repeated call returns at the guard
			// above.
			SetState(RfidReaderState.Busy);

			ThreadPool.QueueUserWorkItem(x =>
			{
				try
				{
					starting = true;

					_sessionTags.Clear();

					if (cmdRead == null) // если нет команду - это случается быстро после, считали, остановили чтение.
						return;

					//соединить все параметры между собой
					cmdRead.DataBind();

					//создание структуры команды считывания
					var command = new LLRP.Command(cmdRead);

					//добавление валидного фильтра по маске, если выполняется условие
					PreFilterAndSession(command, cmdRead.Session);

					bool onlyUserData = true;
					_hasReadingTID = false;
					// Scanning stops at the first bank that is neither EPC, TID nor 255, and that
					// bank switches ScanRead to per-bank ReadData. A TID bank seen before that
					// point still sets _hasReadingTID.
					foreach (var read in command.Reads)
					{
						if (read.BankId == RfidBankId.TIDData)
							_hasReadingTID = true;

						if (((byte)read.BankId) != 255 && read.BankId != RfidBankId.EPCData && read.BankId != RfidBankId.TIDData)
						{
							onlyUserData = false;
							break;
						}
					}

					FormStack.InvokeIfNeeded(() =>
						Toast.MakeText(FormStack.OwnerForm, "Start reading...", ToastLength.Short).Show());

					// Cleared before scanning begins; after this point a Hold-mode release calls
					// StopReading.
					starting = false;

					ScanRead(onlyUserData, command);
				}
				catch (Exception e)
				{
					Log.Write("Запуск чтения не удался", e);
					StopScan();
					OnFailedRead(cmdRead, e);
					OnStateChanged();
				}
			});
		}

		/// <summary>
		///   Вызвать прерывание чтения данных
		/// </summary>
		public override void StopReading()
		{
			if (state != RfidReaderState.Busy)
				return;

			StopScan();

			SetState(RfidReaderState.Enabled);
			// The session tag set is cleared here and at every start, and keyDowned is reset so
			// the next press starts cleanly.
			_sessionTags.Clear();
			keyDowned = false;

			FormStack.InvokeIfNeeded(() =>
				Toast.MakeText(FormStack.OwnerForm, "Stop reading...", ToastLength.Short).Show());
		}

		public override void Dispose()
		{
			GC.SuppressFinalize(this);
			// The hardware is released before the base class is disposed.
			Uninit();
			base.Dispose();
		}

		public override bool AllowTagReading
		{
			get { return true; }
		}

		public override bool AllowTagWriting
		{
			get { return true; }
		}

		/// <summary>
		///   Получить текущее состояние считывателя
		/// </summary>
		public override RfidReaderState State
		{
			get { return state; }
		}

		/// <summary>
		///   Получить или установить уровень мощности сканирования
		/// </summary>
		public override uint TxPower
		{
			get
			{
				if (!HasInstance)
					return 0;


				// Example: the model "C72" becomes "c72" and maps to (1, 30); an unknown model
				// uses the "default" range.
				var model = Android.OS.Build.Model.ToLowerInvariant();
				if (DevicesPowerLimits.TryGetValue(model, out var val))
					return GetPowerPercent(val.min, val.max);

				DevicesPowerLimits.TryGetValue("default", out val);
				return GetPowerPercent(val.min, val.max);
			}
			set
			{
				if (!HasInstance)
					return;

				var model = Android.OS.Build.Model.ToLowerInvariant();
				if (DevicesPowerLimits.TryGetValue(model, out var val))
					SetPowerPercent(value, val.min, val.max);
				else
				{
					DevicesPowerLimits.TryGetValue("default", out val);
					SetPowerPercent(value, val.min, val.max);
				}
			}
		}

		/// <summary>
		///   Сконфигурировать считывание
		/// </summary>
		public override void ReadTags(RfidReadCommand command)
		{
			// Switches the reader to read mode by dropping any pending write. The stored command
			// is used by the next StartReading.
			writing = false;
			cmdWrite = null;
			cmdRead = command;
			RfidReader.LoadBannedTags();
		}

		/// <summary>
		///   Выключить считыватель
		/// </summary>
		public override void TurnOff()
		{
			turnedOn = false;
		}

		/// <summary>
		///   Включить считыватель
		/// </summary>
		public override void TurnOn()
		{
			turnedOn = true;
		}

		protected virtual bool IsTriggerKey(Android.Views.Keycode kc)
		{
			return
				kc == Android.Views.Keycode.AltLeft ||
				kc == Android.Views.Keycode.F9 ||
				kc == Android.Views.Keycode.SystemNavigationUp ||
				kc == (Android.Views.Keycode)293 ||
				kc == (Android.Views.Keycode)296;
		}

		/// <summary>
		///   Установить состояние считывателя
		/// </summary>
		/// <param name = "state">
		///   Новое состояние
		/// </param>
		/// <remarks>
		///   Этот метод должен быть вызван в любой ситуации. Не стоит проверять новое состояние
		///   перед вызовом этого метода. Внутренняя реализация установит новое значение только при
		///   необходимости и приведет к событию StateChanged.
		/// </remarks>
		protected virtual void SetStateNoRestoreOnError(RfidReaderState state)
		{
			if (this.state != state)
			{
				this.state = state;
				OnStateChanged();
			}
		}

		protected virtual void SetState(RfidReaderState state)
		{
			if (this.state != state)
			{
				this.state = state;
				// Entering Error triggers one Init attempt. A failure is only logged, and
				// StateChanged is raised either way.
				if (state == RfidReaderState.Error)
				{
					try
					{
						Log.Write("Restoring RFID state from error", Log.LogType.Rfid);
						Init();
						Log.Write("Restoring RFID state from error: OK", Log.LogType.Rfid);
					}
					catch
					{
						Log.Write("Restoring RFID state from error: Failed", Log.LogType.Rfid);
					}
				}
				OnStateChanged();
			}
		}

		#endregion

		#region Запись RFID (RFID Write)

		protected override void WriteTagsInt(RfidWriteCommand command, bool immediately)
		{
			if (command == null)
				throw new ArgumentNullException("command");
			if (command.WriteParams.Count == 0)
				throw new ArgumentException("Банки для записи не заданы.");

			// Returns silently when disabled, not Enabled, or already holding a write. Argument
			// errors above are thrown regardless of state.
			if (!Enabled || state != RfidReaderState.Enabled || writing)
				return;

			RfidReader.LoadBannedTags();

			if (HasInstance)
			{
				try
				{
					// Any running inventory is stopped before a write, and exceptions from
					// stopping it are ignored.
					StopInventoryImpl();
				}
				catch (Exception)
				{
				}
			}

			cmdWrite = command;
			writing = true;

			// Without immediately, the write waits for the next trigger press.
			if (immediately)
				StartWriting();
		}

		#endregion

		public override void SetGPO(int gpoNumber, bool status)
		{
			SetGPOState(gpoNumber, status);
		}
	}
}
