namespace Alnotor.Warehouse.Compact
{
	using System;
	using System.Collections.Generic;
	using System.Collections.Specialized;
	using System.Threading;
	using System.IO;
	using Alnotor;

    /// <summary>
    /// Синхронизация с 1С
    /// </summary>
	public class AdvDataExchanger
	{
		private bool aborting;

	    /// <summary>
	    /// Находится ли процесс прерывания синхронизации в состоянии выполнения
	    /// </summary>
	    public bool Aborting
	    {
	        get { return this.aborting; }
	    }

		private static AdvDataExchanger currentExchanger = null;

	    private static DateTime lastFullExchange = DateTime.MinValue;
	    private static bool lastExchangeSuccess = false;

        private static bool exchanging = false;

		/// <summary>
		/// Про прошедший обмен информацией.
		/// </summary>
		public ExchangeEventArgs LastStateEventArgs;

	    private int downloadEnvBlock = 0;
        private int downloadBooksBlock = 0;
		private int downloadDocsBlock = 0;
		private int uploadDocsBlock = 0;

        private static object exchangeSyncRoot = new object();

		/// <summary>
		/// Синхронизация выполняется в отдельном потоке. Этот поток прерывается по Abort().
		/// При выполнении других задач синхронизации создаётся или прерывается. Например, когда
		/// задана загрузка только документов.
		/// </summary>
		System.Threading.Thread mainExchangeThread = null;

		/// <summary>
		/// Регистрирует обработчик события необходимости синхронизации.
		/// </summary>
        static AdvDataExchanger()
        {
            ConnectionManager.NeedExchanging += ConnectionManager_NeedExchanging;
        }

        static void ConnectionManager_NeedExchanging(object sender, EventArgs e)
        {
            // Запуск синхронизации
            if (CurrentExchanger == null) return;
            CurrentExchanger.Exchange();
        }

		/// <summary>
		/// Возвращает текущий экземпляр класса синхронизации. 
		/// </summary>
        public static AdvDataExchanger CurrentExchanger
		{
			get
			{
                if (currentExchanger == null)
                {
                    currentExchanger = new AdvDataExchanger();
                }

                return currentExchanger;
			}
		}

        /// <summary>
        /// Короткая дата (по региональным установкам) и время полной общей синхронизации (не отдельно документов и не только книг).
        /// </summary>
        public static DateTime LastFullExchange
        {
            get { return lastFullExchange; }
        }

        public static bool LastFullExchangeSuccess
	    {
	        get { return lastExchangeSuccess; }
	    }

        /// <summary>
        /// Выполняется ли на данный момент процесс синхронизации.
        /// </summary>
		public static bool Exhanging
		{
            get { return exchanging; }
		}

		/// <summary>
		/// Синхронизация завершена.
		/// </summary>
		public event EventHandler Finished;

		/// <summary>
		/// Выполняется синхронизация. Это событие позволяет отображать процесс синхронизации на панели в главном окне.
		/// </summary>
		public event ExchangeEventHandler ExchangeStateChanged;
        
	    /// <summary>
        /// Синхронизация прервана.
	    /// </summary>
	    public event EventHandler Aborted;

	    /// <summary>
        /// Началась синхронизация
	    /// </summary>
	    public event EventHandler ExchangeStarted;

        /// <summary>
        /// Что синхронизируем
        /// </summary>
        ExchangeObjectsFlags _exchangeObjects = ExchangeObjectsFlags.All;

        private ExchangeObjectsFlags CurrentExchangeFlags
	    {
	        get { return _exchangeObjects; }
	    }
        /// <summary>
        /// True when the flags hold Documents alone or nothing at all: any other bit makes the
        /// masked value non-zero.
        /// </summary>
        private bool IsNeedExchangeOnlyDocuments
	    {
	        // Значение существует, если синхронизируем документы или статусы без Книг
	        get { return ((CurrentExchangeFlags & (~ExchangeObjectsFlags.Documents)) == 0); }
	    }

        /// <summary>
        /// Same test for Books: true for Books alone or for an empty flag set.
        /// </summary>
        private bool IsNeedExchangeOnlyBooks
	    {
	        get { return ((CurrentExchangeFlags & (~ExchangeObjectsFlags.Books)) == 0); }
	    }

		/// <summary>
		/// Documents also need a current group, since the document types come from it.
		/// </summary>
		private bool IsNeedExchangeDocuments
		{
			get
			{
				return (
					((CurrentExchangeFlags & ExchangeObjectsFlags.Documents) == ExchangeObjectsFlags.Documents)
					&& MainApp.CurrentGroup != null
					);
			}
		}

		/// <summary>
        /// Количество несокращаемых этапов синхронизации - зависит от типа синхронизации
        /// </summary>
        public int ExchangeStatesCount
        {
            get
            {
                // A missing current group or settings throws here, and the fallback counts are
                // returned instead.
                try
				{
					// Выгрузка/Загрузка документов (проверяем от первого типа!)
					return IsNeedExchangeOnlyDocuments ? 2 + MainApp.CurrentGroup.GetDocumentTypes(
						MainApp.Configuration.AppSettings.GetBoolean("hideDemoDocumentTypes")
						).Count :

						!IsNeedExchangeDocuments ?
							11 + 2 - MainApp.CurrentGroup.GetDocumentTypes(
								MainApp.Configuration.AppSettings.GetBoolean("hideDemoDocumentTypes")).Count :
						11 + 2 + MainApp.CurrentGroup.GetDocumentTypes(
							MainApp.Configuration.AppSettings.GetBoolean("hideDemoDocumentTypes")
							).Count;
				}
				catch
				{
					// The fallback gives 2 when documents are on and 13 otherwise.
					return IsNeedExchangeDocuments ? 2 : (11 + 2);
				}
            }
        }

        /// <summary>
        /// Возвращает состояние синхронизации
        /// </summary>
		public int ExchangeState
		{
            get
            {
                return (LastStateEventArgs == null ? 0 : LastStateEventArgs.State);
            }
		}

        /// <summary>
        /// Возвращает текст последнего этапа синхронизации
        /// </summary>
        public string ExchangeText
        {
            get
            {
                return (LastStateEventArgs == null ? "" : LastStateEventArgs.Message);
            }
        }

        /// <summary>
        /// Возвращает состояние сообщения
        /// </summary>
		public ExchangeMessageState MessageState
		{
			get
			{
				return (LastStateEventArgs == null ? ExchangeMessageState.Information : LastStateEventArgs.MessageState);
			}
		}
		
