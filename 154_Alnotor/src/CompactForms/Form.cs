using System;
using System.Drawing;
using System.Windows.Forms;
using OpenNETCF.Win32;
using OpenNETCF.Windows.Forms;
using System.Runtime.InteropServices;

namespace Alnotor.CompactForms
{
	/// <summary>
	/// Расширенная форма: распознает ввод штрих-кода сканером,
	/// предоставляет глобальные события клавиш и отложенную
	/// перерисовку и выравнивание
	/// </summary>
	public class Form : System.Windows.Forms.Form, IAnchorHost, IKeysDispatcher, IFormStackable
	{
		#region Win API Consts

		const int VK_ESCAPE = 0x1B;
		const int KEYEVENTF_KEYUP =	2;

		#endregion
		
		#region Win API Methods

		/// <summary>
		/// Эмулирует нажатия на клаву
		/// </summary>
		[DllImport("coredll.dll")]
		static extern void keybd_event(byte bVk, byte bScan, int	dwFlags, int dwExtraInfo);

		#endregion

		#region Counting time stuff

		/// <summary>
		/// Shared by all forms: one focus frame bitmap and one 30 ms tick counter.
		/// </summary>
		private static ControlFace	focusBorder;

		// Таймер каждые 30 мс увеличивает счетчик; по нему оценивается
		// скорость ввода символов, чтобы отличить сканер от клавиатуры
		private static System.Threading.Timer	timerTimer;
		private static int		timeCounts = 0;

		/// <summary>
		/// Отработка счетчика таймаунтов
		/// Вызывается из System.Threading.Timer
		/// </summary>
		/// <param name="obj">Ссылка на объект, породивший событие (не используется)</param>
		private static void timerTimer_CountTime(object obj){ timeCounts++;	}
		#endregion

		#region Static stuff
		private static bool		noMenuMode = false;
		
		/// <summary>
		/// Если задана переменная, то меню формы
		/// не используется
		/// </summary>
		public static bool NoMenuMode {
			get { return noMenuMode; }
			set { noMenuMode = value; }
		}

		static Form()
		{
			focusBorder = new ControlFace(new System.Drawing.Bitmap(typeof(BarcodeScanner).Assembly.GetManifestResourceStream(
				"Alnotor.CompactForms.Themes.TextBox_focused.XP.png")),
				new System.Drawing.Rectangle(4, 4, 97, 23));
			// Keystroke timing is counted in 30 ms ticks, so scanner detection resolves no finer
			// than about 30 ms.
			timerTimer		= new System.Threading.Timer(new System.Threading.TimerCallback(timerTimer_CountTime),
				null, 0, 30);
		}

		/// <summary>
		/// Освобождает общий таймер, используемый формами
		/// </summary>
		public static void DisposeForms()
		{
			try
			{
				// The timer is static; after DisposeForms the tick counter stops and every later
				// input measures as fast.
				timerTimer.Dispose();
			}
			catch {}
		}

		/// <summary>
		/// Меню формы; в режиме NoMenuMode не задается и не возвращается
		/// </summary>
		public new MainMenu Menu {
			get {				
				if (noMenuMode)
					return null;
				else
					return base.Menu;
			}
			set {
				if (noMenuMode == false) {
					base.Menu = value;
				}
			}
		}
		#endregion

		#region IKeysDispatcher implementation
		void IKeysDispatcher.AcceptKeyDown(KeyEventArgs e)
		{
			// Keys.None is filtered out so that forwarded empty events reach no handlers.
			if (e.KeyCode != System.Windows.Forms.Keys.None)
				OnKeyDown(e);
		}

		void IKeysDispatcher.AcceptKeyUp(KeyEventArgs e)
		{
			if (e.KeyCode != System.Windows.Forms.Keys.None)
				OnKeyUp(e);
		}

		void IKeysDispatcher.AcceptKeyPress(KeyPressEventArgs e)
		{
			if (e.KeyChar != (char)0)
				OnKeyPress(e);
		}

		#endregion

		#region Properties
		private System.Drawing.Size			designSize;
		/// <summary>
		/// Свойство ADesignSize, аналогичное Size, но задающее
		/// размер, для которого форма была сконструирована
		/// </summary>
		public System.Drawing.Size ADesignSize {
			get { return designSize; }
			set { designSize = value; }
		}
		#endregion

		#region Overrides

		private bool	needResize = false;
		private bool	needPaint = false;

