using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

using Alnotor.CompactForms;
using Alnotor.DataCollection;
using MelleVia;

using Button = Alnotor.CompactForms.Button;
using ColumnHeader = Alnotor.CompactForms.ColumnHeader;
using DrawingColor = System.Drawing.Color;
using DrawingContentAlignment = System.Drawing.ContentAlignment;
using DrawingFont = System.Drawing.Font;
using DrawingPoint = System.Drawing.Point;
using DrawingRectangle = System.Drawing.Rectangle;
using DrawingSize = System.Drawing.Size;
using DrawingSystemFonts = System.Drawing.SystemFonts;
using Label = Alnotor.CompactForms.Label;
using ListBox = Alnotor.CompactForms.ListBox;
using MessageBox = Alnotor.CompactForms.MessageBox;
using ProgressBar = System.Windows.Forms.ProgressBar;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// Действие, отображающее в себе список прочитанных рфид-тегов с возможностью перейти в другое состояние
	/// при нажатии на пункт меню. К примеру, перейти в состояние, отображающее информацию о выбранном пункте
	/// в списке.
	/// </summary>
	public class RfidReadActionImpl : VisualAction, IRfidReadActionImplementation
	{
		/// <summary>
		/// Метка, в которой будет указана текущая мощность излучения.
		/// </summary>
		private Label infoLabel = null;
		/// <summary>
		/// Список, в котором будут отображаться считанные рфид-теги.
		/// </summary>
		private ListBox listBox = null;
		private ProgressBar powerBar = null;
		private Button upPowerButton = null;
		private Button downPowerButton = null;

		RfidReadCommand command = null;
		Alnotor.CompactForms.Control cover = null;
		RfidProgressBar rfidProgressBar = null;
		bool actionInReadingStateBeforeLeave = false;

		Keys upPowerKey = Keys.None;
		Keys downPowerKey = Keys.None;

		/// <summary>
		/// FirstStartup is set once per process, before the first instance is created.
		/// </summary>
		static RfidReadActionImpl()
		{
			FirstStartup = true;
		}

#region Properties

		/// <summary>
		/// Команда рфид-устройству, используемая по умолчанию, если значение не было задано в парметре экшена.
		/// </summary>
		private const string defaultRfidCommand = "READ tagid";

		/// <summary>
		/// Признак простого режима. В простом режиме устройство может считать одновременно за одно включение только
		/// один тег и после считывания тегов устройство выключается, если в значении свойства <see cref="Mode"/> установлено
		/// значение <see cref="RfidReadMode.Simple"/>.
		/// </summary>
		public bool SimpleMode { get { return this.Mode != RfidReadMode.Simple; } }
		/// <summary>
		/// Режим работы считывателя rfid-тегов. Задается в параметрах экшена.
		/// </summary>
		public RfidReadMode Mode { get; set; }
		/// <summary>
		/// Режим работы триггера на считывателе. Задается в параметрах экшена.
		/// </summary>
		public RfidTriggerMode TriggerMode { get; set; }
		/// <summary>
		/// Максимальное количество тегов, считываемых за один цикл чтения.
		/// </summary>
		public int MaxTagsPerReading { get; set; }
		/// <summary>
		/// Приветственный текст, выводимый в верхней части окна.
		/// </summary>
		private string welcomeText = "";
		/// <summary>
		/// Команда рфид-устройству, задаётся в параметрах экшена.
		/// </summary>
		private string rfidCommand = defaultRfidCommand;
		/// <summary>
		/// Переменная данных, в которой сохраняется экземпляр устройства, найденного в последний раз. Задаётся
		/// в параметрах экшена.
		/// </summary>
		private string scannedTag = "{ScannedTag}";
		/// <summary>
		/// Уровень мощности для болванки устройства. Задаётся в параметрах экшена.
		/// </summary>
		private string powerValue = "";
		/// <summary>
		/// Список считанных тегов.
		/// </summary>
		private RfidTagCollection scannedTags = new RfidTagCollection();
		/// <summary>
		/// Список экземпляров считанных тегов, которые были считаны, но ещё не были обработаны. Используется
		/// в асинхронном режиме считывания.
		/// </summary>
		private Queue<RfidTag> scannedTagsBuffer = new Queue<RfidTag>();
		/// <summary>
		/// Переменная данных, в которой сохраняется список всех найденных рфид устройств. Задаётся
		/// в параметрах экшена.
		/// </summary>
		private string scannedTagsVariableName = "{ScannedTags}";
		/// <summary>
		/// Направление перехода, выполняемого после считывания тега.
		/// </summary>
		private string onTagScanned = "";
		/// <summary>
		/// Количество считанных тегов за один цикл чтения. Сдвоенные теги (то есть теги с одинаковым экземпляром), считанные за
		/// один цикл, учитывается лишь один раз.
		/// </summary>
		private int currentCycleReadedTagsCount = 0;
		/// <summary>
		/// Время, когда была нажата пользователем кнопка Up или Down.
		/// </summary>
		DateTime lastClickPower = DateTime.MinValue;
		/// <summary>
		/// Нужно ли использовать повторные считывания. Если установлено в true, включает режим, когда невозможно с 
		/// помощью фильтров отсечь те теги, которые были считаны и обработаны.
		/// </summary>
		private bool useRepetitiveTagReads = false;
		/// <summary>
		/// Состояние видимости нижней части окна - той, которая выводит индикатор, кнопки циклического перебора мощностей,
		/// а также кнопки ручного перебора значений мощности.
		/// </summary>
		bool isPowerVisible;
		/// <summary>
		/// Процесс, выполняемый, когда в окне отображается дополнительное нижнее меню выбора мощности. Когда процесс закачивается - 
		/// выполняется скрытие выбора мощности.
		/// </summary>
		Thread showPowerThread;
		/// <summary>
		/// Нужно ли сразу же запускать чтение после начала экшена или же ожидать нажатия кнопки Enter.
		/// </summary>
		private bool startImmediately = false;
		private IList currentItems;
		public static bool FirstStartup;
		private MulticolumnCachedCollection viewCollection;
		private int fillcnt;
		private bool beforeUpdateProcessed;

		/// <summary>
		/// Количество считанных тегов в виде строки.
		/// </summary>
		public string ScannedTagsCount
		{
			get { return this.scannedTags.Count.ToString(); }
		}

		/// <summary>
		/// Признак того, что экшен, использующий данную реализацию, является текущим и выполняется.
		/// </summary>
		public bool Working
		{
			get
			{
				RfidReadAction action = ActionsApplication.GlobalCurrentAction as RfidReadAction;
				// Working is true only while this instance is the implementation of the global
				// current action.
				if(action == null || (object)action.Implementation != this)
					return false;
				return ((Alnotor.Warehouse.Compact.Action)action).Working;
			}
		}

		/// <summary>
		/// Переменная данных со списком элементов или начальный набор тегов, согласно которому будут отображаться
		/// считанные теги.
		/// </summary>
		private string listBoxItems = "{ScannedTags}";
		/// <summary>
		/// Задаёт начальный набор тегов, с учётом их структуры, согласно которой они будут отображаться.
		/// </summary>
		public string ListBoxItems
		{
			get { return this.listBoxItems; }
			set { this.listBoxItems = value; }
		}
		/// <summary>
		/// Возвращает список тегов, с учётом их структуры, согласно которой теги будут отображаться считанные теги.
		/// </summary>
		public IList GetListBoxItems()
		{
			// The variable is created with an empty collection when it is missing, so later code
			// never gets a null list.
			IList result = this.Session.FindTemplateValue(this.listBoxItems, true) as IList;
			if(result == null)
			{
				result = new RfidTagCollection();
				AssignChange ac;
				this.Session.SetTemplateValue(this.listBoxItems, result, out ac);
			}
			return result;
		}

		/// <summary>
		/// Описания колонок рфид-тегов, которые будут отображаться в листбоксе. Шаблонные блоки
		/// будут заменены на реальные значения полей рфид-тегов при заполнении списка.
		/// </summary>
		private ItemsColumnCollection columns = new ItemsColumnCollection();
		/// <summary>
		/// Описание колонок, которые будут отображаться в листбоксе. Шаблонные блоки
		/// будут заменены на реальные значения полей рфид-тегов при заполнении списка.
		/// </summary>
		public ItemsColumnCollection Columns
		{
			get { return this.columns; }
			set { this.columns = value; }
		}

		/// <summary>
		/// Переменная данных, в которой сохраняется индекс выбранного в данный момент элемента. Если переменной
		/// ничего не присвоено, то переменная не используется.
		/// </summary>
		private string selectedItem = "{ScannedTag}";
		/// <summary>
		/// Переменная данных, в которой сохраняется индекс выбранного в данный момент элемента. Если переменной
		/// ничего не присвоено, то переменная не используется.
		/// </summary>
		public string SelectedItem
		{
			get { return this.selectedItem; }
			set { this.selectedItem = value; }
		}

		private bool playSuccessSounds = true;
		/// <summary>
		/// Нужно ли проигрывать звуковой код на успешное завершение считывания одного рфид-тега.
		/// </summary>
		public bool PlaySuccessSounds
		{
			get { return this.playSuccessSounds; }
			set { this.playSuccessSounds = value; }
		}
		private bool playFailSounds = true;
		/// <summary>
		/// Нужно ли проигрывать звуковой код на неудачное завершение считывания одного рфид-тега.
		/// </summary>
		public bool PlayFailSounds
		{
			get { return this.playFailSounds; }
			set { this.playFailSounds = value; }
		}
		bool firstLocate = true;

		/// <summary>
		/// Данное действие является интерактивным, поскольку в нём целенаправленно отображается контрол в окне
		/// и возможно взаимодействие пользователя с ним. Возвращает true.
		/// </summary>
		public override bool Interactive { get { return true; } }

		/// <summary>
		/// Данное действие является асинхронным, поскольку обработку рфид-тегов по завершении считывания можно
		/// производить асинхронно. Возвращает true.
		/// </summary>
		public override bool RunAsync
		{
			get
			{
				// The action is reported as async only outside simple mode while buffered tags are
				// waiting.
				if(this.Mode != RfidReadMode.Simple && this.scannedTagsBuffer.Count > 0)
					return true;
				return false;
			}
		}
		public string BeforeUpdateDirection { get; set; }
#endregion

		public RfidReadActionImpl()
		{
			// This is the default limit per reading cycle, which also sets the progress bar
			// maximum.
			this.MaxTagsPerReading = 100;
		}

		/// <summary>
		/// Вызывается для того, чтобы экшен мог выполнить действия, требующиеся для его инициализации. Не вызывается, если
		/// экшен создаётся только для того, чтобы получить информацию о его свойствах, к примеру.
		/// </summary>
		protected override void OnStartupInitialize()
		{
			base.OnStartupInitialize();

			RfidReader.InitReader();
			this.infoLabel = null;
			this.listBox = null;
			this.powerBar = null;
			this.scannedTags = new RfidTagCollection();
			this.scannedTagsBuffer = new Queue<RfidTag>();
			this.command = null;

			this.firstLocate = true;
			this.actionInReadingStateBeforeLeave = false;
			LoadSettings();
		}
		void LoadSettings()
		{
			string s;
			// Power keys are read from the configuration by enum name. Missing or invalid names
			// leave Keys.None.
			s = MainApp.Configuration["rfid"]["lowPower"];
			if(s != null && s != "")
				try
				{
					this.downPowerKey = (Keys)new EnumConverter(typeof(Keys)).ConvertFromString(s);
				}
				catch { }
			s = MainApp.Configuration["rfid"]["upPower"];
			if(s != null && s != "")
				try
				{
					this.upPowerKey = (Keys)new EnumConverter(typeof(Keys)).ConvertFromString(s);
				}
				catch { }
		}

		private void SetStatePic()
		{
			ActionForm actionForm = FormStack.Current as ActionForm;
			if(actionForm != null)
				if(this.RfidReader != null && this.RfidReader.StateControl != null)
				{
					actionForm.AddControlPic(this.RfidReader.StateControl);
					this.RfidReader.StateControl.Click += new System.EventHandler(StateControl_Click);
				}
		}
		private void StateControl_Click(object sender, EventArgs e)
		{
			this.ShowPower(3000);
		}
		private void RemoveStatePic()
		{
			ActionForm actionForm = FormStack.Current as ActionForm;
			if(actionForm != null)
				if(this.RfidReader != null && this.RfidReader.StateControl != null)
				{
					actionForm.RemoveControlPic(this.RfidReader.StateControl);
					this.RfidReader.StateControl.Click -= new System.EventHandler(StateControl_Click);
				}
		}

		/// <summary>
		/// Возвращает считыватель рфид-тегов текущего устройства.
		/// </summary>
		public MelleVia.RfidReader RfidReader { get { return CommonDevice.Current.Rfid as MelleVia.RfidReader; } }

		/// <summary>
		/// Приветственный текст, выводимый в верхней части окна.
		/// </summary>
		public string WelcomeText
		{
			get { return this.welcomeText; }
			set { this.welcomeText = value; }
		}
		/// <summary>
		/// Команда рфид-устройству, задаётся в параметрах экшена.
		/// </summary>
		public string RfidCommand
		{
			get { return this.rfidCommand; }
			set { this.rfidCommand = value; }
		}
		/// <summary>
		/// Переменная данных, в которой сохраняется экземпляр устройства, найденного в последний раз. Задаётся
		/// в параметрах экшена.
		/// </summary>
		public string ScannedTag
		{
			get { return this.scannedTag; }
			set { this.scannedTag = value; }
		}
		/// <summary>
		/// Уровень мощности для болванки устройства. Задаётся в параметрах экшена.
		/// </summary>
		public string PowerValue
		{
			get { return this.powerValue; }
			set { this.powerValue = value; }
		}
		/// <summary>
		/// Переменная данных, в которой сохраняется список всех найденных рфид устройств. Задаётся
		/// в параметрах экшена.
		/// </summary>
		public string ScannedTags { get { return this.scannedTagsVariableName; } set { this.scannedTagsVariableName = value; } }
		/// <summary>
		/// Направление перехода, выполняемого после считывания тега.
		/// </summary>
		public string OnTagScanned
		{
			get { return this.onTagScanned; }
			set { this.onTagScanned = value; }
		}
		/// <summary>
		/// Нужно ли очищать список считанных тегов перед новым считыванием.
		/// </summary>
		public bool CleanTagsBeforeNewReading { get; set; }
		/// <summary>
		/// Нужно ли использовать повторные считывания. Если установлено в true, включает режим, когда невозможно с 
		/// помощью фильтров отсечь те теги, которые были считаны и обработаны.
		/// </summary>
		public bool UseRepetitiveTagReads
		{
			get { return this.useRepetitiveTagReads; }
			set { this.useRepetitiveTagReads = value; }
		}
		/// <summary>
		/// Нужно ли сразу же запускать чтение после начала экшена или же ожидать нажатия кнопки Enter.
		/// </summary>
		public bool StartImmediately
		{
			get { return this.startImmediately; }
			set { this.startImmediately = value; }
		}

		/// <summary>
		/// Определяет исходную точку считывания для экшена, сохраняя её в <paramref name="scannedTags" />.
		/// </summary>
		private void FindScanTags()
		{
			// An existing collection in the session is reused, so tags from earlier runs stay as
			// the starting point for filtering.
			RfidTagCollection origin = this.Session.FindTemplateValue(this.ScannedTags, true) as RfidTagCollection;
			if(origin != null)
				this.scannedTags = origin;
			else
			{
				this.scannedTags = new RfidTagCollection();
				AssignChange ac;
				this.Session.SetTemplateValue(this.ScannedTags, this.scannedTags, out ac);
			}
		}
		public override void Begin()
		{
			// Handlers are removed before they are added, so repeated Begin calls never leave
			// duplicate subscriptions on the shared reader.
			RemoveEventHandlers();
			AddEventHandlers();
			this.actionInReadingStateBeforeLeave = false;
			ChangesTrackingManager.TurnCacheModeOn();

			FindScanTags();

			// Reader start-up runs on a background thread so the form is not blocked. Errors are
			// logged through the form thread, and the balloon is shown directly from this thread.
			Thread thr = new Thread( () =>
			{
				try
				{
					// The command is parsed once and kept until OnStartupInitialize clears it. An
					// empty command falls back to the default.
					if(this.command == null)
					{
						if(string.IsNullOrEmpty(this.rfidCommand))
							this.rfidCommand = defaultRfidCommand;
						this.command = MelleVia.RfidCommand.Parse(this.rfidCommand) as RfidReadCommand;
					}

					this.command.DataBind();


					RfidReader.Enabled = true;
					SetAdditionalRfidOptions();
					RfidReader.TurnOn(Session.WorkspaceForm);

					// Power is set and reading is armed only if TurnOn succeeded. StartReading is
					// called only when StartImmediately is set, and otherwise the trigger or Enter
					// starts the reading.
					if(RfidReader.IsTurnedOn)
					{
						SetReaderPower();
						RfidReader.ReadTags(this.command);
						if(this.StartImmediately)
							RfidReader.StartReading();
					}
				}
				catch(Exception e)
				{
					CompactForms.FormStack.BeginInvoke(new ThreadStart(() =>
					{
						Log.Write("RFID off!", e);
					}));
					Baloon.ShowErrorAnyway(LR.Get("Error enabling RFID tag reading! For details, view errors.log"));
				}
			});
			thr.IsBackground = true;
			thr.Start();
		}
		/// <summary>
		/// Устанавливает параметры работы считывателя.
		/// </summary>
		private void SetAdditionalRfidOptions()
		{
			// With repetitive reads off, tags already in scannedTags are passed to the reader as a
			// filter so they are not reported again. With them on, no filter is set and repeats
			// reach OnRepetitiveRead.
			bool readBytagId = this.useRepetitiveTagReads;
			RfidReader.SetAdditionalOptions(this.Mode, this.TriggerMode, readBytagId);
			if(!readBytagId)
				RfidReader.SetTagsForFilter(this.scannedTags);
		}
		public override void Begin(bool repeatedly)
		{
			ChangesTrackingManager.TurnCacheModeOn();

			if(repeatedly)
			{
				// если устройство ни разу не включалось - нужно определить начальную точку считывания
				if(this.scannedTags == null || this.RfidReader.State != MelleVia.RfidReaderState.ReadingTags)
				{
					FindScanTags();
					SetAdditionalRfidOptions();
				}

				// This is the first resume after a reading cycle began. It records whether the
				// reader is reading now and only redraws, leaving mode-specific buffer handling
				// for later resumes.
				if(!this.actionInReadingStateBeforeLeave)
				{
					this.actionInReadingStateBeforeLeave = this.RfidReader != null && this.RfidReader.State == MelleVia.RfidReaderState.ReadingTags;

					FormStack.Invoke(delegate
						{
							LocateControls();
							Fill();
							if(!this.listBox.Focused)
								this.listBox.Focus();
						});
					return;
				}

				switch(this.Mode)
				{
					case RfidReadMode.StartStopProcessing:
						this.ProcessBufferTagForStartStopProcMode();
						return;

					case RfidReadMode.Async:
						// && binds tighter than ||, so this is true whenever the reader is still
						// reading, or when the limit was reached and the buffer is not empty.
						if(this.RfidReader.State == MelleVia.RfidReaderState.ReadingTags || this.currentCycleReadedTagsCount >= this.MaxTagsPerReading
							&& this.scannedTagsBuffer.Count > 0)
						{
							while(this.scannedTagsBuffer.Count > 0 && this.Working)
							{
								// The loop stops after the first tag that starts a transition. The
								// remaining buffered tags wait for the next resume of the action.
								if(this.OnSuccessfulRead(this.scannedTagsBuffer.Dequeue()))
									break;
							}
							return;
						}

						// Reading has ended and the limit was not reached, so leftover buffered
						// tags are dropped. The filter is then refreshed with the grown tag list,
						// so tags already read are not reported again.
						if(this.scannedTagsBuffer.Count > 0)
							this.scannedTagsBuffer.Clear();
						this.actionInReadingStateBeforeLeave = false;
						if(!this.useRepetitiveTagReads)
							RfidReader.SetTagsForFilter(this.scannedTags);

						FormStack.Invoke(delegate
							{
								LocateControls();
								Fill();
								if(!this.listBox.Focused)
									this.listBox.Focus();
							});
						return;

					case RfidReadMode.Simple:
						if(this.RfidReader.State == MelleVia.RfidReaderState.ReadingTags)
						{
							while(this.scannedTagsBuffer.Count > 0 && this.Working)
								if(this.OnSuccessfulRead(this.scannedTagsBuffer.Dequeue()))
									return;
						}
						else
						{
							this.actionInReadingStateBeforeLeave = false;
							if(this.scannedTagsBuffer.Count > 0)
								this.scannedTagsBuffer.Clear();
						}
						FormStack.Invoke(delegate
							{
								LocateControls();
								Fill();
								if(!this.listBox.Focused)
									this.listBox.Focus();
							});
						return;

					default:
						return;
				}
			}

			// Without a licence the formatter is switched to demo output. BeforeLeave(false)
			// resets these three settings.
			if(this.RfidReader != null && !this.RfidReader.CheckRfidLicense(DocumentType))
			{
				Formatter.IsDemoAnyway = true;
				Formatter.DemoAnywayText = LR.Get("<r size=\"-2\">No license for RFID operation detected - work in demo mode!</r>");
				Formatter.DemoLinesMinLength = 15;
			}

			this.HideProgressBar();
			this.scannedTagsBuffer.Clear();
			this.Begin();
			this.SetControls();
			this.LocateControls();
			SetStatePic();
			this.viewCollection = null;
			this.Fill();
			if(!this.listBox.Focused)
				this.listBox.Focus();
		}
		private void SetReaderPower()
		{
			if(string.IsNullOrEmpty(this.powerValue) || this.RfidReader == null)
				return;
			
			// A plain number is clamped to 0..100 and applied. A value in braces, or text that
			// fails to parse, falls through to a template lookup.
			if(!this.powerValue.StartsWith("{") || !this.powerValue.EndsWith("}"))
				try
				{
					uint powervalue = uint.Parse(this.powerValue);
					if(powervalue > 100)
						powervalue = 100;
					RfidReader.TxPower = powervalue;
					return;
				}
				catch { }

			try // это шаблонный блок со значением
			{
				object o = this.Session.FindTemplateValue(this.powerValue);
				if(o != null)
				{
					// Template values may be negative, so they are clamped on both sides before
					// the cast to uint. Example: -5 becomes 0 and 250 becomes 100.
					int powervalue = Convertion.ToInt32(o);
					if(powervalue > 100)
						powervalue = 100;
					else if(powervalue < 0)
						powervalue = 0;
					RfidReader.TxPower = (uint)powervalue;
				}
			}
			catch
			{
			}
		}
		/// <summary>
		/// Выполняется непосредтственно перед выходом из экшена. Вызывается в том случае, если экшен возвращает false,
		/// а <see cref="Action.RunAsync"/> равен true, асинхронно.
		/// </summary>
		public override void BeforeLeave(bool temporarily)
		{
			// The selection is saved before controls are hidden, because listBox.SelectedItem is
			// read here.
			SetSelectedItem();
			if(this.isPowerVisible)
				FormStack.Invoke(delegate { this.HidePower(); });

			// A temporary leave keeps the reader, the buffer and the controls as they are so the
			// action can resume. Only a final leave stops reading, clears them and turns the cache
			// mode off.
			if(!temporarily)
			{
				if(this.RfidReader != null && this.RfidReader.State == MelleVia.RfidReaderState.ReadingTags)
					this.RfidReader.StopReading();
				this.viewCollection = null;
				this.actionInReadingStateBeforeLeave = false;

				Formatter.IsDemoAnyway = false;
				Formatter.DemoAnywayText = "";
				Formatter.DemoLinesMinLength = 0;


				// When power came from a template variable, the current power, possibly changed
				// with the keys, is written back to that variable on final leave.
				if(this.Working && !string.IsNullOrEmpty(this.powerValue) && this.powerValue.StartsWith("{") && this.powerValue.EndsWith("}"))
					try
					{
						AssignChange ac;
						this.Session.SetTemplateValue(this.powerValue, this.RfidReader.TxPower, out ac);
					}
					catch { }
				if(this.scannedTagsBuffer != null)
					this.scannedTagsBuffer.Clear();
				FormStack.Invoke(delegate
					{
						this.RemoveControls();
					});
				ChangesTrackingManager.TurnCacheModeOff();
			}
			base.BeforeLeave();
		}
		public override void BeforeLeave()
		{
			this.BeforeLeave(false);
		}
		protected override void DisposeInternalResources()
		{
			this.infoLabel = null;
			this.listBox = null;
			this.scannedTags = null;
			this.scannedTagsBuffer = null;
			this.command = null;
			this.viewCollection = null;
			if(this.rfidProgressBar != null)
			{
				this.rfidProgressBar.Parent = null;
				this.rfidProgressBar = null;
			}
			this.powerBar = null;
			this.upPowerButton = null;
			this.downPowerButton = null;
			this.cover = null;
		}


		/// <summary>
		/// Задаёт визуальные элементы, отображаемые в окне и подписывает их на события в том случае, если
		/// элементы не были созданы ранее (или были ранее уничтожены).<para/>
		/// Если нужно быстро инициализировать обработчики в окне - сделать это в данном методе.
		/// </summary>
		protected void SetControls()
		{
			this.Session.WorkspaceForm.SuspendLayout();
			if(this.infoLabel == null || this.infoLabel.IsDisposed)
			{
				this.infoLabel = new Label();
				this.listBox = new ListBox();
				this.infoLabel.ForeColor = DrawingColor.Black;
				this.infoLabel.Font = FormStyle.CurrentStyle.BiggerFont;
				this.listBox.DrawBorder = true;
				this.listBox.ForeColor = DrawingColor.Black;
				this.listBox.BackColor = Flow.BackColor;
				this.listBox.SelectedIndex = -1;
				this.listBox.SelectedItem = null;
				this.listBox.Enabled = true;
				this.listBox.TextColor = DrawingColor.Black;
				this.listBox.AsyncDraw = false;

				// The round progress bar exists only outside simple mode, and other code tests it
				// for null.
				if(this.Mode != RfidReadMode.Simple)
				{
					this.rfidProgressBar = new RfidProgressBar();
					rfidProgressBar.MaxValue = this.MaxTagsPerReading;
					this.Session.WorkspaceForm.Controls.Add(this.rfidProgressBar);
				}

				this.Flow.Controls.Add(this.infoLabel);
				this.Flow.Controls.Add(this.listBox);
				this.Flow.Controls.Add(this.powerBar);
			}
			if(this.rfidProgressBar != null)
				this.rfidProgressBar.Visible = false;
			this.infoLabel.Visible = true;
			this.listBox.Visible = true;

			// отписка
			this.Flow.KeyDown -= new KeyEventHandler(listBox_KeyDown);
			this.listBox.KeyDown -= new KeyEventHandler(listBox_KeyDown);
			this.listBox.ItemClick -= new EventHandler(listBox_ItemClick);
			this.Flow.GotFocus -= new EventHandler(this.Flow_GotFocus);
			this.Flow.Paint -= new PaintEventHandler(this.Flow_Paint);

			// подписка
			this.Flow.GotFocus += new EventHandler(this.Flow_GotFocus);
			this.Flow.KeyDown += new KeyEventHandler(listBox_KeyDown);
			this.listBox.KeyDown += new KeyEventHandler(listBox_KeyDown);
			this.listBox.ItemClick += new EventHandler(listBox_ItemClick);
			this.Flow.Paint += new PaintEventHandler(this.Flow_Paint);
		}
		private void listBox_ItemClick(object sender, EventArgs e)
		{
			// While reading, clicks and Enter are ignored, so a selection cannot finish the action
			// in the middle of a cycle.
			if(this.RfidReader != null && this.RfidReader.State == MelleVia.RfidReaderState.ReadingTags)
				return;
			OnFinished();
		}

		/// <summary>
		/// Задаёт позицию, размер и видимость элементов, отображаемых в окне. Следует запускать при каждом
		/// изменении размера <see cref="Alnotor.Warehouse.Action.Workspace"/>.<para/>
		/// Если нужно изменить размер или позицию контрола после того, как контрол был смещён влёво - лучше
		/// присваивать позиции и размеру новые значения, а не приплюсовывать текущие значения.
		/// </summary>
		protected void LocateControls()
		{
			this.Session.WorkspaceForm.SuspendLayout();
			this.infoLabel.SetOrUpdateTemplatedText(this.welcomeText);

			// Positions are assigned outright rather than added to, so repeated calls do not
			// drift.
			int unit = this.Flow.Size.Width - 4;
			this.infoLabel.Location = new DrawingPoint(2, 2);
			this.infoLabel.Width = unit;
			// The list is repositioned only on the first layout or when the label height has
			// changed its expected top.
			if(this.firstLocate || this.listBox.Top != this.infoLabel.RealBottom + 2)
			{
				this.listBox.Location = new DrawingPoint(4, this.infoLabel.RealBottom + 4);
				this.listBox.Size = new DrawingSize(unit - 4, this.Flow.Size.Height - this.infoLabel.RealBottom - 8);
			}
			if(this.rfidProgressBar != null)
			{
				int metric = Session.Workspace.Height;
				if(Session.Workspace.Width < Session.Workspace.Height)
					metric = Session.Workspace.Width;
				// The progress bar is a square of 90% of the shorter workspace side, centred.
				// Example: 240x300 gives 216x216 at an offset of 12 and 42.
				metric = (int)(metric * 0.9); // площадь круга в квадрате
				rfidProgressBar.Size = new System.Drawing.Size(metric, metric);
				int left = Session.Workspace.Left + (Session.Workspace.Width - metric) / 2;
				int top = Session.Workspace.Top + (Session.Workspace.Height - metric) / 2;
				rfidProgressBar.Location = new System.Drawing.Point(left, top);
			}
			this.Session.WorkspaceForm.ResumeLayout();
			this.firstLocate = false;
		}

		private void Flow_Paint(object sender, PaintEventArgs e)
		{
			if(this.listBox == null || this.listBox.IsDisposed)
				return;
			// The reading frame is drawn only in simple mode, where no progress bar covers the
			// list.
			if(this.Mode != RfidReadMode.Simple)
				return;
			if(this.RfidReader != null && this.RfidReader.State == MelleVia.RfidReaderState.ReadingTags)
				FormControl.FocusBorder.Render(e.Graphics, new DrawingRectangle(this.listBox.Left - 3, this.listBox.Top - 3, this.listBox.Width + 6, this.listBox.Height + 6));
		}

		/// <summary>
		/// Производит удаление используемых данным экшеном контролов, отображаемых на форме или управляющих мобильным устройством.
		/// Так же, удаляются контролы из коллекции <see cref="Alnotor.Warehouse.Action.Workspace"/>. Если контролы были объявлены
		/// глобальными для класса и будут повторно использованы - не экономят память, но выполнение может быть быстрее.<para/>
		/// При перезаходе на экшен, по завершении данного метода, повторно запусчтится метод <see cref="SetControls"/>.<para/>
		/// Если необходимо быстро удалять обработчики событий в контроле - добавить в данном методе в метод
		/// <see cref="RemoveEventHandlers()"/>.
		/// </summary>
		protected void RemoveControls()
		{
			RemoveStatePic();
			if(this.Flow != null)
			{
				this.Flow.Enabled = true;
				this.Flow.GotFocus -= new EventHandler(this.Flow_GotFocus);
				this.Flow.KeyDown -= new KeyEventHandler(listBox_KeyDown);
				this.Flow.Paint -= new PaintEventHandler(this.Flow_Paint);
			}
			RemoveEventHandlers();
			// The reader is turned off on every final removal of the controls.
			if(this.RfidReader != null)
				this.RfidReader.TurnOff();
			if(this.infoLabel != null || this.listBox != null)
			{
				FormControl parent = this.infoLabel.ParentForm;
				if(parent != null)
					parent.SuspendLayout();
				if(this.infoLabel != null)
					this.infoLabel.Visible = false;
				if(this.listBox != null)
				{
					this.listBox.Visible = false;
					this.listBox.KeyDown -= new KeyEventHandler(listBox_KeyDown);
					this.listBox.ItemClick -= new EventHandler(listBox_ItemClick);
				}
			}
			if(this.powerBar != null)
			{
				this.powerBar.Visible = false;
				this.upPowerButton.Visible = false;
				this.downPowerButton.Visible = false;
			}
			HideProgressBar();
		}

		void SyncFill()
		{
			CompactForms.FormStack.Invoke(delegate { Fill(); });
		}
		/// <summary>
		/// Заполняет контрол скомпилированными элементами, параллельно обрабатывая их, как шаблонные страницы.
		/// </summary>
		private void Fill()
		{
			this.fillcnt = 0;
			// Headers are built only once. Without configured columns, one full-width "{Item}"
			// column is added to the column list.
			if(this.listBox.Headers.Count == 0)
			{
				if(this.columns.Count == 0)
				{
					ItemsColumn ic = new ItemsColumn();
					ic.SetAlign(DrawingContentAlignment.TopLeft);
					ic.Format = "{Item}";
					ic.Title = "";
					ic.Width = new Length(100);
					this.columns.Add(ic);
				}
				foreach(ItemsColumn column in columns)
					this.listBox.Headers.Add(new ColumnHeader((string)this.Session.ProcessTemplate(column.Title), column.Width));
			}
			try
			{
				this.currentItems = this.GetListBoxItems();
				this.Session.WorkspaceForm.SuspendLayout();
				if(this.viewCollection == null)
				{
					this.viewCollection = new MulticolumnCachedCollection(this.listBox, this.Session, this.currentItems, this.columns);
				}
				else
				{
					this.viewCollection.RefreshBinding(this.Session, this.currentItems);
				}
				this.Session["Items"] = this.viewCollection;
				int index = -1;
				if(!string.IsNullOrEmpty(this.selectedItem))
				{
					object o = this.Session.FindTemplateValue(this.selectedItem, true);
					if(o != null)
						index = this.currentItems.IndexOf(o);
				}
				// If the selected-item variable does not point at an item in the list, the current
				// selection is kept, or the first row is selected.
				if(index == -1)
					index = this.listBox.SelectedIndex < 0 ? 0 : this.listBox.SelectedIndex;
				this.listBox.SetItemsCollection(this.viewCollection, index);
				this.Session.WorkspaceForm.ResumeLayout();
			}
			catch(System.NullReferenceException ex)
			{
				Log.WriteNullReference("ItemsViewAction 5", this.Session, "Session");
				Log.WriteNullReference("ItemsViewAction 5", this.Session.WorkspaceForm, "Session.WorkspaceForm");
				Log.WriteNullReference("ItemsViewAction 5", this.listBox, "listBox");
				Log.Write("ItemsViewAction 5", ex);
			}
		}
		private void FillListBox()
		{
			this.listBox.Headers.Clear();
			foreach(ItemsColumn column in columns)
				this.listBox.Headers.Add(new ColumnHeader((string)this.Session.ProcessTemplate(column.Title), column.Width));

			this.currentItems = this.GetListBoxItems();
			foreach(object item in this.currentItems)
				this.CreateListItem(item);
		}
		private void RefillListBox()
		{
			IList items = this.GetListBoxItems();
			// A different list instance clears all rows. With the same instance, rows are rebuilt
			// only where the item at a position has changed.
			if(items != this.currentItems)
				this.listBox.Items.Clear();
			this.currentItems = items;
			// переделываем только модифицированные записи
			int i = -1;
			foreach(object newItem in items)
			{
				i++;
				if(this.listBox.Items.Count <= i)
				{
					this.CreateListItem(newItem);
					continue;
				}

				if(newItem == this.listBox.Items[i].Tag)
					this.RecreateListItem(this.listBox.Items[i], i);
				else
				{
					this.listBox.Items.RemoveAt(i);
					this.CreateListItem(newItem, i);
				}
			}
		}

		private void CreateListItem(object item)
		{
			this.CreateListItem(item, -1);
		}
		private void CreateListItem(object item, int atIndex)
		{
			if(this.listBox.IsDisposed)
				return;

			MulticolumnListItem listItem = this.CreateListItem_Private(item);
			if(atIndex > -1)
				this.listBox.Items.Insert(atIndex, listItem);
			else
			{
				this.listBox.Items.Add(listItem);
				// Appending moves the selection to the new last row.
				this.listBox.SelectedIndex = this.listBox.Items.Count - 1;
			}
		}
		private void RecreateListItem(ListItem listItem, int atIndex)
		{
			if(this.listBox.IsDisposed)
				return;
			(listItem as MulticolumnListItem).RefreshBinding(this.Session);
		}
		private MulticolumnListItem CreateListItem_Private(object item)
		{
			int totalWidth = this.listBox.Width - 4;
			ItemsColumnCollection localcolumns = this.GetLocalColumns();
			int[] widths = localcolumns.GetColumnWidthsForTotalWidth(totalWidth);

			string[] formats = new string[localcolumns.Count];
			int j = -1;
			foreach(ItemsColumn column in localcolumns)
				formats[++j] = column.Format;

			MulticolumnListItem listItem = new MulticolumnListItem(localcolumns, widths);
			listItem.Tag = item;
			listItem.DataBind(this.Session, formats);
			return listItem;
		}
		private ItemsColumnCollection GetLocalColumns()
		{
			ItemsColumnCollection localcolumns;
			if(this.columns.Count > 0)
				localcolumns = this.columns;
			else
			{
				localcolumns = new ItemsColumnCollection();
				ItemsColumn ic = new ItemsColumn();
				ic.SetAlign(DrawingContentAlignment.TopLeft);
				ic.Format = "{Item}";
				ic.Width = new Length(100);
				localcolumns.Add(ic);
			}
			return localcolumns;
		}

		/// <summary>
		/// Обрабатывает считанный тег. Следующие действия:
		/// 1. Проигрывает звук - успешного считывания.
		/// 2. Увеличивает значение <see cref="currentCycleReadedTagsCount"/> на единицу, если тег не был считан ранее за текущий цикл
		/// 3. Добавляет тег в список <see cref="scannedTags"/>, если теги не был считан ранее
		/// 4. Помещает считанный тег в переменную данных.
		/// 5. Выполняет переход, определённый в параметре <see cref="OnTagScanned"/>, если он задан
		/// 6. Перезаполняет list-box, если нужно.
		/// </summary>
		/// <param name="tag">Считанный тег, который необходимо обработать</param>
		/// <returns>true, если после считывания выполняется переход на следующее состояние</returns>
		private bool OnSuccessfulRead(RfidTag tag)
		{
			// The index is taken before the sound plays and before LastTimeSeen is set. IndexOf
			// relies on the collection's equality for RfidTag, and a match means the tag was read
			// earlier, in this cycle or before.
			int exists = this.scannedTags.IndexOf(tag);
			if(this.playSuccessSounds)
				AudioPlayer.PlayRfid();

			tag.LastTimeSeen = DateTime.Now;
			if(exists != -1)
			{
				// A repeat read merges its counters into the stored instance. Without repetitive
				// reads it ends here and is not counted for the cycle.
				this.OnRepetitiveRead(tag, this.scannedTags[exists], true);
				if(!this.useRepetitiveTagReads)
					return false;
				// From here on the stored instance is used, so the session variable and the list
				// keep pointing at the same object.
				tag = this.scannedTags[exists];
			}
			else
				this.scannedTags.Add(tag);

			this.currentCycleReadedTagsCount++;
			this.fillcnt++;

			if(this.rfidProgressBar != null)
				this.rfidProgressBar.SetValue(this.currentCycleReadedTagsCount);

			AssignChange ac;
			this.Session.SetTemplateValue(this.ScannedTag, tag, out ac);
			bool syncfilled = false;
			// The list is refilled in bulk once at least 10 tags have been counted since the last
			// Fill. Fill resets fillcnt to 0, so a burst of 25 tags triggers refills at 10 and 20,
			// and the final refill comes when the buffer is empty.
			if(this.fillcnt >= 10 && !this.SimpleMode)
			{
				syncfilled = true;
				this.SyncFill();
			}

			if(!string.IsNullOrEmpty(this.onTagScanned))
			{
				this.OnFinished(this.onTagScanned);
				return true;
			}

			// если в буфере нет больше элементов и если тег не был считан ранее - то значит считанный тег уже готов к отображению
			if(!syncfilled && this.scannedTagsBuffer.Count == 0 && !this.SimpleMode)
				this.SyncFill(); // синхронно обработать шаблонные блоки
			return false;
		}
		private void OnSuccessfulBackgroundRead(RfidTag tag)
		{
			// The buffer keeps each tag only once, using the same equality as Contains.
			if(!this.scannedTagsBuffer.Contains(tag))
				this.scannedTagsBuffer.Enqueue(tag);
		}
		private void OnRepetitiveRead(RfidTag newTag, RfidTag oldTag, bool refreshInterface)
		{
			// SeenCount accumulates across reads. RSSI and the time seen are replaced with the
			// newest values.
			oldTag.SeenCount += newTag.SeenCount;
			oldTag.PeakRSSI = newTag.PeakRSSI;
			oldTag.LastTimeSeen = newTag.LastTimeSeen;
			if(SimpleMode || !refreshInterface)
				return;

			// Row-level refresh works only when the displayed list is the same collection as
			// scannedTags. Otherwise the next Fill shows the change.
			if(this.scannedTags == this.currentItems)
			{
				int index = this.currentItems.IndexOf(oldTag);
				if(index >= 0 && this.listBox != null && this.viewCollection != null)
				{
					this.viewCollection.RefreshBinding(this.Session, index);
					// When the last-scanned variable and the selected-item variable name the same
					// template, braces aside, the repeated tag becomes selected. Otherwise only
					// its row is repainted.
					if(this.ScannedTag.Trim(new char[] { '{', '}' }) == this.SelectedItem.Trim(new char[] { '{', '}' })
						&& this.listBox.SelectedIndex != index)
						this.listBox.SelectedIndex = index;
					else
						this.listBox.Invalidate(index);
				}
			}
		}

		/// <summary>
		/// Выполняет запись выбранного элемента в переменную шаблонной страницы.
		/// </summary>
		private void SetSelectedItem()
		{
			// An empty variable name turns off the saving of the selection. A missing selection
			// writes null.
			if(string.IsNullOrEmpty(this.SelectedItem))
				return;
			if(this.listBox != null)
			{
				if(this.listBox.SelectedItem == null)
				{
					AssignChange ac;
					this.Session.SetTemplateValue(this.SelectedItem, null, out ac);
					return;
				}

				AssignChange ac2;
				this.Session.SetTemplateValue(this.SelectedItem, this.listBox.SelectedItem.Tag, out ac2);
			}
		}

		void listBox_KeyDown(object sender, KeyEventArgs e)
		{
			if(this.RfidReader != null && this.RfidReader.State == MelleVia.RfidReaderState.ReadingTags)
				return;

			if(e.KeyCode == Keys.Enter)
			{
				e.Handled = true;
				OnFinished();
			}
		}
		void Flow_GotFocus(object sender, EventArgs e)
		{
			if(this.listBox != null && !this.listBox.IsDisposed && this.listBox.Enabled)
				this.listBox.Focus();
		}

		/// <summary>
		/// Выполняет добавления обработчиков событий <see cref="RfidReader.SuccessfulRead" />, <see cref="RfidReader.FailedRead" />
		/// и <see cref="RfidReader.StateChanged" />.
		/// </summary>
		private void AddEventHandlers()
		{
			if(this.RfidReader == null)
			{
				// Without a reader none of the read events are subscribed, so the screen shows
				// only the list.
				MessageBox.Show("RFID-ридер недоступен!", LR.Get("Error"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				return;
			}
			this.RfidReader.SuccessfulRead += new RfidSuccessEventHandler(this.Rfid_SuccessfulRead);
			this.RfidReader.FailedRead += new RfidFailEventHandler(this.Rfid_FailedRead);
			this.RfidReader.StateChanged += new EventHandler(this.Rfid_StateChanged);
		}
		/// <summary>
		/// Выполняет удаление обработчиков событий <see cref="RfidReader.SuccessfulRead" />, <see cref="RfidReader.FailedRead" />
		/// и <see cref="RfidReader.StateChanged" />.
		/// </summary>
		private void RemoveEventHandlers()
		{
			if(this.RfidReader != null)
			{
				this.RfidReader.SuccessfulRead -= new RfidSuccessEventHandler(this.Rfid_SuccessfulRead);
				this.RfidReader.FailedRead -= new RfidFailEventHandler(this.Rfid_FailedRead);
				this.RfidReader.StateChanged -= new EventHandler(this.Rfid_StateChanged);
			}
		}

		private void Rfid_SuccessfulRead(object sender, RfidSuccessEventArgs e)
		{
			switch(this.Mode)
			{
				case RfidReadMode.StartStopProcessing:
					// Start/stop batches are queued on the form thread and are processed only
					// after reading stops.
					CompactForms.FormStack.Invoke(delegate { ProcessTagsForStartStopProcMode(e.Tags); });
					return;

				case RfidReadMode.Simple:
				{
					// A tag is processed directly only while this action is current and no
					// transition has started. Once OnSuccessfulRead has led to a transition, or
					// the action stops working, the rest of the batch goes to the buffer and is
					// handled when the action is resumed.
					bool isDriving = !this.Working;
					foreach(var tag in e.Tags)
					{
						if(isDriving)
							this.OnSuccessfulBackgroundRead(tag);
						else
							isDriving = this.OnSuccessfulRead(tag) || !this.Working;
					}
					return;
				}

				case RfidReadMode.Async:
					// выполняем действия в потоке окна, так как с контрола считывателя идёт лишь вызов, без синхронизации
					CompactForms.FormStack.Invoke(delegate
					{
						// In async mode the tags of each batch are handled at once until a
						// transition starts. The rest are buffered and later drained by
						// Begin(true), which runs one tag per resume.
						bool isDriving = !this.Working;
						foreach(RfidTag tag in e.Tags)
						{
							if(isDriving)
								this.OnSuccessfulBackgroundRead(tag);
							else
							{
								isDriving = this.OnSuccessfulRead(tag) || !this.Working;
							}
						}
						// The cycle count covers only tags handled through OnSuccessfulRead, so
						// buffered tags do not count towards the stop limit until they are
						// dequeued.
						if(this.currentCycleReadedTagsCount >= this.MaxTagsPerReading && this.RfidReader != null)
							this.RfidReader.StopReading();
					});
					return;

				default:
					return;
			}
		}
		private void ProcessTagsForStartStopProcMode(RfidTag[] rfidTags)
		{
			foreach(RfidTag tag in rfidTags)
			{
				this.scannedTagsBuffer.Enqueue(tag);
				if(this.playSuccessSounds)
					AudioPlayer.PlayRfid();
			}
			// The count uses the raw batch size, duplicates included, because no lookup is done
			// here. The progress bar can therefore reach MaxTagsPerReading with fewer distinct
			// tags.
			this.currentCycleReadedTagsCount += rfidTags.Length;
			this.rfidProgressBar.SetValue(this.currentCycleReadedTagsCount);
			
			if(this.currentCycleReadedTagsCount >= this.MaxTagsPerReading)
				CompactForms.FormStack.Invoke(delegate
				{
					if(this.RfidReader != null)
						this.RfidReader.StopReading();
				});
		}
		private void Rfid_FailedRead(object sender, RfidFailEventArgs e)
		{
			if(e.Error != null)
			{
				Log.Write("Rfid_FailedRead", e.Error);
				Baloon.ShowError(e.Error.Message);
			}
		}


		private void Rfid_StateChanged(object sender, EventArgs e)
		{
			if(this.RfidReader == null)
				return;

			if(this.RfidReader.State != MelleVia.RfidReaderState.ReadingTags)
				AudioPlayer.StopAsyncPlaying();

			if(this.listBox == null || this.listBox.IsDisposed)
				return;

			HidePower();
			// Standby after at least one tag without a licence triggers the demo warning.
			// Start/stop mode is excluded because it shows this warning after processing the
			// buffer.
			if(this.RfidReader != null && this.RfidReader.State == MelleVia.RfidReaderState.Standby
				&& Mode != RfidReadMode.StartStopProcessing && RfidReader.ReadedTags > 0 && !RfidReader.CheckRfidLicense(Session.DocumentType))
			{
				AudioPlayer.PlayError();
				Alnotor.CompactForms.MessageBox.Show(LR.Get("No RFID license found, demo-mode is activated!"));
			}

			this.infoLabel.Invalidate();

			// Each new reading cycle resets the cycle count and, if requested, the stored tags,
			// before the mode-specific display below.
			if(this.RfidReader.State == MelleVia.RfidReaderState.ReadingTags)
			{
				if(this.Working)
					this.actionInReadingStateBeforeLeave = true;
				this.currentCycleReadedTagsCount = 0;
				if(this.CleanTagsBeforeNewReading && this.scannedTags != null)
					this.scannedTags.Clear();
			}
			switch(this.Mode)
			{
				case RfidReadMode.Simple:
					this.LocateControls();
					// аннигилируем границу, если устройство было запущено в реальном времени
					this.Flow.Invalidate(new DrawingRectangle(this.listBox.Left - 3, this.listBox.Top - 3, this.listBox.Width + 6, this.listBox.Height + 6));
					this.Session.WorkspaceForm.ProcessFooter(this.Session);
					break;

				case RfidReadMode.Async:
					if(this.RfidReader.State == MelleVia.RfidReaderState.ReadingTags)
					{
						this.Flow.Enabled = false;
						this.rfidProgressBar.ProcessingMode = false;
						this.rfidProgressBar.SetValue(this.currentCycleReadedTagsCount, false);
						this.rfidProgressBar.StateString = LR.Get("READING");
						this.rfidProgressBar.Visible = true;
						this.rfidProgressBar.BringToFront();
					}
					else if(this.scannedTagsBuffer.Count > 0)
					{
						// When the limit is reached with tags still buffered, the reader is
						// disabled until HideProgressBar enables it again after the buffer is
						// handled.
						if(this.currentCycleReadedTagsCount >= this.MaxTagsPerReading)
						{
							this.RfidReader.Enabled = false;
						}
					}
					else
					{
						this.HideProgressBar();
						this.LocateControls();
						this.Fill();
						if(!this.listBox.Focused)
							this.listBox.Focus();
					}
					break;

				case RfidReadMode.StartStopProcessing:
					if(this.RfidReader.State == MelleVia.RfidReaderState.ReadingTags)
					{
						this.Flow.Enabled = false;
						this.rfidProgressBar.ProcessingMode = false;
						this.rfidProgressBar.StateString = LR.Get("READING");
						this.rfidProgressBar.SetValue(this.currentCycleReadedTagsCount, false);
						this.rfidProgressBar.Visible = true;
						this.rfidProgressBar.BringToFront();
					}
					else
					{
						// The bar switches from counting reads to counting processed tags. The
						// reader is disabled so no new cycle starts while the buffer is processed.
						this.rfidProgressBar.ProcessingValue = 0;
						this.rfidProgressBar.ProcessingMode = true;
						this.rfidProgressBar.StateString = LR.Get("PROCESSING");

						if(this.RfidReader != null)
							this.RfidReader.Enabled = false;
						// Processing starts here only for the current action. Otherwise it
						// continues from Begin(true) when the action is resumed.
						if(this.Working)
							this.ProcessBufferTagForStartStopProcMode();
					}
					break;

				default:
					return;
			}
		}
		/// <summary>
		/// Handles one buffered tag per call. A return of true means a tag was consumed or a
		/// transition was started, and false means the buffer was already empty and the screen was
		/// restored. Callers rely on this to step through the buffer across action resumes.
		/// </summary>
		private bool ProcessBufferTagForStartStopProcMode()
		{
			if(this.scannedTagsBuffer.Count == 0)
			{
				// When the buffer empties, BeforeUpdateDirection is followed only once per
				// processing phase. HideProgressBar resets the flag for the next cycle.
				if(!this.beforeUpdateProcessed && !string.IsNullOrEmpty(this.BeforeUpdateDirection))
				{
					this.beforeUpdateProcessed = true;
					this.OnFinished(this.BeforeUpdateDirection);
					return true;
				}

				if(this.RfidReader != null && this.RfidReader.State == MelleVia.RfidReaderState.Standby
					&& this.rfidProgressBar.ProcessingValue > 0 && !this.RfidReader.CheckRfidLicense(Session.DocumentType))
				{
					AudioPlayer.PlayError();
					Alnotor.CompactForms.MessageBox.Show(LR.Get("No RFID license found, demo-mode is activated!"));
				}
				this.actionInReadingStateBeforeLeave = false;
				FormStack.Invoke(delegate
				{
					this.HideProgressBar();
					this.LocateControls();
					this.Fill();
					if(!this.listBox.Focused)
						this.listBox.Focus();
				});
				return false;
			}

			RfidTag tag = this.scannedTagsBuffer.Dequeue();
			// ProcessingValue counts dequeued tags, and the licence check above uses it to tell
			// whether anything was processed.
			this.rfidProgressBar.ProcessingValue++;

			int exists = this.scannedTags.IndexOf(tag);
			if(exists != -1)
			{
				RfidTag exTag = this.scannedTags[exists];
				exTag.PeakRSSI = tag.PeakRSSI;
				exTag.LastTimeSeen = tag.LastTimeSeen;
				if(!this.UseRepetitiveTagReads)
				{
					// A duplicate tag without repetitive reads is skipped by recursing into the
					// next buffered tag. Each duplicate adds one stack frame, so a long run of
					// duplicates deepens the recursion.
					this.ProcessBufferTagForStartStopProcMode();
					return true;
				}
				tag = this.scannedTags[exists];
			}
			else
				this.scannedTags.Add(tag);
			// With a transition set, every tag is published and followed. Without one, only the
			// last tag of the buffer is written to the variable.
			if(!string.IsNullOrEmpty(this.onTagScanned))
			{
				AssignChange ac;
				this.Session.SetTemplateValue(this.ScannedTag, tag, out ac);
				this.OnFinished(this.onTagScanned);
			}
			else if(this.scannedTagsBuffer.Count == 0)
			{
				AssignChange ac;
				this.Session.SetTemplateValue(this.ScannedTag, tag, out ac);
			}
			return true;
		}

		void HideProgressBar()
		{
			// This may be called from reader or timer threads, so it re-invokes itself on the
			// owner form thread before touching controls.
			if(CompactForms.FormStack.OwnerForm.InvokeRequired)
			{
				CompactForms.FormStack.OwnerForm.Invoke(new Action(HideProgressBar));
				return;
			}
			// It also clears the BeforeUpdateDirection flag and re-enables the reader and the
			// form, which ends a start/stop or async processing phase.
			this.beforeUpdateProcessed = false;
			if(this.rfidProgressBar != null)
			{
				this.rfidProgressBar.Visible = false;
				this.rfidProgressBar.ProcessingMode = false;
				this.rfidProgressBar.ProcessingValue = 0;
			}
			if(this.RfidReader != null)
				this.RfidReader.Enabled = true;
			if(this.Flow != null)
				this.Flow.Enabled = true;
		}

		void RedrawReadingBorder()
		{
			this.Flow.Invalidate(new DrawingRectangle(this.listBox.Left - 3, this.listBox.Top - 3, this.listBox.Width + 6, this.listBox.Height + 6));
		}

		public override void ProcessKey(KeyEventArgs e)
		{
			// While reading, every key is consumed. Escape, or the configured escape key, only
			// stops the reader and never leaves the action.
			if(this.RfidReader != null && RfidReader.State == MelleVia.RfidReaderState.ReadingTags)
			{
				e.Handled = true;
				if(this.RfidReader != null)
					if(e.KeyCode == Keys.Escape || e.KeyCode == FormOptions.EscapeKey)
						this.RfidReader.StopReading();
				return;
			}
			base.ProcessKey(e);
			if(e.Handled)
				return;
			// обработка нажатия кнопки

			if(this.RfidReader == null)
				return;
			// The configured keys always change power. The arrow keys and 4/6 do so only while the
			// power panel is shown.
			if(e.KeyCode == this.downPowerKey || (this.isPowerVisible && (e.KeyCode == Keys.Left || e.KeyCode == Keys.D4)))
			{
				this.DownPower(1000);
				e.Handled = true;
				return;
			}
			if(e.KeyCode == this.upPowerKey || (this.isPowerVisible && (e.KeyCode == Keys.Right || e.KeyCode == Keys.D6)))
			{
				this.UpPower(1000);
				e.Handled = true;
				return;
			}
		}
		public override void ProcessDirection(string direction)
		{
			if(!string.IsNullOrEmpty(direction))
				this.OnFinished(direction);
		}
		void DownPower(int delay)
		{
			uint currVal = this.RfidReader.TxPower;
			// Power moves in steps of 10 and is clamped to 0, so a value of 7 becomes 0.
			if(currVal >= 10)
				this.RfidReader.TxPower = currVal - 10;
			else if(currVal != 0)
				this.RfidReader.TxPower = 0;
			this.ShowPower(delay);
		}
		void UpPower(int delay)
		{
			uint currVal = this.RfidReader.TxPower;
			// Power moves in steps of 10 and is clamped to 100, so a value of 95 becomes 100.
			if(currVal <= 90)
				this.RfidReader.TxPower = currVal + 10;
			else if(currVal != 100)
				this.RfidReader.TxPower = 100;
			this.ShowPower(delay);
		}

		private void ShowPower()
		{
			this.ShowPower(1000);
		}
		/// <summary>
		/// Задаёт координаты и размеры элементов управления мощностью, а также задаёт им начальные значения и визуальные свойства.
		/// </summary>
		private void CreatePowerControls()
		{
			// The power controls are created once and then only shown or hidden.
			if(this.powerBar != null)
				return;
			this.cover = new Alnotor.CompactForms.Control();
			this.cover.BackColor = DrawingColor.White;
			this.cover.Visible = false;
			this.powerBar = new ProgressBar();
			this.powerBar.Maximum = 100;
			this.powerBar.Visible = false;
			this.powerBar.ForeColor = DrawingColor.DarkGreen;
			this.upPowerButton = new Button();
			this.upPowerButton.ButtonFace = RfidStateControl.rfUpButton;
			this.upPowerButton.ButtonFaceDisabled = RfidStateControl.rfUpButton;
			this.upPowerButton.ButtonFacePushed = RfidStateControl.rfpushUpButton;
			this.upPowerButton.ButtonFaceHovered = RfidStateControl.rfUpButton;
			this.upPowerButton.Visible = false;
			this.upPowerButton.Click += new EventHandler(this.upPowerButton_Click);
			this.downPowerButton = new Button();
			this.downPowerButton.ButtonFace = RfidStateControl.rfDownButton;
			this.downPowerButton.ButtonFaceDisabled = RfidStateControl.rfDownButton;
			this.downPowerButton.ButtonFacePushed = RfidStateControl.rfpushDownButton;
			this.downPowerButton.ButtonFaceHovered = RfidStateControl.rfDownButton;
			this.downPowerButton.Visible = false;
			this.downPowerButton.Click += new EventHandler(this.downPowerButton_Click);

			this.upPowerButton.Size = new DrawingSize(52, 52);
			this.downPowerButton.Size = this.upPowerButton.Size;
			// The bar takes the width left after two buttons and the margins. Example: a width of
			// 240 gives 240 - 20 - 104 = 116.
			this.powerBar.Size = new DrawingSize(this.Flow.Width - 20 - this.upPowerButton.Width * 2, this.upPowerButton.Height);

			this.downPowerButton.Location = new DrawingPoint(8, (this.Flow.Size.Height - this.downPowerButton.Height) / 2);
			this.powerBar.Location = new DrawingPoint(this.downPowerButton.Right + 2, this.downPowerButton.Top);
			this.upPowerButton.Location = new DrawingPoint(this.powerBar.Right + 2, this.powerBar.Top);

			// The white cover extends 10 px above and below the bar to hide the list behind the
			// panel.
			this.cover.Size = new DrawingSize(this.Flow.Width, this.powerBar.Height + 20);
			this.cover.Location = new DrawingPoint(0, this.powerBar.Top - 10);

			this.Flow.Controls.Add(this.cover);
			this.Flow.Controls.Add(this.powerBar);
			this.Flow.Controls.Add(this.upPowerButton);
			this.Flow.Controls.Add(this.downPowerButton);
		}
		private void downPowerButton_Click(object sender, EventArgs e)
		{
			this.DownPower(3000);
		}
		private void upPowerButton_Click(object sender, EventArgs e)
		{
			this.UpPower(3000);
		}
		private void ShowPower(int hideDelay)
		{
			this.CreatePowerControls();
			this.powerBar.Value = (int)this.RfidReader.TxPower;
			if(!this.powerBar.Visible)
			{
				this.cover.Visible = true;
				this.powerBar.Visible = true;
				this.downPowerButton.Visible = true;
				this.upPowerButton.Visible = true;

				this.cover.BringToFront();
				this.powerBar.BringToFront();
				this.downPowerButton.BringToFront();
				this.upPowerButton.BringToFront();
			}
			this.isPowerVisible = true;
			this.lastClickPower = DateTime.Now;
			// Only one hide thread runs at a time. Later calls refresh lastClickPower, and the
			// running thread reads that value instead of a second thread being started.
			if(this.showPowerThread != null)
				return;
			this.showPowerThread =
				new Thread(
					delegate()
					{
						TimeSpan span;
						do
						{
							Thread.Sleep(hideDelay + 1);
							span = DateTime.Now - this.lastClickPower;
						}
						while(!(span.TotalMilliseconds >= hideDelay));

						// HidePower touches controls, so it runs on the form thread. The field is
						// cleared afterwards so the next ShowPower starts a new timer thread.
						FormStack.Invoke(this.HidePower);
						this.showPowerThread = null;
					});
			this.showPowerThread.Start();
		}

		private delegate T Func<T>();
		private delegate void Action();
		private void HidePower()
		{
			this.isPowerVisible = false;
			if(this.powerBar == null)
				return;
			if(!this.powerBar.Visible)
				return;
			this.powerBar.Visible = false;
			this.downPowerButton.Visible = false;
			this.upPowerButton.Visible = false;
			this.cover.Visible = false;
			this.listBox.Focus();
		}
	}
}