        /// <summary>
        /// Устанавливает состояние синхронизации
		/// </summary>
		/// <param name="eargs">Аргументы события</param>
        internal void SetExchangeState(ExchangeEventArgs eargs)
        {
			if (eargs.MessageState == ExchangeMessageState.Error)
			{
				lastExchangeSuccess = false;
			}
			// The last state is stored only while someone listens. With no subscriber,
			// ExchangeState stays at 0 and step numbers do not advance.
			if (ExchangeStateChanged != null)
			{
				this.LastStateEventArgs = eargs;
				ExchangeStateChanged(this, eargs);
			}
		}

        /// <summary>
        /// Устанавливает состояние синхронизации
		/// </summary>
        /// <param name="state"></param>
        /// <param name="text"></param>
        /// <param name="withPercents"></param>
        /// <param name="percents"></param>
        /// <param name="messageState"></param>
        internal void SetExchangeState(int state, string text, bool withPercents, int percents, ExchangeMessageState messageState)
        {
			if (messageState == ExchangeMessageState.Error)
			{
				lastExchangeSuccess = false;
			}
			if (ExchangeStateChanged != null)
			{
                LastStateEventArgs = new ExchangeEventArgs(state, text, withPercents, percents, messageState);

                // The error text is taken from the log when the message is built, so it is the
                // last error logged before this call.
                if (messageState == Compact.ExchangeMessageState.Error)
                    LastStateEventArgs.ErrorText = Log.LastError;
                
				ExchangeStateChanged(this, LastStateEventArgs);
			}
        }

        /// <summary>
        /// The next step number is the last stored state plus one. It returns that number, so a
        /// later call can update the same step, for example with its percent.
        /// </summary>
        internal int SetExchangeState(string text, bool withPercents, int percents, ExchangeMessageState messageState)
        {
            int newState = this.ExchangeState + 1;
            SetExchangeState(newState, text, withPercents, percents, messageState);
            return newState;
        }

        internal int SetExchangeState(string text, ExchangeMessageState messageState)
        {
            return SetExchangeState(text, false, 0, messageState);
        }
		/// <summary>
		/// Получить блокировку загрузки среды. 
		/// </summary>
		public void BlockDownloadEnvironment()
		{
			Interlocked.Increment(ref downloadEnvBlock);
		}

		/// <summary>
		/// Получить блокировку загрузки книг. 
		/// </summary>
		public void BlockDownloadBooks()
		{
			Interlocked.Increment(ref downloadBooksBlock);
		}

		/// <summary>
		/// Получить блокировку загрузки документов. Не работает при загрузке книг и разрешении только загрузки документов.
		/// </summary>
		public void BlockDownloadDocs()
		{
			Interlocked.Increment(ref downloadDocsBlock);
		}

		/// <summary>
		/// Снять блокировку загрузки среды. 
		/// </summary>
		public void UnblockDownloadEnvironment()
		{
            if (downloadEnvBlock > 0)
			    Interlocked.Decrement(ref downloadEnvBlock);
		}

		/// <summary>
		/// Снять блокировку загрузки книг. 
		/// </summary>
		public void UnblockDownloadBooks()
		{
            if (downloadBooksBlock > 0)
			    Interlocked.Decrement(ref downloadBooksBlock);
		}

		/// <summary>
		/// Снять блокировку загрузки документов.
		/// </summary>
		public void UnblockDownloadDocs()
		{
            if (downloadDocsBlock > 0)
    			Interlocked.Decrement(ref downloadDocsBlock);
		}
		
		/// <summary>
		/// Получить блокировку загрузки книг и документов. 
		/// </summary>
		public void BlockDownloadAll()
		{
			BlockDownloadEnvironment();
			if (!Compact.MainApp.InDocumentExchange)
			{
				BlockDownloadBooks();
			}
			BlockDownloadDocs();
		}

		/// <summary>
		/// Получить блокировку выгрузки документов. 
		/// </summary>
		public void BlockUploadDocs()
		{
			Interlocked.Increment(ref uploadDocsBlock);
		}

		/// <summary>
		/// Снять блокировку выгрузки документов.
		/// </summary>
		public void UnblockUploadDocs()
		{
            if (uploadDocsBlock > 0)
    			Interlocked.Decrement(ref uploadDocsBlock);
		}

		/// <summary>
		/// Снять блокировку загрузки книг и документов.
		/// </summary>
		public void UnblockDownloadAll()
		{
			UnblockDownloadEnvironment();
			if (!Compact.MainApp.InDocumentExchange)
			{
				UnblockDownloadBooks();
			}
			UnblockDownloadDocs();
		}
      
		/// <summary>
		/// Полностью заблокированы все задачи по синхронизации.
		/// </summary>
		public bool FullBlocked
		{
			get
			{
				return (downloadEnvBlock > 0 && downloadBooksBlock > 0 && downloadDocsBlock > 0 && uploadDocsBlock > 0);
			}
		}

		/// <summary>
		/// Синхронизация выполняется в отдельном потоке. Этот поток прерывается по Abort().
		/// При выполнении других задач синхронизации создаётся или прерывается. Например, когда
		/// задана загрузка только документов.
		/// </summary>
		public bool Exchange()
		{
			return Exchange(false);
		}

		/// <summary>
		/// Запускает обновление справочников
		/// </summary>
		/// <returns></returns>
		public bool ExchangeBooks()
		{
			return StartExchangeInternal( ExchangeObjectsFlags.Books /* Справочники */, false);
		}

		/// <summary>
		/// Синхронизация выполняется в отдельном потоке. Этот поток прерывается по Abort().
		/// При выполнении других задач синхронизации создаётся или прерывается. Например, когда
		/// задана загрузка только документов.
		/// </summary>
		/// <param name="onlyDocuments">Производится синхронизация только документов.</param>
		public bool Exchange(bool onlyDocuments)
		{
		    return StartExchangeInternal(onlyDocuments ? ExchangeObjectsFlags.Documents : ExchangeObjectsFlags.All, false);
		}

		/// <summary>
		/// Синхронизация для конкретного документа. Обновлять все справочники, кроме Товары.
		/// </summary>
		/// <returns></returns>
		public bool ExchangeInDocumentProcess()
		{
			return StartExchangeInternal( ExchangeObjectsFlags.Books /* Справочники */, true);
		}