		protected override void OnResize(EventArgs e)
		{
			// While layout is suspended the resize is only recorded and is replayed once by
			// ResumeLayout.
			if (!suspended)
				base.OnResize(e);
			else {
				needResize = true;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{			
			if (Suspended) {
				needPaint = true;
			}
			else {
				base.OnPaint (e);

				System.Windows.Forms.Control focused = FindFocusedControl();
				// Only direct children are scanned, so a focused TextBox inside a panel gets no
				// frame.
				if (focused is TextBox || focused is BarcodeScanner)
					focusBorder.Render (e.Graphics, new Rectangle(focused.Left -3, 
						focused.Top -3, focused.Width + 6, focused.Height + 6));
			}
		}

		private System.Windows.Forms.Control FindFocusedControl() {
			for (int i=0; i < Controls.Count; i++) {
				if (Controls[i].Focused)
					return Controls[i];
			}
			return null;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			// В режиме киоска на Windows CE форма разворачивается на весь экран,
			// иначе заново устанавливаются состояние и рамка окна
			if(FormStack.Kiosk && FormStack.OSVersion=="CE")
				FullScreen.StartFullScreen(this);
			else{
				// Reassigning the same values makes the window style be applied again after
				// loading.
				WindowState=WindowState;
				FormBorderStyle=FormBorderStyle;
			}
		}
		
		private string	barcode = "";
		/// <summary>
		/// Код штрих-сканера
		/// </summary>
		public string Barcode {
			get { return barcode; }
			set { barcode = value; }
		}

		private void Parent_KeyDown(object sender, KeyEventArgs e){
		}

		private event BarcodeEventHandler	OnBarcodeCapturedEvent;
		/// <summary>
		/// Событие получения штрих-кода
		/// </summary>
		public event BarcodeEventHandler BarcodeCaptured {
			add { OnBarcodeCapturedEvent += value; }
			remove { OnBarcodeCapturedEvent -= value; }
		}
		private event EventHandler	OnBarcodeHandled;
		/// <summary>
		/// Событие запускается после того, как будет закончен процесс обработки штрих-кода
		/// </summary>
		public event EventHandler BarcodeHandled {
			add { OnBarcodeHandled += value; }
			remove { OnBarcodeHandled -= value; }
		}

		/// <summary>
		/// Обработка штрих кода 
		/// </summary>
		/// <returns>True, если штрихкод утилизирован и иницирование (генерация) KeyEvent не требуется</returns>
		protected bool OnBarcodeCaptured(){

			BarcodeEventArgs	CaptureEventArgs = new BarcodeEventArgs(barcode, hardware );
			if (OnBarcodeCapturedEvent != null)
				OnBarcodeCapturedEvent(this, CaptureEventArgs);

			// The buffer is cleared before the Handled check, so the next code starts empty
			// whether or not the barcode was consumed.
			RestartScaning();
			if(CaptureEventArgs.Handled) {
				// Событие о том, что данная форма получила штрих-код
				if (OnBarcodeHandled != null)
					OnBarcodeHandled(this, EventArgs.Empty);
				return true;
			}
			else
				return false;	
		}

		#region GlobalOnKeyXXX static events

		/// <summary>
		/// GlobalKeyDown event handler
		/// </summary>
		public static event KeyEventHandler GlobalKeyDown;

		/// <summary>
		/// Вызывает событие GlobalKeyDown
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		internal static void RaiseGlobalKeyDown(object sender, KeyEventArgs e) {
			if (GlobalKeyDown != null)
				GlobalKeyDown(sender, e);
		}
		#endregion

		private int timeCountsWhileKeyPresses;
		private int lastTimeCountsWhileKeyPresses;

		protected override void OnKeyDown(KeyEventArgs e)
		{
			RaiseGlobalKeyDown(this, e);
			if (e.Handled)
				return;

			if(e.KeyCode != System.Windows.Forms.Keys.None){
				switch(e.KeyCode){
					case System.Windows.Forms.Keys.Enter :
						//Определяем по скорости ввода, введен ли штрих-код сканером
						if(barcode!=""){
							// Enter counts too: for a scanner the total ticks must not exceed the
							// code length, e.g. 8 characters in at most 8 ticks, about 240 ms.
							timeCountsWhileKeyPresses += timeCounts - lastTimeCountsWhileKeyPresses;

							// A single character never counts as a scan, whatever its speed.
							if(barcode.Length>1 && timeCountsWhileKeyPresses <= barcode.Length) hardware = true; else hardware = false;

							timeCountsWhileKeyPresses = 0;
							lastTimeCountsWhileKeyPresses = timeCounts;

							if(OnBarcodeCaptured())
								e.Handled = true;
						}
						break;
					case System.Windows.Forms.Keys.Back : // backspace
						if (barcode.Length > 0)
							Barcode = barcode.Substring(0, barcode.Length - 1);
						break;
					default :
						// The configured key is swallowed and replaced by a real Escape press, so
						// the platform's Escape handling runs.
						if (e.KeyCode == escapeKey)	{
							e.Handled = true;
							PressKeyboard(VK_ESCAPE);
						}
						break;
				}
			}
			else
				e.Handled = true;

			base.OnKeyDown (e);
		}

		// Передать форме штрих-код, полученный извне
		public bool CaptureExternalBarcode (string bcode) {
			// An external code is always marked as scanner input and resets the timing so the next
			// typed code is measured from now.
			Barcode = bcode;
			hardware = true;
			timeCountsWhileKeyPresses = 0;
			lastTimeCountsWhileKeyPresses = timeCounts;

			return OnBarcodeCaptured();
		}

		private void PressKeyboard(byte character) {
			try {
				// Down then up, so the system never sees a stuck key.
				keybd_event(character, 0, 0, 0);
				keybd_event(character, 0, KEYEVENTF_KEYUP, 0);
			}
			catch {}
		}

		#region GlobalOnKeyXXX static events
		private static Keys escapeKey = Keys.None;
		public static Keys EscapeKey {
			get { return escapeKey; }
			set { escapeKey = value; }
		}

		public static event KeyPressEventHandler GlobalKeyPress;
		internal static void RaiseGlobalKeyPress(object sender, KeyPressEventArgs e) {
			if (GlobalKeyPress != null)
				GlobalKeyPress(sender, e);
		}
		#endregion
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			RaiseGlobalKeyPress(this, e);
			if (e.Handled)
				return;

			// Only printable non-space ASCII is buffered; spaces and control characters do not
			// enter the barcode.
			if(e.KeyChar >=33 && e.KeyChar <127){	//Номера буквы в ASCII table
				barcode+=e.KeyChar;

				// The first character starts the measurement, so the delay before it does not
				// count.
				if(barcode.Length==1)
					timeCountsWhileKeyPresses=0;
				else
					timeCountsWhileKeyPresses += timeCounts - lastTimeCountsWhileKeyPresses;

				lastTimeCountsWhileKeyPresses=timeCounts;
			}
			
			base.OnKeyPress(e);
		}

		/// <summary>
		/// Сброс информации о сканировании (сброс штрих-кода и скорости его ввода)
		/// </summary>
		public void RestartScaning(){
			Barcode="";
			hardware=true;
		}
		/// <summary>
		/// Функция позволяет определить: сканирование с штрих-кода
		/// или с клавиатуры. true - если сканирование с штрих-кода
		/// </summary>
		/// <returns>Scanning by hardware</returns>
		protected bool	IsBarcodeScanning(){
			// Reads the timing on a copy, so checking never alters the stored measurement.
			int testTimePressed = timeCountsWhileKeyPresses;
			if(barcode.Length==1)
				testTimePressed=0;
			else
				testTimePressed += timeCounts - lastTimeCountsWhileKeyPresses;

			if(barcode.Length>1 && testTimePressed <= barcode.Length)
				return true;
			else
				return false;
		}
		/// <summary>
		/// Признак ввода сканером. true - когда сканер, false - клавиатура
		/// </summary>
		private bool	hardware=true;

		private DateTime	lastKeyPress = DateTime.Now;

		public new DialogResult ShowDialog(){
			FormStack.RegisterDialogForm(this);
			return base.ShowDialog();
		}

		#region Active Forms (Same as in FormStack)

		/// <summary>
		/// Выводит окно формы на передний план.
		/// Возвращает true при успехе
		/// </summary>
		public static bool ActivateForm(System.Windows.Forms.Form form)
		{
			try
			{
				if (form == null)
					return false;

				Win32Window win32 = Win32Window.FromControl(form);
				if (win32 == null)
					return false;

				return Win32Window.SetForegroundWindow(win32.Handle);
			}
			catch
			{
				return false;
			}
		}
		#endregion
		#endregion

		#region "Interface requests"

		private bool			suspended = false;

		public virtual void InitUI(){
		}
		public virtual void UpdateOnShow(){
		}
		public virtual void UpdateOnRestore(System.Windows.Forms.Form childForm) {
		}
		public virtual void UpdateOnRestore(FormControl childForm) {
		}
		public virtual System.Collections.Generic.List<MenuItem> MenuItems {
			get { return null; }
		}

		public bool Suspended {
			get { return suspended; }
		}

		public void SuspendLayout() {
			suspended = true;
		}

		/// <summary>
		/// Resize is replayed before the invalidate, so the deferred paint sees the final layout.
		/// </summary>
		public void ResumeLayout() {
			suspended = false;
			if (needResize) {
				needResize = false;
				OnResize(EventArgs.Empty);
			}
			if (needPaint) {
				needPaint = false;
				Invalidate();
			}
		}

		public void InitiateInvalidating() {
			needPaint = true;
		}
		#endregion
	}
}
