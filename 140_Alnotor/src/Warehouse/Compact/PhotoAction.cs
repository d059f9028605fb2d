using System;
using System.Drawing;
using System.Windows.Forms;

using Alnotor.CompactForms;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// Действие фотографирования
	/// </summary>
	public class PhotoAction : VisualAction
	{
		//поля
		private CameraType cameraType;
		private bool illumination;
		private bool aiming;
		private int quality = 50;
		private int width;
		private int height;
		private string errorDirection = "";
		private string assignPath = "";
		private bool toMemory;

		private System.Windows.Forms.Control previewBox;
		private CompactForms.Button flashButton;
		

		/// <summary>
		/// Конструктор по умолчанию
		/// </summary>
		public PhotoAction()
		{
		}


		/// <summary>
		/// Тип камеры
		/// </summary>
		public CameraType CameraType
		{
			get { return cameraType; }
			set { cameraType = value; }
		}

		/// <summary>
		/// Использовать ли встроенную подсветку объекта наводки
		/// </summary>
		public bool Illumination
		{
			get { return illumination; }
			set { illumination = value; }
		}

		/// <summary>
		/// Показывать ли дополнительный прицел для наведения
		/// </summary>
		public bool Aiming
		{
			get { return aiming; }
			set { aiming = value; }
		}

		/// <summary>
		/// Качество картинки на выходе
		/// </summary>
		public int Quality
		{
			get { return quality; }
			set { quality = value; }
		}

		/// <summary>
		/// Ширина фотографии в пикселях
		/// </summary>
		public int Width
		{
			get { return width; }
			set { width = value; }
		}

		/// <summary>
		/// Высота фотографии в пикселях
		/// </summary>
		public int Height
		{
			get { return height; }
			set { height = value; }
		}

		/// <summary>
		/// Действие интерактивно
		/// </summary>
		public override bool Interactive
		{
			get { return true; }
		}

		/// <summary>
		/// Направление, в которое осуществляется перемещение при ошибке повтора
		/// </summary>
		public string ErrorDirection
		{
			get { return errorDirection; }
			set { errorDirection = value; }
		}

		/// <summary>
		/// Куда сохранять фотографию
		/// </summary>
		public string PathTemplate
		{
			get { return assignPath; }
			set { assignPath = value; }
		}


		/// <summary>
		/// Переопределим базовый метод
		/// </summary>
		protected override void OnStartupInitialize()
		{
			base.OnStartupInitialize();

			previewBox = null;
			flashButton = null;
		}

		/// <summary>
		/// Запускает процесс фотографирования
		/// </summary>
		public override void Begin()
		{
			base.Begin();

			string p = null;

			try {
				p = (string)this.Session.ProcessTemplate(this.PathTemplate);

				this.toMemory = false;
				// An empty, null or non-image path means the picture is assigned to a workflow
				// variable instead of being written to a file.
				if (!this.IsFilePath(p)) {
					//разрешим сохранять изображение в любые переменные
					this.toMemory = true;
				}

				if (this.CameraType == CameraType.Camera) {
					//'простая' камера

					if (CommonDevice.Current.PhotoImager == null) {
						Log.Write (LR.Get ("Failed to detect the Imager for the current device."));
						this.OnFinished (this.errorDirection);
						return;
					}
					
					//переключим контролы
					this.SetControls ();
					this.LocateControls ();
					
					CommonDevice.Current.PhotoImager.Aiming = this.aiming;
					CommonDevice.Current.PhotoImager.Illumination = this.illumination;
					CommonDevice.Current.PhotoImager.Quality = this.quality;
					CommonDevice.Current.PhotoImager.Height = this.height;
					CommonDevice.Current.PhotoImager.Width = this.width;
					// This handler is detached in RemoveControls; without that, each new Begin
					// would add another subscription and a single photo would be processed several
					// times.
					CommonDevice.Current.PhotoImager.Photo += this.PhotoImager_Photo;

					CommonDevice.Current.PhotoImager.ToMemory = this.toMemory;
					// GetPath trims its argument, so a null template result would throw here and
					// be caught below, ending on the error direction.
					CommonDevice.Current.PhotoImager.Path = this.GetPath (p);
					
					CommonDevice.Current.PhotoImager.TurnOn (this.previewBox);
					
					//обновим кнопки "вкл", иначе фокус будет указывать на кнопку отмены
					this.Flow.Focus();
				}
				else {
					//'расширенная' камера

					if (CameraDevice.Current == null) {
						Log.Write (LR.Get ("The camera for the current device could not be detected."));
						
						this.OnFinished (this.errorDirection);
						return;
					}

					//переключим контролы
					this.SetControls ();
					this.LocateControls ();
					
					CameraDevice.Current.Aiming = this.aiming;
					CameraDevice.Current.Illumination = this.illumination;
					CameraDevice.Current.Quality = this.quality;
					CameraDevice.Current.Height = this.height;
					CameraDevice.Current.Width = this.width;
					// Both Photo and Cancel are subscribed here, and RemoveControls
					// unsubscribes both.
					CameraDevice.Current.Photo += this.PhotoImager_Photo;
					CameraDevice.Current.Cancel += this.Current_Cancel;

					CameraDevice.Current.ToMemory = this.toMemory;
					CameraDevice.Current.Path = this.GetPath (p);

					CameraDevice.Current.TurnOn (this.previewBox);
				}
			}
			catch (Exception ex) {
				// Any failure while starting, including template processing, sends the flow to the
				// error direction.
				Log.Write (LR.Get ("Failed to perform photo action"), ex);
				
				this.OnFinished(this.errorDirection);
			}
		}

		private void Current_Cancel(object sender, EventArgs e)
		{
			this.OnFinished (this.ErrorDirection);
		}

		/// <summary>
		/// Only these five extensions count as a file target, and the match is case-sensitive, so
		/// "photo.JPG" is treated as a variable name.
		/// </summary>
		private bool IsFilePath(string path)
		{
			if (string.IsNullOrEmpty (path))
				return false;

			path = path.Trim();

			if (path.EndsWith (".bmp"))
				return true;
			if (path.EndsWith (".jpg"))
				return true;
			if (path.EndsWith (".gif"))
				return true;
			if (path.EndsWith (".tiff"))
				return true;
			if (path.EndsWith (".png"))
				return true;

			return false;
		}

		private string GetPath(string path)
		{
			// A path with no backslash is taken as relative to the documents folder, so "shot.jpg"
			// becomes DocumentsPath\shot.jpg, while "\\Temp\\a.jpg" is used as it stands.
			path = path.Trim();

			if (path.IndexOf ("\\") >= 0)
				return path;

			return System.IO.Path.Combine (PathConfiguration.DocumentsPath, path);
		}

		/// <summary>
		/// Происходит перед закрытием окна, когда оно ещё видимое
		/// </summary>
		public override void BeforeLeave()
		{
			base.BeforeLeave();

			//скроем все элементы управления
			this.RemoveControls();
		}

		/// <summary>
		/// Освобождает ресурсы
		/// </summary>
		protected override void DisposeInternalResources()
		{
			this.previewBox = null;
			this.flashButton = null;
		}


		private void PhotoImager_Photo(PhotoArgs e)
		{
			if (e.Success) {
				this.ProcessPicture (e.Picture);
			}
			else {
				this.OnFinished (this.errorDirection);
			}
		}

		private void ProcessPicture (Picture picture)
		{
			if (picture == null) {
				this.OnFinished(this.errorDirection);
				return;
			}

			// toMemory is set again in every Begin from the current template result, so each run
			// decides on its own whether to assign to a variable.
			if (this.toMemory) {
				AssignChange assignChange;
				this.Session.SetTemplateValue(this.PathTemplate, picture, out assignChange);
			}
			else {
				// The template is evaluated again rather than reusing the value from Begin, so it
				// may yield a different path if session values changed meanwhile.
				string p = (string)this.Session.ProcessTemplate(this.PathTemplate);

				string p2 = GetPath (p);
				picture.Save (p2);
			}
			
			this.OnFinished();
		}




		/// <summary>
		/// Установить контролы на форму
		/// </summary>
		protected void SetControls()
		{
			this.Session.WorkspaceForm.SuspendLayout();
			
			//ссоздаём контролы, если они требуются
			if (this.previewBox == null) {
				this.previewBox = new System.Windows.Forms.Control();
				this.previewBox.BackColor = Color.White;
				this.Flow.Controls.Add (this.previewBox);
			}
			
			//добавим обработчики
			this.previewBox.Click -= this.previewBox_Click;
			this.previewBox.Click += this.previewBox_Click;
			this.previewBox.LostFocus -= this.previewBox_LostFocus;
			this.previewBox.LostFocus += this.previewBox_LostFocus;

			this.previewBox.Visible = true;
			this.previewBox.Focus();

			this.Session.WorkspaceForm.ResumeLayout();
		}

		/// <summary>
		/// Focus is pulled back to the preview so that clicks and keys keep reaching it while the
		/// camera is on.
		/// </summary>
		private void previewBox_LostFocus(object sender, EventArgs e)
		{
			if (this.previewBox != null)
				this.previewBox.Focus();
		}

		/// <summary>
		/// A click only takes a picture through the extended camera; with the common imager,
		/// pictures arrive through the Photo event.
		/// </summary>
		private void previewBox_Click(object sender, EventArgs e)
		{
			if (this.CameraType == CameraType.Camera || CameraDevice.Current == null)
				return;

			Picture p = CameraDevice.Current.MakePhoto ();
			this.ProcessPicture (p);
		}


		/// <summary>
		/// Установить фиксированное положение контролов
		/// </summary>
		public override void LocateControls()
		{
			if (this.previewBox != null) {
				// Height reserved at the bottom for the flash button plus a 2-pixel margin on each
				// side, e.g. 60 + 4 = 64.
				int lownerHeight = 0;

				if (this.flashButton != null) {
					this.flashButton.Size = new Size (this.Flow.Width - 4, 60);
					this.flashButton.Location = new Point (2, this.Flow.Height - this.flashButton.Height - 2);
					lownerHeight = this.flashButton.Height + 4;
				} 
				this.previewBox.Location = new Point (0, 0);
				this.previewBox.Width = this.Flow.Width;
				this.previewBox.Height = this.Flow.Height - lownerHeight;
			}
		}


		/// <summary>
		/// Убрать все контролы
		/// </summary>
		protected void RemoveControls()
		{
			if (this.previewBox != null) {
				CompactForms.FormControl wkform = this.Session.WorkspaceForm;
				if (wkform != null)
					wkform.SuspendLayout();
				
				//обработчики событий
				this.previewBox.LostFocus -= this.previewBox_LostFocus;

				//скроем
				this.previewBox.Visible = false;
				if (this.flashButton != null) {
					this.flashButton.Visible = false;
				}

				if (wkform != null)
					wkform.ResumeLayout();
			}
			
			// The camera is turned off even when the preview was never created, so leaving after a
			// failed start still releases the device.
			if (this.CameraType == CameraType.Camera) {
				if ((CommonDevice.Current != null)
					&& (CommonDevice.Current.PhotoImager != null)) {
					CommonDevice.Current.PhotoImager.TurnOff ();
					CommonDevice.Current.PhotoImager.Photo -= this.PhotoImager_Photo;
				}
			}
			else {
				//'расширенная' камера
				if (CameraDevice.Current != null) {
					CameraDevice.Current.TurnOff();
					CameraDevice.Current.Photo -= this.PhotoImager_Photo;
					CameraDevice.Current.Cancel -= this.Current_Cancel;
				}
			}
		}
	}
}