        /// <summary>
        /// Запуск синхронизации
        /// </summary>
        /// <param name="exchangeFlags"></param>
        /// <param name="lowPriority"></param>
        /// <returns></returns>
        private bool StartExchangeInternal(ExchangeObjectsFlags exchangeFlags, bool lowPriority)
	    {
            lock (_lockStartingExch)
            {
                if (this._startingExch) return false;
                this._startingExch = true;
            }

		    try
            {
                // The flags are stored only after the checks pass, so a refused start leaves the
                // running exchange's flags as they were.

                // Offline, only a documents-only run (or a run with no flags) may start.
                if (Exhanging || FullBlocked || (!MainApp.Online && (exchangeFlags & (~ExchangeObjectsFlags.Documents)) != 0))
                    return false;

                // A non-null thread means a run is still in progress. ExchangeThread clears this
                // field in its finally block.
                if (mainExchangeThread != null)
                    return false;

                _exchangeObjects = exchangeFlags;

                aborting = false;

                // The stored state is cleared, so step numbering for the new run starts again from
                // 1.
                this.LastStateEventArgs = null;
                mainExchangeThread = new System.Threading.Thread(new ThreadStart(this.ExchangeThread));
                Alnotor.NightWatch.AddThreadRef(mainExchangeThread);
                mainExchangeThread.Name = "Exchange";

                // Only low-priority runs become background threads. A normal full run keeps the
                // process alive until it ends.
                if (lowPriority)
                {
                    mainExchangeThread.IsBackground = true;
                    mainExchangeThread.Priority = ThreadPriority.BelowNormal;
                }

                mainExchangeThread.Start();

                return true;
		    }
            finally
            {
                this._startingExch = false;
            }
		}

		/// <summary>
		/// Runs one at a time under a static lock. Every exit, including aborts and early returns,
		/// goes through the finally block, which restores the check timer and resets the data
		/// storage.
		/// </summary>
		private void ExchangeThread()
		{
			lock (exchangeSyncRoot)
			{
				try
				{
					// Проверяем блокировки.
					if (FullBlocked)
						return;

                    try 
					{ 
						// A garbage collection is forced before the exchange starts. A failure
						// here is allowed and does not stop the run.
						System.GC.Collect(); 
						System.GC.WaitForPendingFinalizers();
					}
					catch {} // разрешаем неудачу
					
					// The flags are set only after the FullBlocked check passes. An early return
					// there leaves exchanging as it was.
					exchanging = true;
					lastExchangeSuccess = true;

					// На время обмена, отключаем таймер проверки обмена, так как
					// параллельное подключение запрещается и это может привести
					// к ошибкам.
					ConnectionManager.PauseExchangingCheck();
					
					// сообщаем всем о старте
					if (this.ExchangeStarted != null)
						this.ExchangeStarted(this, EventArgs.Empty);

					LabelTemplate.DropCachedTemplates();

					// In folder mode the device-info fill and the server stages are skipped
					// entirely.
					if (MainApp.FolderBasedExchange)
					{
						FolderExchange();
						return;
					}

					AdvancedOps.FillDeviceInfo();

					if (aborting)
						return;

					// Синхронизация только документов. Все остальные задачи игнорируются.
					if (IsNeedExchangeOnlyDocuments)
					{
						PerformExchangeOnlyDocuments();
					}
					else
					{
						PerformExchangeCommon();
					}
				}
				catch (System.Exception x)
				{
                    Alnotor.Log.Write(x);
				}
                finally
                {
                    // The field is cleared first, so a new start is possible once this thread
                    // leaves the lock.
                    this.mainExchangeThread = null;
					ConnectionManager.ResumeExchangingCheck();
					// The license cache is kept after a documents-only run and emptied after every
					// other run.
					if (!IsNeedExchangeOnlyDocuments) DocumentType.EmptyLicenseCache();

                    if (aborting)
                    {
						lastExchangeSuccess = false;
						// если синхронизация прервалась, сбрасываем хранилище (оно пересоздастся при запросе)
						// так как в результате синхронизации оно могло оказаться некорректно заполнено.
						MainApp.ResetDataStorage();
						if (this.Aborted != null)
							this.Aborted(this, EventArgs.Empty);
                    }
                    else
                    {
						// аналогично если сихнронизация завершилась
						MainApp.ResetDataStorage();
						if (this.Finished != null)
							this.Finished(this, EventArgs.Empty);
                    }

                    // запоминаем дату последней синхронизации
                    if (!IsNeedExchangeOnlyDocuments)
                        lastFullExchange = DateTime.Now;

                    // более нет синхронизации
					exchanging = false;

					// обрабатываем пакетный пул
					ConnectionManager.Resume();
                }
			}
		}


		/// <summary>
		/// Синхронизация только документами с сервера.
		/// </summary>
		private void PerformExchangeOnlyDocuments()
		{
			// Проверяем права загрузки документов
			if (!IsNeedExchangeOnlyBooks && uploadDocsBlock == 0 && IsNeedExchangeDocuments)
			{
				// Синхронизировать время
				SyncTime();

				// Авто-возврат подвисших документов
				AutoReleaseDocuments();
				if (aborting) return;

				// Закачка новых товаров с устройства.
				this.UploadNewProducts();
				if (aborting) return;

				// Отправка документов с устройства.
				this.UploadDocuments();
			}
		}

