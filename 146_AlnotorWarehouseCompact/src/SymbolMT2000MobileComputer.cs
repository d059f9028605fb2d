/*
 * Adapts a Symbol terminal to the MobileComputer contract: it exposes a built-in barcode scanner,
 * a tone-based audio player and a Bluetooth interface, and derives a device identifier from the
 * terminal's hardware data. The scanner wraps a Symbol Reader that is created lazily on the first
 * TurnOn. It arms one asynchronous read at a time and reports each decoded label through OnScan.
 * The audio player turns sound requests into tone patterns on a controller chosen once in the
 * constructor and kept in static fields. Before a server connection is made over Bluetooth, the BT
 * Explorer link is checked, and if no profile exists the user can be sent to create one.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using static Alnotor.Warehouse.Compact.DataExchanging;
using Symbol.Barcode;
using Symbol.ResourceCoordination;
using Alnotor.Warehouse;
using Alnotor.CompactForms;
using System.Windows.Forms;
using Alnotor.DataCollection;
using Alnotor.Barcoding;

using MsgBox = Alnotor.CompactForms.MessageBox;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// Реализация встроенного сканера терминалов Symbol.
	/// </summary>
	public class SymbolMT2000MobileComputer : MobileComputer
	{
		/// <summary>
		/// Each completed read clears isTurnedOn, so the caller must call TurnOn again before the
		/// next scan; only a failed read result re-arms the scanner by itself.
		/// </summary>
		class InternalScanner : BarcodeScanner
		{
			Reader reader;
			ReaderData readerData;
			EventHandler scanEventHandler;
			/// <summary>
			/// Set when the user declines a restart after a SCAN_Enable failure. After that,
			/// InitReader refuses to create a reader for the rest of this object's life.
			/// </summary>
			bool preventInitReader;
			/// <summary>
			/// Assigned only in Binary mode, from the configured encoding name; otherwise
			/// CurrentEncoding falls back to ASCII.
			/// </summary>
			Encoding encoding;
			BarcodeSettings settings;

			public InternalScanner()
			{
			}

			/// <summary>
			/// Текущая кодировка для двоичных данных
			/// </summary>
			private Encoding CurrentEncoding
			{
				get { return encoding ?? (encoding = Encoding.ASCII); }
			}

			/// <summary>
			/// Включен ли сканер
			/// </summary>
			public override bool IsTurnedOn
			{
				// The flag alone is not trusted; without a reader, the scanner reports itself off.
				get
				{
					if (reader == null)
						return false;
					return isTurnedOn;
				}
			}

			/// <summary>
			/// Загрузка параметров из файла barcodesettings.xml
			/// </summary>
			void LoadSettings()
			{
				// A missing file leaves settings unchanged, which is null on first use. A read or
				// deserialize failure is logged, and a result of another type becomes null through
				// the as cast.
				string settingsPath = Path.Combine(PathConfiguration.MainPath, "barcodesettings.xml");
				if (File.Exists(settingsPath))
				{
					try
					{
						using (StreamReader reader = new StreamReader(settingsPath))
						{
							var xmlData = reader.ReadToEnd();
							this.settings = Serializer.Deserialize(xmlData) as BarcodeSettings;
						}
					}
					catch (Exception ex)
					{
						Log.Write(LR.Get("Couldn't upload file barcodesettings.xml"), ex);
					}
				}
			}
			
			/// <summary>
			/// Применение параметров настройки сканера штрихкодов
			/// </summary>
			void ApplySettings()
			{
				// For each encoding, the name is matched case-insensitively first against the
				// properties of reader.Decoders and then against the reader itself; for example,
				// "abc" matches a property named "ABC". Any failure for one encoding or field is
				// logged and skipped, so the rest still apply.
				if (settings == null || settings.Encodings.Count == 0)
					return;

				foreach (BarcodeEncoding enc in settings.Encodings)
				{
					if (string.IsNullOrEmpty(enc.Name))
					{
						Log.Write(LR.Get("The encoding doesn't have a name set."));
						continue;
					}

					bool direct = false;
					PropertyInfo prop = GetProperty(this.reader.Decoders, enc.Name);
					
					if (prop == null)
					{
						prop = GetProperty(this.reader, enc.Name);
						if (prop == null)
						{
							Log.Write(string.Format(LR.Get("The {0} encoding was not found."), enc.Name));
							continue;
						}
						direct = true;
					}
					object work = null;
					try
					{
						if (direct)
							work = prop.GetValue(this.reader, null);
						else
							work = prop.GetValue(this.reader.Decoders, null);
					}
					catch (Exception ex)
					{
						Log.Write(string.Format(LR.Get("Couldn't get the {0} encoding object."), enc.Name), ex);
						continue;
					}
					if (work == null)
					{
						Log.Write(string.Format(LR.Get("Couldn't get the {0} encoding object."), enc.Name));
						continue;
					}

					// Enabled is written before the other fields. A disabled decoder gets no
					// further fields, so its parameters take effect only while it is enabled.
					if (work is DecoderParamsAPI)
					{
						PropertyInfo enabled = GetProperty(work, "Enabled");
						if (enabled == null)
							Log.Write(string.Format(LR.Get("The Enabled property in the {0} encoding was not found."), enc.Name));
						else
						{
							try
							{
								enabled.SetValue(work, enc.Enabled, null);
							}
							catch (Exception ex)
							{
								Log.Write(string.Format(LR.Get("Failed to set the {0} property in the {1} encoding."), "Enabled", enc.Name), ex);
							}
						}
						//  параметры установлены только при включении используем такое поведение
						if (!enc.Enabled) continue;
					}
					foreach (FieldValue field in enc.Fields)
					{
						var propField = GetProperty(work, field.FieldName);
						if (propField == null)
							Log.Write(string.Format(LR.Get("The {0} property in the {1} encoding was not found."), field.FieldName, enc.Name));
						else
						{
							try
							{
								// The stored value is converted to the property's own type before
								// assignment.
								propField.SetValue(work, Convertion.Convert(field.Value, propField.PropertyType), null);
							}
							catch (Exception ex)
							{
								Log.Write(string.Format(LR.Get("Failed to set the {0} property to {1} in the {2} encoding."), propField.Name, field.Value.ToString(), enc.Name), ex);
							}
						}
					}
				}

				try
				{
					// Parameters are committed once, after every encoding has been processed.
					reader.Actions.SetParameters();
				}
				catch (Exception ex)
				{
					Log.Write(LR.Get("Couldn't apply setParameters to barcode encodings."), ex);
				}
			}

			/// <summary>
			/// Получить свойство объекта по имени
			/// </summary>
			/// <param name="obj">Объект</param>
			/// <param name="name">Имя свойства</param>
			/// <returns>Описание свойства</returns>
			PropertyInfo GetProperty(object obj, string name)
			{
				// Scans the public properties in order and returns the first whose name matches
				// ignoring case, or null if none does. A null obj throws at GetType.
				Type type = obj.GetType();
				PropertyInfo[] fields = type.GetProperties();
				foreach (PropertyInfo str in fields)
				{
					if (string.Compare(str.Name, name, true) == 0)
					{
						return str;
					}
				}
				return null;
			}


			/// <summary>
			/// Получение объекта для чтения данных со сканера
			/// </summary>
			bool InitReader()
			{
				// Returns true only when a new reader was built. It returns false if a reader
				// already exists, if initialization is blocked, or if creation fails; callers such
				// as TurnOn therefore check the reader field rather than this result.
				try
				{
					if (reader != null) return false;
					if (this.preventInitReader) return false;
					this.LoadSettings();

					reader = new Reader();

					// Подключим тип данных в зависимости от конфига
					string mode = MainApp.Configuration["symbol"]["mode"];
					// The comparison ignores case. Any other value, including a missing one,
					// selects Text mode.
					if (String.Compare(mode, "Binary", true)==0)
					{
						readerData = new ReaderData(ReaderDataTypes.Binary, ReaderDataLengths.MaximumLabel);
						try
						{
							string EncodingName = MainApp.Configuration["symbol"]["encoding"];
							// An empty name keeps the ASCII default. An unknown name throws, is
							// logged, and initialization continues in Binary mode.
							if (EncodingName != "")
							{
								encoding = Encoding.GetEncoding(EncodingName);
							}
						}
						catch (Exception ex)
						{
							Log.Write(LR.Get("Initializing the Symbol Scanner"), ex);
						}
					}
					else
					{
						readerData = new ReaderData(ReaderDataTypes.Text, ReaderDataLengths.MaximumLabel);
					}

					scanEventHandler = new EventHandler(MyReader_ReadNotify);
					// The reader is enabled before ApplySettings, so decoder parameters are
					// changed on an enabled reader and then committed by SetParameters.
					reader.Actions.Enable();

					this.ApplySettings();

					// With CodeIdTypes.None, scanned data carries no code-identifier prefix.
					reader.Parameters.CodeIdType = Symbol.Barcode.CodeIdTypes.None;

					reader.Actions.SetParameters();

					return true;
				}
				catch (Symbol.Exceptions.OperationFailureException ex)
				{
					// на некоторых терминалах сканер не включается почему-то
					if (ex.Message == "SCAN_Enable")
					{
						var dr = System.Windows.Forms.MessageBox.Show(LR.Get("Error initializing the scanner. Perhaps restarting the terminal will help. Restart it?"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
						if (dr == DialogResult.Yes)
						{
							CommonDevice.SoftReset();
						}
						else
						{
							reader = null;
							readerData = null;

							Log.Write(LR.Get("Couldn't initialize the terminal scanner."), ex);
							this.preventInitReader = true;
						}
					}
					else
					{
						reader = null;
						readerData = null;
					}
					return false;
				}
				catch (Exception ex)// to avoid exceptions like SCAN_INVALID_READER_NAME
				{
					reader = null;
					readerData = null;

					Log.Write(LR.Get("Couldn't initialize the terminal scanner."), ex);
					return false;
				}
			}

			/// <summary>
			/// Освобождение ресурсов для сканера
			/// </summary>
			void TermReader()
			{
				// The reader is disabled before it is disposed, and both fields are nulled, so a
				// later InitReader can build them afresh.
				try
				{
					if (reader != null)
					{
						reader.Actions.Disable();
						reader.Dispose();
						reader = null;
					}
					if (readerData != null)
					{
						readerData.Dispose();
						readerData = null;
					}
				}
				catch (Exception ex)
				{
					Log.Write(LR.Get("Couldn't deinitialize the terminal scanner."), ex);
				}
			}

			bool isTurnedOn;

			/// <summary>
			/// Включение сканера
			/// </summary>
			public override void TurnOn()
			{
				// повторное включение не прокатывает - по идее будет срабатывать только последнее
				// нужно включать только 1 раз
				if (isTurnedOn) return;
				// If initialization fails, reader or readerData stays null and isTurnedOn stays
				// false.
				try
				{
					InitReader();
					if (reader != null && readerData != null)
					{
						// Removing the handler before adding it keeps a single subscription across
						// repeated TurnOn and TurnOff cycles. Flush cancels any pending read
						// before the new asynchronous Read is queued.
						this.reader.ReadNotify -= scanEventHandler;
						reader.Actions.Flush();
						this.reader.ReadNotify += scanEventHandler;
						reader.Actions.Read(readerData);
						isTurnedOn = true;
					}
				}
				catch (Exception ex)
				{
					Log.Write(LR.Get("Couldn't enable the terminal reader scanner."), ex);
				}
			}

			/// <summary>
			/// Выключение сканера
			/// </summary>
			public override void TurnOff()
			{
				try
				{
					// The flag is cleared before anything that can throw, so IsTurnedOn reports
					// off even if Flush fails. The reader stays alive for the next TurnOn.
					isTurnedOn = false;
					// вылетает если врубить выключить кучу раз подряд
					// System.Exception: ScanAPI.cs:   SCAN_Cancel
					if (reader != null)
					{
						this.reader.ReadNotify -= scanEventHandler;
						reader.Actions.Flush();
					}
				}
				catch (Exception ex)
				{
					Log.Write(LR.Get("Couldn't turn off the terminal scanner from reading mode."), ex);
				}
			}

			public bool EANSuppl2Enabled
			{
				get
				{
					// Returns false when no reader exists.
					return reader != null && reader.UPCEAN.Supplemental2 == Symbol.Barcode.DisabledEnabled.Enabled;
				}
				set { }
			}

			public bool EANSuppl5Enabled
			{
				get
				{
					return reader != null && reader.UPCEAN.Supplemental5 == Symbol.Barcode.DisabledEnabled.Enabled;
				}
				set { }
			}

			public EANSupplementsMode EANSupplsMode
			{
				get
				{
					// With no reader, ImmediatelyDecode is reported.
					if (reader != null)
					{
						if (reader.UPCEAN.SupplementalMode == Symbol.Barcode.UPCEAN.SupplementalModes.AutoDiscriminate)
							return EANSupplementsMode.AutoDiscriminate;
						else
							return EANSupplementsMode.ImmediatelyDecode;
					}
					else
					{
						return EANSupplementsMode.ImmediatelyDecode;
					}
				}
				set { }
			}

			/// <summary>
			/// Each result ends the armed read. Success is passed to HandleData, a timeout or
			/// cancel leaves the scanner off, and any other result calls TurnOn to queue a fresh
			/// read.
			/// </summary>
			void MyReader_ReadNotify(object sender, EventArgs e)       // Button was read
			{
				var theReaderData = this.reader.GetNextReaderData();
				isTurnedOn = false;
				if (theReaderData.Result == Symbol.Results.SUCCESS)       // Got a buffer with data in it 
				{
					HandleData(theReaderData);
				}
				else
					if (theReaderData.Result == Symbol.Results.SCAN_NODATA)  // Timed out - nothing in it
				{
				}
				else
					if (theReaderData.Result == Symbol.Results.SCAN_CANCELED)   // Reset() called
				{
				}
				else
				{
					this.TurnOn();
				}
			}

			/// <summary>
			/// Получение информации о считанном штрихкоде
			/// </summary>
			/// <param name="TheReaderData">Данные, прочитанные сканером</param>
			void HandleData(ReaderData TheReaderData)
			{
				// OnScan fires twice per label. It first fires with the reader's Text, then with
				// the decoded string and a barcode type.
				ReaderData data = TheReaderData;
				OnScan(data.Text);

				string work = "";
				if (TheReaderData.IsText)
					work = data.Text;
				else
					work = CurrentEncoding.GetString(TheReaderData.RawData, 0, TheReaderData.Length);

				string additionalCodeValue = "";
				BarcodeType additionalCodeType = BarcodeType.Unknown;
				// A Code_128_GS1 label whose text has no "(" is reported as Code128. For example,
				// "ABC123" becomes Code128, while "(01)123", or any other symbology, stays
				// Unknown.
				if (TheReaderData.Type == DecoderTypes.Code_128_GS1)
				{
					if (work.IndexOf("(") == -1)
					{
						additionalCodeType = BarcodeType.Code128;
					}
				}
				additionalCodeValue = work;
				OnScan(additionalCodeValue, additionalCodeType);
			}

			public override void Dispose()
			{
				// TurnOff unsubscribes the handler before TermReader disposes the reader.
				base.Dispose();
				TurnOff();
				TermReader();
			}
		}

		/// <summary>
		/// Static, so the model id found by one GetDeviceId call stays in effect for later calls
		/// and instances. -1 means not known.
		/// </summary>
		static int _TERMINAL_MODEL_ID = -1;


		class InternalAudio : AudioPlayer
		{
			public InternalAudio()
			{
			} 

			/// <summary>
			/// Проигрывание ошибки
			/// </summary>
			public override void PlayError(string fileName)
			{
				// A failed tone is retried once after 200 ms, and a second failure is swallowed.
				try
				{
					audioController.PlayAudio(1500, 600);
				}
				catch
				{
					try
					{
						System.Threading.Thread.Sleep(200);
						audioController.PlayAudio(1500, 600);
					}
					catch
					{ }
				}
			}

			/// <summary>
			/// Проигрывание звуков
			/// </summary>
			public override void PlaySound(string fileName, bool async)
			{
				try
				{
					// The suffix test ignores case: a name ending in message.wav plays three short
					// tones, and anything else plays one longer tone. A null name throws here and
					// falls through to the single fallback tone. The sleeps block the caller.
					if (fileName.EndsWith("message.wav", StringComparison.InvariantCultureIgnoreCase))
					{
						audioController.PlayAudio(50, 1700);
						System.Threading.Thread.Sleep(50);
						audioController.PlayAudio(50, 1700);
						System.Threading.Thread.Sleep(50);
						audioController.PlayAudio(50, 1700);
					}
					else
					{
						audioController.PlayAudio(200, 1700);
					}
				}
				catch
				{
					try
					{
						System.Threading.Thread.Sleep(200);
						audioController.PlayAudio(200, 1700);
					}
					catch
					{ }
				}
			}
		}


		/// <summary>
		/// Static and set by each constructor, so a new instance replaces the shared device and
		/// controller, and disposing any instance disposes the shared controller.
		/// </summary>
		static Symbol.Audio.Device audio;
		static Symbol.Audio.Controller audioController;

		InternalScanner internalScanner = new InternalScanner();
		InternalAudio internalAudio = new InternalAudio();
		SymbolBluetoothInterface bluetooth = new SymbolBluetoothInterface();

		public SymbolMT2000MobileComputer()
		{
			// Select returns the chosen audio device or null. If it returns null, or a device type
			// other than the two handled, audioController keeps its earlier value, and play calls
			// that throw are caught inside InternalAudio.
			audio = (Symbol.Audio.Device)Symbol.StandardForms.SelectDevice.Select(
				Symbol.Audio.Controller.Title,
				Symbol.Audio.Device.AvailableDevices);

			if (audio != null)
			{
				switch (audio.AudioType)
				{
					case Symbol.Audio.AudioType.STANDARD:
						audioController = new Symbol.Audio.StandardAudio(audio);
						break;
					case Symbol.Audio.AudioType.SIMULATED:
						audioController = new Symbol.Audio.SimulatedAudio(audio);
						break;
				}
			}
		}

		

		public static bool IsCurrentDeviceASymbolDevice()
		{
			// The prefix check is case-sensitive.
			if (Alnotor.Environment.OemInfo.StartsWith("SYMBOL") || Alnotor.Environment.OemInfo.StartsWith("MOTOROLA"))
				return true;
			return false;

		}

		public override string GetDeviceId()
		{
			// Once a non-empty id has been computed, it is returned without reading the hardware
			// again.
			if (this.cachedCode != string.Empty)
				return this.cachedCode;

			string serialNumber = "";
			Symbol.ResourceCoordination.TerminalInfo terminfo = null;
			byte[] uni_id = null;
			try
			{
				terminfo = new Symbol.ResourceCoordination.TerminalInfo();
				uni_id = terminfo.UniqueUnitID;
				serialNumber = ((string)(terminfo.ESN)).Trim();
			}
			catch (Exception ex)
			{
				throw new Exception("SymbolDevice.GetDeviceId", ex);
			}

			if (uni_id == null)
				throw new Exception(LR.Get("Unique Symbol device ID = null."));

			// Shorter unit ids are padded with zero bytes to 16.
			if (uni_id.Length < 16)
			{
				byte[] bytesNew = new byte[16];
				uni_id.CopyTo(bytesNew, 0);
				for (int indxBytes = uni_id.Length; indxBytes < 16; indxBytes++)
				{
					bytesNew[indxBytes] = 0;
				}
				uni_id = bytesNew;
			}

			try
			{
				StringBuilder idBuilder = new StringBuilder();
				// A dash follows bytes 4, 8 and 12, so 16 bytes give hex groups of 10, 8, 8 and 6
				// characters.
				for (int i = 0; i < uni_id.Length; i++)
				{
					idBuilder.Append(String.Format("{0:X2}", uni_id[i]));
					if (i > 0 && (i % 4) == 0)
						idBuilder.Append("-");
				}

				string hex = idBuilder.ToString();
				if (terminfo != null)
				{
					int id = terminfo.ConfigData.TERMINAL;
					if (id != -1)
					{
						_TERMINAL_MODEL_ID = id;
					}
				}
				if (_TERMINAL_MODEL_ID != -1)
				{
					hex = _TERMINAL_MODEL_ID.ToString() + "-" + hex;
				}

				// The id is chosen in this order: the hex form if there is no serial number or if
				// the hex form is listed in the embedded code list, then the model id and serial
				// number, then the serial number alone. The result passes through CleanupDeviceId
				// before it is cached.
				if (string.IsNullOrEmpty(serialNumber))
				{
					this.cachedCode = hex;
				}
				else if (FindOldCode(hex))
				{
					this.cachedCode = hex;
				}
				else if (_TERMINAL_MODEL_ID != -1)
				{
					this.cachedCode = _TERMINAL_MODEL_ID.ToString() + "-" + serialNumber;
				}
				else
				{
					this.cachedCode = serialNumber;
				}

				this.cachedCode = this.CleanupDeviceId(this.cachedCode);
				return this.cachedCode;
			}
			catch (Exception ex)
			{
				throw new Exception("SymbolDevice.GetDeviceId formatting bytes", ex);
			}
		}


		bool FindOldCode(string devId)
		{
			try
			{
				// Each line is trimmed and compared for an exact match. Any failure, including a
				// missing resource stream, which makes the StreamReader constructor throw, yields
				// false.
				using (var reader = new System.IO.StreamReader(typeof(SymbolMT2000MobileComputer).Assembly.GetManifestResourceStream(
					"Alnotor.Compact.Core.Symbol.MT2000.codes.txt")))
				{
					if (reader != null)
					{
						while (!reader.EndOfStream)
						{
							string line = reader.ReadLine();
							if (line != null) line = line.Trim();
							if (!string.IsNullOrEmpty(line) && line == devId)
							{
								return true;
							}
						}
					}
				}
			}
			catch { }
			return false;
		}


		/// <summary>
		/// Сканер штрих-кодов встроенный в терминал
		/// </summary>
		public override BarcodeScanner Scanner
		{
			get { return this.internalScanner; }
		}

		/// <summary>
		/// Плеер звуков встроенный в терминал
		/// </summary>
		public override AudioPlayer AudioPlayer
		{
			get { return this.internalAudio; }
		}

		/// <summary>
		/// Работа с bluetooth-модулем
		/// </summary>
		public override BluetoothInterface Bluetooth
		{
			get { return this.bluetooth; }
		}


		string message;
		/// <summary>
		/// Shows whatever text message holds at the time the handler runs.
		/// </summary>
		void ShowMessage(object target, EventArgs e)
		{
			MsgBox.Show(this.message);
		}

		void EndApp(object sender, EventArgs e)
		{
			// Application resources are released before the owner form closes.
			MainApp.ClearAppResources();
			FormStack.OwnerForm.Close();
		}

		object connectLock = new object();

		BTExplorer btExplorer;
		string cachedCode=string.Empty;

		/// <summary>
		/// Перед установкой соединения с сервером производим проверку на соединение с BT-Explorer
		/// По сути это подготовительная функция для использования BT-интерфейса
		/// Метод перегружен в классе MobileComputer
		/// </summary>
		public override void OnBeginCheckConnection()
		{
			// Runs only for non-folder exchange over a connection type equal to "Bluetooth"
			// ignoring case, and only while offline. A running scanner service is stopped first.
			if (!MainApp.FolderBasedExchange && MainApp.ConnectionType.Equals("Bluetooth", StringComparison.InvariantCultureIgnoreCase))
			{
				if (MainApp.Online) return;
				if (Symbol.MT2000.ScannerServices.ScannerServicesClient.IsServiceRunning)
				{
					Symbol.MT2000.ScannerServices.ScannerServicesClient.StopService();
				}

				ConnectBTEResult connectResult = ConnectBTEResult.BTE_ERROR_OK;
				try
				{
					// The explorer object is created once and reused on later checks.
					if (this.btExplorer == null)
					{
						this.btExplorer = new Alnotor.Warehouse.Compact.BTExplorer();
					}

					this.btExplorer.StartFindBTExplorerWindow();
					connectResult = this.btExplorer.Connect();
				}
				finally
				{
					// Window searching is stopped even when Connect throws.
					this.btExplorer.StopFindBTExplorerWindow();
				}
				if (connectResult == ConnectBTEResult.BTE_ERROR_CONNECTION_NOT_FOUND)
				{
					// The prompt appears at most once per instance. Choosing Yes launches
					// BTExplorer.exe and closes this application through FormStack.Invoke.
					if (this.runBTExplorer)
					{
						this.runBTExplorer = false;
						DialogResult dr = MsgBox.Show(LR.Get("The Bluetooth connection profile was not found. Close ZalvaVik and proceed to creating a profile?"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1);
						if (dr == DialogResult.Yes)
						{
							Process.Start(@"\Platform\BTEXPLORER\BTExplorer.exe", "");
							FormStack.Invoke(new EventHandler(this.EndApp));
						}
					}
				}
			}
		}

		bool runBTExplorer = true;

		void DisposeBTExplorer(object target, EventArgs e)
		{
			this.btExplorer.Dispose();
		}

		public override void Dispose()
		{
			// Each resource is disposed in its own try block, so one failure does not stop the
			// others.
			if (audioController != null)
			{
				try
				{
					audioController.Dispose();
				}
				catch
				{
				}
			}
			if (bluetooth != null)
			{
				try
				{
					bluetooth.Dispose();
				}
				catch
				{
				}
			}
			if (this.btExplorer != null)
			{
				try
				{
					this.btExplorer.Dispose();
				}
				catch
				{
				}
			}
		}
	}
}