		/// <summary>
		/// Полная синхронизация
		/// </summary>
		private void PerformExchangeCommon()
		{
            // Синхронизировать время, если не производится синхронизация только книг.
            // Если производится только синхронизация книг или обновлённые книги будут загружены ниже,
            // не производить синхронизацию времени. Это актуально для запуска из режима менеджера файлов.
            // При этом документы в любом случае должны синхронизиравоаться.
            SyncTime();
			if (aborting) return;

			// Запрос состояния библиотек.
            InvokeResult collection = CheckNeedExchangeBooks();
			if (aborting) return;

			// Синхронизация только документами. Если разрешено, синхронизируются только книги.
			if (!IsNeedExchangeOnlyBooks && this.downloadEnvBlock == 0)
			{
                // With a non-null result, the environment reloads when the Environment flag is
                // set, or when EnvironmentCells is true on its own.
                if (collection != null && (collection.Contains("Environment") && collection.GetBoolean("Environment") || collection.GetBoolean("EnvironmentCells")))
				{
					LoadEnvironment();
					if (aborting) return;
				}
				else
				{
					// The users are reloaded separately only when the environment was not
					// reloaded.
					SetExchangeState(Alnotor.LR.Get("Configuration update skipped"), ExchangeMessageState.OK);

					if (collection != null && collection.Contains("Authorization") && collection.GetBoolean("Authorization"))
					{
						LoadAuthorization();
						if (aborting) return;
					}
					else
						SetExchangeState(Alnotor.LR.Get("User update skipped"), ExchangeMessageState.OK);
				}

				// Licenses load after the environment or user step, whichever of the two ran.
				DataExchanging.LoadLicenses();
				if (aborting) return;
			}

			if (this.downloadBooksBlock == 0)
			{
				if (collection != null && collection.Contains("Pallets") && collection.GetBoolean("Pallets"))
				{
					LoadPalletsBook();
					if (aborting) return;
				}
				else
					SetExchangeState(Alnotor.LR.Get("Pallet update skipped"), ExchangeMessageState.OK);

				if (collection != null && collection.Contains("CashRegisters") && collection.GetBoolean("CashRegisters"))
				{
					LoadCashRegistersBook();
					if (aborting) return;
				}
				else
					SetExchangeState(Alnotor.LR.Get("Fiscal printer settings update skipped"), ExchangeMessageState.OK);

				if (collection != null && collection.Contains("LabelTemplates") && collection.GetBoolean("LabelTemplates"))
				{
					// The template cache is dropped again just before loading, so no template read
					// since the run started is served from it.
					LabelTemplate.DropCachedTemplates();
					LoadLabelTemplates();
					if (aborting) return;
				}
				else
					SetExchangeState(Alnotor.LR.Get("Label template update skipped "), ExchangeMessageState.OK);

				// Products are loaded only when inventory is kept on the device.
				if (MainApp.DeviceSideInventory)
				{
					if (collection != null && collection.Contains("Products") && collection.GetBoolean("Products"))
					{
						LoadProducts();
						if (aborting) return;
					}
					else
						SetExchangeState(Alnotor.LR.Get("Inventory update skipped"), ExchangeMessageState.OK);
				}

				// Всегда загружаются таблицы (зоны отбора)
				LoadTables();
				if (aborting) return;
			}

			if (!IsNeedExchangeOnlyBooks && uploadDocsBlock == 0)
			{
				if (IsNeedExchangeDocuments)
				{
					// Авто-возврат подвисших документов
					AutoReleaseDocuments();
					if (aborting) return;
				}

				// Закачка новых товаров с устройства.
				this.UploadNewProducts();
				if (aborting) return;

				// Данные об устройстве. Без них документы не загружаем.
				DeviceInfo clientInfo = AdvancedOps.FillDeviceInfo();

				if (IsNeedExchangeDocuments)
				{

					// Отправка документов с устройства.
					this.UploadDocuments();
					if (aborting) return;

					// Закачка с сервера списка документов
					string xmlDeviceInfo = DataExchanging.SaveObjectToString(clientInfo);
					int newDocs = this.DownloadDocuments(xmlDeviceInfo);

					// Закачка информации о статусах документов.
					bool newStatuses = DataExchanging.UpdateServerDocumentsInfo(xmlDeviceInfo);
					// A sound is played when any new document or status arrived.
					if (newDocs > 0 || newStatuses) AudioPlayer.PlayIncome();

					if (aborting) return;
				}

				// Информация об обмене
				this.SaveClientLog(clientInfo.DeviceId);
				if (aborting) return;
			}
		}

		#region "Локальный обмен (Обмен для платформы FolderBased)"
		/// <summary>
		/// Локальный обмен, при отсутствии подключения к 1С
		/// </summary>
		private void FolderExchange()
		{
			//чтобы работало на SD-карте, мы должны дождаться, когда отмонтируют прежнюю SD-карту
			ConnectionManager.WaitForSDCardIfNeeded(); 

			CopyAllActualDataForWIN();

			LoadEnvironment();
			if (aborting) return;

			//после Environment, т.к. нужны MainApp.CurrentGroup (набор доступных документов)
			MainApp.UpdateLocalization("", false);
			
			Alnotor.CompactForms.TextMarkup.Markuper.ResetCssStyles();
			Alnotor.Printing.PrintHelper.ResetPrinterModels();

			try
			{
				if (aborting) return;
				// Unit steps report OK without loading anything.
				SetExchangeState(LR.Get("Downloading measurement units"), ExchangeMessageState.OK);
			}
			catch (System.Exception x)
			{
				Log.Write(LR.Get("Downloading measurement units"), x);
				SetExchangeState(LR.Get("Downloading measurement units"), ExchangeMessageState.Error);
			}

			// A global-variable failure is ignored and not reported.
			try { GlobalVars.Update(); } catch { }
			
			try
			{
				ProductsManager.Update();
				ProductsManager.UpdateNewProducts();

				if (aborting) return;
				SetExchangeState(LR.Get("Downloading goods "), ExchangeMessageState.OK);
			}
			catch (System.Exception x)
			{
                Log.Write(LR.Get("Downloading goods "), x);
				SetExchangeState(LR.Get("Downloading goods "), ExchangeMessageState.Error);
			}

			try
			{
				PalletsBook.Update();
				if (aborting) return;
				SetExchangeState(LR.Get("Loading pallets"), ExchangeMessageState.OK);
			}
			catch (System.Exception x)
			{
                Log.Write(LR.Get("Loading pallets"), x);
				SetExchangeState(LR.Get("Loading pallets"), ExchangeMessageState.Error);
			}
			
			try
			{
				// Throws if there is no current group. That case goes to the catch block below and
				// is reported as an error.
				DocumentStorage.UpdateDescriptions(MainApp.CurrentGroup.GetDocumentTypes(
					MainApp.Configuration.AppSettings.GetBoolean("hideDemoDocumentTypes")));
				DocumentStorage.EmptyCache();
				if (aborting) return;
			}
			catch (System.Exception x)
			{
                Log.Write(LR.Get("Downloading document descriptions"), x);
				SetExchangeState(LR.Get("Downloading document descriptions"), ExchangeMessageState.Error);
			}
		
			try
			{
				CashRegistersBook.Update();
				if (aborting) return;
                SetExchangeState(LR.Get("Downloading fiscal printer settings"), ExchangeMessageState.OK);
			}
			catch (System.Exception x)
			{
                Log.Write(LR.Get("Downloading fiscal printer settings"), x);
                SetExchangeState(LR.Get("Downloading fiscal printer settings"), ExchangeMessageState.Error);
			}
		}
		#endregion

		/// <summary>
		/// Синхронизация только времени с сервера.
		/// </summary>
		private void SyncTime()
		{
            bool success = DataExchanging.SyncTime();
            ExchangeMessageState messageState = ExchangeMessageState.OK;
            if (!success)
            {
                if (!aborting)
                    messageState = ExchangeMessageState.Error;
            }
            SetExchangeState(
                        Alnotor.LR.Get("Time synchronization"),
                        messageState
                        );

		}

        public class OnExchangeRequestArgs : EventArgs
        {
            public InvokeArgs Args;
            public OnExchangeRequestArgs(InvokeArgs args)
            {
                this.Args = args;
            }
        }
        public class OnExchangeResponseArgs : EventArgs
        {
            public InvokeResult Result;
            public OnExchangeResponseArgs(InvokeResult result)
            {
                this.Result = result;
            }
        }
        public event EventHandler<OnExchangeRequestArgs> OnExchangeRequest;
        public event EventHandler<OnExchangeResponseArgs> OnExchangeResponse;
        public void ExchangeRequest(object sender, InvokeArgs ia)
        {
            if(this.OnExchangeRequest!=null)
                this.OnExchangeRequest(sender, new OnExchangeRequestArgs(ia));
        }
        public void ExchangeResponse(object sender, InvokeResult ir)
        {
            if (this.OnExchangeResponse != null)
                this.OnExchangeResponse(sender, new OnExchangeResponseArgs(ir));
        }
        /// <summary>
        /// Запрашивает у сервера, нужно ли обновлять книги
        /// </summary>
        /// <returns></returns>
        private InvokeResult CheckNeedExchangeBooks()
		{
            try
            {
                InvokeArgs args = new InvokeArgs();
                DataExchanging.FillVersionsForCheckNeedExchangeBooks(args);

                ExchangeRequest(this, args);
                InvokeResult res = MainApp.DataStorageService.CheckUpdateStatus(args, -1, System.Threading.CancellationToken.None);
                ExchangeResponse(this, res);

                return res;
            }
            catch (System.Exception x)
            {
                Log.Write("AdvDataExchanger.CheckNeedExchangeBooks function", x);

                if (!aborting)
                    SetExchangeState(Alnotor.LR.Get("Request for directory comparison "), ExchangeMessageState.Error);
                return null;
            }
		}

		/// <summary>
		/// Копирование данных из основной папки 
		/// </summary>
		public static void CopyAllActualDataForWIN()
		{
			string dataPath = MainApp.CurrentApp.AppInstance.Folders.MainDataFolder;

			//Копирование Environment
			string fileName = Path.Combine(dataPath, "Alnotor.Warehouse.Environment.xml");
			try
			{
				if (File.Exists(fileName))
				{
					File.Copy(fileName, PathConfiguration.EnvironmentPath, true);
				}
			}
			catch (Exception e)
			{
				Log.Write(String.Format("Unable to copy file '{0}'",fileName), e, Log.LogType.Warn);
			}

			//Копирование CommonFields
			fileName = Path.Combine(dataPath, "CommonFields.xml");
			try
			{
				if (File.Exists(fileName))
				{
					File.Copy(fileName, PathConfiguration.CommonFieldsFilePath, true);
				}
			}
			catch (Exception e)
			{
                Log.Write(String.Format("Unable to copy file '{0}'", fileName), e, Log.LogType.Warn);
			}

			//Копирование Scheme
			fileName = Path.Combine(dataPath, "ProductSchema.xml");
			try
			{
				if (File.Exists(fileName))
				{
					File.Copy(fileName, PathConfiguration.ProductSchemaFilePath, true);
				}
			}
			catch (Exception e)
			{
                Log.Write(String.Format("Unable to copy file '{0}'", fileName), e, Log.LogType.Warn);
			}

			//Копирование Authorization
			fileName = Path.Combine(dataPath, "Alnotor.Warehouse.Authorization.xml");
			try
			{
				if (File.Exists(fileName))
				{
					File.Copy(fileName, PathConfiguration.AuthorizationPath, true);
				}
			}
			catch (Exception e)
			{
                Log.Write(String.Format("Unable to copy file '{0}'", fileName), e, Log.LogType.Warn);
			}

			//Копирование Warehouses
			fileName = Path.Combine(dataPath, "Alnotor.Warehouse.Warehouses.xml");
			try
			{
				if (File.Exists(fileName))
				{
					File.Copy(fileName, PathConfiguration.WarehousesPath, true);
				}
			}
			catch (Exception e)
			{
                Log.Write(String.Format("Unable to copy file '{0}'", fileName), e, Log.LogType.Warn);
			}

			//Копирование конфигурации
			//Сначала удаляем все файлы конфигурации (если работаем под CF)
			foreach (string file in Directory.GetFiles(PathConfiguration.ConfigurationPath, "*.mslx", System.IO.SearchOption.AllDirectories))
			{
				try
				{
					File.Delete(file);
				}
				catch (Exception e)
				{
                    Log.Write(String.Format("Unable to delete file '{0}'", file), e, Log.LogType.Warn);
				}
			}

			// Затем доставляем все необходимые файлы из корня...
			foreach (string file in Directory.GetFiles(dataPath, "*.mslx", System.IO.SearchOption.AllDirectories))
			{
				// The relative path is the part after the data folder. For example,
				// "D:\data\sub\a.mslx" with data folder "D:\data" gives "\sub\a.mslx", which
				// becomes "sub\a.mslx" after the trim.
				string shortFileName = file.Substring(dataPath.Length); //get File name

				// To avoid paths starting with '\\'
				shortFileName = shortFileName.TrimStart('\\');

				// short path - path in Configuration folder
				string shortFilePath = Path.Combine(PathConfiguration.ConfigurationPath, shortFileName);

				// short folder - folder where this file should be placed
				string shortFolder = Path.GetDirectoryName(shortFilePath);
				try
				{
					Directory.CreateDirectory(shortFolder);
					File.Copy(file, shortFilePath, true);
				}
				catch (Exception e)
				{
                    Log.Write(String.Format("Unable to copy file '{0}'", file), e, Log.LogType.Warn);
				}
			}

			//копируем localizations (languages)
			foreach (string file in Directory.GetFiles(dataPath, "lang*.txt", System.IO.SearchOption.TopDirectoryOnly))
			{
				string shortFileName = Path.GetFileName(file);
				string shortFilePath = Path.Combine(PathConfiguration.ConfigurationPath, shortFileName);
				try
				{
					File.Copy(file, shortFilePath, true);
				}
				catch (Exception e)
				{
                    Log.Write(String.Format("Unable to copy file '{0}'", file), e, Log.LogType.Warn);
				}
			}
			LR.LoadLanguageIfNeeded(PathConfiguration.ConfigurationPath);
		}

		/// <summary>
		/// Загрузка авторизации.
		/// </summary>
		private void LoadAuthorization()
		{
			// In debug mode the step is reported as OK without loading anything.
			if (MainApp.IsDebug)
			{
				SetExchangeState(DataExchanging.LOAD_AUTHORIZATION, ExchangeMessageState.OK);
				return;
			}
			if (MainApp.FolderBasedExchange)
			{
				//обмен по файлам, если не возможно подключение к ServerHTTP
				try
				{
					Authorization.Update();
				}
				catch (Exception x)
				{
                    Log.Write(DataExchanging.LOAD_AUTHORIZATION, x);
					if (!aborting)
						SetExchangeState(DataExchanging.LOAD_AUTHORIZATION, ExchangeMessageState.Error);
					return;
				}
			}
			else if (DataExchanging.LoadAuthorization(true, false))
			{
				SetExchangeState(DataExchanging.LOAD_AUTHORIZATION, ExchangeMessageState.OK);
			}
			else
			{
				if (!aborting)
					SetExchangeState(DataExchanging.LOAD_AUTHORIZATION, ExchangeMessageState.Error);
				return;
			}

			// A user that is missing or has no warehouses is reported with OK state, not Error.
			// The current user is kept in that case.
			if (MainApp.CurrentUser != null)
			{
				User user = Authorization.Users.FindByName(MainApp.CurrentUser.Name);

				// Если пользователя нет, или нет складов - сообщаем
				if (user == null || user.WarehouseIds == null || user.WarehouseIds.Count == 0)
				{
					SetExchangeState(Alnotor.LR.Get("User deleted or invalid "), ExchangeMessageState.OK);
					return;
				}

				// Обновляем на всякий случай, вдруг отметили склады для него
				MainApp.CurrentUser = user;
			}
			// Передали управление без ошибок
			SetExchangeState(DataExchanging.LOAD_AUTHORIZATION, ExchangeMessageState.OK);
		}

		/// <summary>
		/// Загрузка среды.
		/// </summary>
		private void LoadEnvironment()
		{
			if (MainApp.IsDebug)
			{
				SetExchangeState(DataExchanging.LOAD_ENVIRONMENT, ExchangeMessageState.OK);
				return;
			}
			// In folder mode the environment is updated from the copied files.
			if (MainApp.FolderBasedExchange)
			{
				//обмен по файлам, если не возможно подключение к ServerHTTP
				try
				{
					Alnotor.Warehouse.Environment.Update();
				}
				catch (System.Exception x)
				{
                    Log.Write(DataExchanging.LOAD_ENVIRONMENT, x);
					if (!aborting)
						SetExchangeState(DataExchanging.LOAD_ENVIRONMENT, ExchangeMessageState.Error);
					return;
				}
			}
			else
			if (DataExchanging.LoadEnvironment(true, false))
			{
				MainApp.UpdateLocalization("", false);

				Alnotor.CompactForms.TextMarkup.Markuper.ResetCssStyles();
				Alnotor.Printing.PrintHelper.ResetPrinterModels();

				MainApp.UpdateCurrentUser();
				SetExchangeState(DataExchanging.LOAD_ENVIRONMENT, ExchangeMessageState.OK);
				return;
			}
			else
			{
				if (!aborting)
					SetExchangeState(DataExchanging.LOAD_ENVIRONMENT, ExchangeMessageState.Error);
				return;
			}

			// Проверяем выбранный склад, не удалён ли он.

			var tmpWarehouse2 = Alnotor.Warehouse.Environment.Warehouses.FindById(MainApp.CurrentWarehouse.Id);
			if (tmpWarehouse2 == null)
			{
				// Склад разрешён не был или удалён
				MainApp.CurrentWarehouse = Alnotor.Warehouse.Environment.Warehouses.FindById(MainApp.CurrentUser.WarehouseIds[0]);
			}
			else
			{
				MainApp.CurrentWarehouse = tmpWarehouse2;
			}

			SetExchangeState(DataExchanging.LOAD_ENVIRONMENT, ExchangeMessageState.OK);
		}

		/// <summary>
		/// Отправка информации об устрйостве.
		/// </summary>
		private void UploadDeviceInfo()
		{
            bool success = DataExchanging.UploadDeviceInfo();
            ExchangeMessageState messageState = ExchangeMessageState.OK;
            if (!success)
            {
                if (!aborting)
                    messageState = ExchangeMessageState.Error;
            }
            SetExchangeState(
                        Alnotor.LR.Get("Transferring mobile device information "),
                        messageState
                        );
		}

		/// <summary>
		/// Загрузка книги "Единицы измерения".
		/// </summary>
		private void LoadUnitsBook()
		{
		}

		/// <summary>
		/// Загрузка книги "Паллеты".
		/// </summary>
		private void LoadPalletsBook()
		{
            bool success = DataExchanging.LoadPalletsBook();
            ExchangeMessageState messageState = ExchangeMessageState.OK;
            if (!success)
            {
                if (!aborting)
                    messageState = ExchangeMessageState.Error;
            }
            SetExchangeState(
                        Alnotor.LR.Get("Downloading pallet directory"),
                        messageState
                        );
		}

		/// <summary>
		/// Загрузка классификаторов.
		/// </summary>
		private void LoadClassifiersBook()
		{
            bool success = DataExchanging.LoadClassifiersBook();
            ExchangeMessageState messageState = ExchangeMessageState.OK;
            if (!success)
            {
                if (!aborting)
                    messageState = ExchangeMessageState.Error;
            }
            SetExchangeState(
                        Alnotor.LR.Get("Downloading classificators directory"),
                        messageState
                        );
		}

		private void LoadCashRegistersBook()
		{
            bool success = DataExchanging.LoadCashRegistersBook();
		    ExchangeMessageState messageState = ExchangeMessageState.OK;
            if (!success)
            {
                if (!aborting)
                    messageState = ExchangeMessageState.Error;
            }
            SetExchangeState(
                        Alnotor.LR.Get("Downloading fiscal printer settings"),
                        messageState
                        );
		}

		/// <summary>
		/// Load LabelTemplate
		/// </summary>
		private void LoadLabelTemplates()
		{
            if (!Directory.Exists(PathConfiguration.LabelTemplatesPath))
                Directory.CreateDirectory(PathConfiguration.LabelTemplatesPath);
            
            bool success = MainApp.DataStorageService.LoadLabelTemplates();
		    ExchangeMessageState messageState = ExchangeMessageState.OK;
            if (!success)
            {
                if (!aborting)
                    messageState = ExchangeMessageState.Error;
            }
            SetExchangeState(
                        Alnotor.LR.Get("Downloading label templates"),
                        messageState
                        );
		}
		/// <summary>
		/// Загрузка номенклатуры.
		/// </summary>
		private void LoadProducts()
		{
			if (!MainApp.DeviceSideInventory)
			{
				SetExchangeState(Alnotor.LR.Get("Downloading goods directory"), ExchangeMessageState.OK);
				return;
			}

			// The step number is kept, so the loader can update the same step's percent.
			int stateNum = SetExchangeState(Alnotor.LR.Get("Downloading goods directory"), true, 0, ExchangeMessageState.Process);
			if (!this._LoadProducts(stateNum) && !aborting)
				SetExchangeState(stateNum, Alnotor.LR.Get("Downloading goods directory"), false, 0, ExchangeMessageState.Error);
		}

		private bool _LoadProducts(int stateNum)
	    {
			// Шлём информацию об устройстве
			DataExchanging.SaveObjectToString(AdvancedOps.FillDeviceInfo());

            try
			{
				if (!MainApp.Online)
					return false;

				bool needFull = false;

				// Only the non-SQLite store refreshes the products file and compares versions.
				// With SQLite, needFull stays false.
				if (!Alnotor.Warehouse.SQLite.Inventory.SQLiteBaseProductsManager.IsSQLite)
				{
					try
					{
						ExchangeEventArgs args = new ExchangeEventArgs(stateNum, Alnotor.LR.Get("Preparation goods directory"), ExchangeMessageState.Process);
						this.SetExchangeState(args);
						MainApp.DataStorageService.RefreshProductsFile();
					}
					catch (Exception x)
					{
						Log.Write("_LoadProducts::RefreshProductsFile failed", x);
						return false;
					}

				    string productsVersion = "";
                    // If the version request fails, the version stays empty and is passed to
                    // NeedToLoadFullBook as it is.
                    try { productsVersion = MainApp.DataStorageService.GetProductsVersion(); }
                    catch { }

				    if (ProductsManager.NeedToLoadFullBook(productsVersion))
	                    needFull = true;
                    else 
	                    needFull = false;
				}

				if (!MainApp.DataStorageService.LoadProducts(needFull, stateNum))
					return false;

				SetExchangeState(stateNum, Alnotor.LR.Get("Downloading goods directory"), true, 100, ExchangeMessageState.OK);

				return true;
			}
			catch (System.Exception x)
			{
				Log.Write("DataExchanging.LoadBooks:LoadProducts function", x);
				return false;
			}
		}

		/// <summary>
		/// Снять блокировку спровочника когда документ отпустили, а у нас в нём блокировка
		/// </summary>
	    internal void UnlockProductManager()
	    {
            if (!Compact.MainApp.InDocumentExchange) return;
                ProductsManager.UnlockForUpdate();
	    }

		/// <summary>
		/// Загрузка всех прочих таблиц
		/// </summary>
		private void LoadTables()
		{
			int state = SetExchangeState(Alnotor.LR.Get("Downloading data tables"), true, 0, ExchangeMessageState.Process);
			if (!this._LoadTables(state) && !aborting)
				SetExchangeState(state, Alnotor.LR.Get("Downloading data tables"), false, 0, ExchangeMessageState.Error);
		}

		public bool _LoadTables(int stateNum)
		{
			// Locks on the DataExchanging type, so table loads are serialized with any other code
			// that takes the same lock.
			lock (typeof(DataExchanging))
			{
				try
				{
					if (!MainApp.Online)
						return false;

					InvokeArgs needv = new InvokeArgs();
					DataExchanging.FillVersionsForCheckNeedTables(needv, false);

					return MainApp.DataStorageService.LoadTables(stateNum, needv);
				}
				catch (System.Exception x)
				{
					Log.Write("DataExchanging.LoadBooks:LoadTables function", x);
					return false;
				}
			}
		}

		/// <summary>
		/// Выгрузка новых номенклатур.
		/// </summary>
		private void UploadNewProducts()
		{
			// With no new products, the step is reported as OK without contacting the server.
			if (ProductsManager.NewProducts.Count == 0)
			{
				SetExchangeState(Alnotor.LR.Get("User goods uploading "), ExchangeMessageState.OK);
				return;
			}

            bool success = DataExchanging.UploadNewProducts();
            ExchangeMessageState messageState = ExchangeMessageState.OK;
            if (!success)
            {
                if (!aborting)
                    messageState = ExchangeMessageState.Error;
            }
            SetExchangeState(
                        Alnotor.LR.Get("User goods uploading "),
                        messageState
                        );
		}

		/// <summary>
		/// Функция авто-возврата удалённых документов.
		/// </summary>
		private void AutoReleaseDocuments()
		{
			if (!Alnotor.Warehouse.Environment.AutoReleaseDocuments)
			{
				SetExchangeState(Alnotor.LR.Get("Returning third-party documents "), ExchangeMessageState.OK);
				return;
			}

			DocumentDescriptionCollection collection = new DocumentDescriptionCollection();
			foreach (DocumentType docType in Alnotor.Warehouse.Environment.DocumentTypes)
			{
				DocumentDescriptionCollection _collection = DocumentStorage.GetDescriptions(docType.Name);
				DocumentDescriptionCollection tmpCollection = _collection.FindByModified(false);
				tmpCollection = tmpCollection.FindByFinished(false);
				if (tmpCollection.Count == 0)
					continue;

				foreach (DocumentDescription doc in tmpCollection)
				{
					// Новые документы не трогаем.
					if (doc.Id.StartsWith("new_"))
						continue;

					// Только для других пользователей
					if (doc.UserId == MainApp.CurrentUser.Id)
						continue;
					collection.Add(doc);
				}
			}
			if (collection.Count == 0)
			{
				SetExchangeState(Alnotor.LR.Get("Returning third-party documents "), ExchangeMessageState.OK);
				return;
			}

			// When an abort is in progress, a failed release falls through and is reported as OK.
			if (!DataExchanging.ReleaseDocuments(collection) && !aborting)
			{
				SetExchangeState(Alnotor.LR.Get("Returning third-party documents "), ExchangeMessageState.Error);
				return;
			}

			SetExchangeState(Alnotor.LR.Get("Returning third-party documents "), ExchangeMessageState.OK);
		}

		/// <summary>
		/// Выгрузка кэшированных документов на сервер.
		/// </summary>
		private void UploadDocuments()
		{
			DocumentTypeCollection collection = new DocumentTypeCollection();

			if (MainApp.CurrentGroup != null)
			{
				foreach (DocumentType docType in MainApp.CurrentGroup.GetDocumentTypes(
					MainApp.Configuration.AppSettings.GetBoolean("hideDemoDocumentTypes")))
				{
					if (docType.Virtual) continue;//пропуск виртуальных типов

					DocumentDescriptionCollection docs = DocumentStorage.GetDescriptions(docType.Name);
					DocumentDescriptionCollection notExportable = docs.FindByFinished(true);

					if (docs.Count == 0)
						continue;

					if (notExportable.Count == 0)
					{
						// Если нет "оставшихся" документов, выгружаем.
						this.UploadDocuments(docType);
						if (aborting)
							return;
					}
					else
					{
						collection.Add(docType);
					}
				}
			}
			foreach (DocumentType docType in collection)
			{
				this.UploadDocuments(docType);
				if (aborting)
					return;
			}
		}

		/// <summary>
		/// Синхронизация документов одного типа.
		/// </summary>
		private void UploadDocuments(DocumentType docType)
		{
	        int count;
			if (!DataExchanging.UploadDocuments(docType, out count))
			{
				if (!aborting)
					SetExchangeState(string.Format(Alnotor.LR.Get("Uploading documents '{0}'"), docType.Alias), ExchangeMessageState.Error);
			}
			else
			{
				SetExchangeState(string.Format(Alnotor.LR.Get("Uploading documents '{0}' - {1} pcs"), docType.Alias, count), ExchangeMessageState.OK);
			}
		}

		/// <summary>
		/// Синхронизация документов.
		/// </summary>
		private int DownloadDocuments(string deviceInfo)
		{
			int count = 0;
			int stateNum = SetExchangeState(Alnotor.LR.Get("Document download"), true, 0, ExchangeMessageState.Process);

			bool result = false;

			// The HTTP/zip path is used unless the setting is explicitly false.
			if (MainApp.Configuration.AppSettings.GetBoolean("get_documents_over_http", true))
			{
				result = DownloadDocumentsInZip(deviceInfo, stateNum, out count);
			}
			else
			{
                result = DataExchanging.DownloadDocuments(deviceInfo, out count);
			}
			
			if (!result)
			{
				if (!aborting)
					SetExchangeState(stateNum, Alnotor.LR.Get("Document download"), false, 0, ExchangeMessageState.Error);
				// On failure the count is 0, so no new-document sound plays for this step.
				return 0;
			}

			SetExchangeState(stateNum, string.Format(Alnotor.LR.Get("Downloading documents - {0} pcs"), count), false, 0, ExchangeMessageState.OK);

			return count;
		}

		/// <summary>
		/// Makes at most 50 rounds of fetching ids, and stops early on an empty batch or when going
		/// offline. Success means the loader's final count equals the total number of ids received,
		/// for example 3 batches of 10 must give 30.
		/// </summary>
		private bool DownloadDocumentsInZip(string deviceInfoString, int stateNum, out int count)
		{
			count = 0;
			int addedDocsCount = 0;
			int getIdsCount = 50;

			try
			{
				bool needLoadActive = false;
				if (DocumentStorage.ActiveDocumentsAvaible)
				{
					needLoadActive = true;
				}

                List<string> docsToLoad = new System.Collections.Generic.List<string>();
                List<string> fileNames = new System.Collections.Generic.List<string>();

				if (!MainApp.Online)
					return false;

				while (getIdsCount > 0)
				{
					getIdsCount--;

					if (!MainApp.Online)
						break;

					Alnotor.Warehouse.StringCollection ids = MainApp.DataStorageService.GetDocumentIdsForProcessing(needLoadActive);

					if (ids == null || ids.Count == 0)
						break;

					int oldCount = addedDocsCount;
					addedDocsCount += ids.Count;

					// This call updates count in each round, so only its value after the last
					// round is compared.
					MainApp.DataStorageService.DownloadTwoDocumentsInZip(deviceInfoString, stateNum, out count, ids, docsToLoad, fileNames, addedDocsCount, oldCount);
				}

				// Temporary files are deleted after all rounds. A file that is still in use is
				// left for the next run.
				foreach (string fileName in fileNames)
				{
                    if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
					{
						try
						{
							File.Delete(fileName);
						}
						catch // Если файл занят, то не беда. Он почистится при следующей синхронизации.
						{ }
					}
				}
                
                // Descriptions are rebuilt only when documents were loaded. This needs a current
                // group.
                if (docsToLoad.Count > 0)
				{
					DocumentStorage.UpdateDescriptions(MainApp.CurrentGroup.GetDocumentTypes(
						  MainApp.Configuration.AppSettings.GetBoolean("hideDemoDocumentTypes")));
                    DocumentStorage.EmptyCache();
				}

				return count == addedDocsCount;
			}
			catch (System.Exception x)
			{
				Log.Write("DownloadDocumentsInZip function", x);
			}
			return false;
		}

		/// <summary>
		/// Отправка информации о работе.
		/// </summary>
		private void SaveClientLog(string deviceId)
		{
			if (!DataExchanging.SaveErrorLog(deviceId))
			{
				if (!aborting)
					SetExchangeState(Alnotor.LR.Get("Log uploading"), ExchangeMessageState.Error);
			}
			else
			{
				SetExchangeState(Alnotor.LR.Get("Log uploading"), ExchangeMessageState.OK);
			}
		}
		/// <summary>
		/// Прерывание синхронизации.
		/// </summary>
		public void Abort()
		{
			try
			{
				// Does nothing when no main run is active. Only the main run, not the
				// document-products thread, is aborted.
				if (mainExchangeThread == null || this.aborting)
					return;
                // The service is aborted first. The flag then makes each stage stop at its next
                // check.
                MainApp.DataStorageService.Abort();
		        this.aborting = true;
		    }
            catch (Exception x)
            {
                Log.Write("AdvDataExchanger.Abort", x);
            }
		}

        /// <summary>
        /// Запускает синхронизацию (в отдельном потоке) для конкретного документа.
        /// Загружает информацию о ТМЦ для конкретного документа.
        /// </summary>
        /// <returns></returns>
        public bool LoadDocumentProducts(string docId)
        {
            lock (this._lockStartingExch)
            {
                if (this._startingExch) return false;
                this._startingExch = true;
            }

            try
			{ 
				// Unlike the main run, this always requires online mode.
				if (Exhanging || !MainApp.Online || FullBlocked) return false;
				if (this.docProductsExchangeThread != null) return false;

				this.documentId = docId;
				this.docProductsExchangeThread = new System.Threading.Thread(new ThreadStart(this.LoadDocumentProductsThread));
				Alnotor.NightWatch.AddThreadRef(docProductsExchangeThread);
				this.docProductsExchangeThread.Name = "DocumentProductsExchange";
				this.docProductsExchangeThread.Start();
				return true;
			}
			finally
			{
				this._startingExch = false;
			}
		}

	    private void LoadDocumentProductsThread()
        {
            // The id is stored on the instance before the thread starts. An empty id exits without
            // touching the flags.
            if (String.IsNullOrEmpty(this.documentId)) return;

            try
            {
                // Shares the static exchanging flag, so a main run cannot start while this one is
                // running.
                exchanging = true;
                MainApp.DataStorageService.LoadDocumentProducts(this.documentId);
            }
            catch (System.Exception x)
            {
                Log.Write(x);
            }
            finally
            {
                exchanging = false;
                this.docProductsExchangeThread = null;
            }
        }
        
        private object _lockStartingExch = new object();
        private bool _startingExch = false;

        /// <summary>
        /// Поток для загрузки информации о запасах для конкретного документа.
        /// </summary>
        System.Threading.Thread docProductsExchangeThread = null;
        private string documentId;
    }
}
