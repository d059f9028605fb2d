/*
 * Abstract base for a device camera: a subclass supplies turn-on, capture and turn-off, and raises
 * Photo or Cancel through OnPhoto and OnCancel. Current lazily creates a single shared instance by
 * searching camera plug-in assemblies and then the common device's assembly for a CameraDevice
 * type. The base constructor reads the shoot and flash keys, the flash state and three frame sizes
 * from the "camera" configuration section before any subclass constructor body runs. SetFlashState
 * writes the flash state back to that section in the form LoadSettings reads.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;

using Alnotor;
using Alnotor.Common;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse.Compact {
    /// <summary>
    /// Базовый класс, предоставляющий доступ к основным функциям камеры (фотографирование, подсветка). <br />
    /// </summary>
    public abstract class CameraDevice {
		/// <summary>
		/// Shared by every caller of Current; camera stays null when no plug-in type is found or
		/// creation fails.
		/// </summary>
		private static bool initialized = false;
		private static CameraDevice camera = null;

        public static CameraDevice Current {
            get {
                if (!initialized) {
                    try {
                        // The flag is set before loading, so detection runs at most once: after a
                        // failure, logged below, later calls return null without trying again.
                        initialized = true;
                        camera = LoadSpecificDeviceObject();
                    } catch (Exception exception) {
                        Log.Write(LR.Get("Couldn't detect and create a camera control object"), exception);
                    }
                }
                return camera;
            }
        }

        /// <summary>
        /// Calls Dispose only when the created subclass implements IDisposable; the static fields
        /// keep their values afterwards.
        /// </summary>
        public static void DisposeStatic() {
            if ((initialized) && (camera != null))
                if (camera is IDisposable)
                    (camera as IDisposable).Dispose();
        }

        /// <summary>
        /// Defaults until set: no illumination or aiming, quality 50, and width and height 0.
        /// </summary>
        private bool illumination = false;
        private bool aiming = false;
        private int quality = 50;
        private int width = 0;
        private int height = 0;

        /// <summary>
        /// Plug-in search order: first any "Alnotor.Compact.Core.Camera*.dll" next to the
        /// executable, skipping the executable itself. Then the assembly of the common device. The
        /// first CameraDevice-compatible type found is created, so the file order decides between
        /// several plug-ins.
        /// </summary>
        private static CameraDevice LoadSpecificDeviceObject() {
            string executableAssemblyName;
            // Scans the directory returned by Helper.GetCurrentDirectory for files matching the
            // camera plug-in mask; the out argument receives the executable's path for the check
            // below.
            foreach (string fileName in System.IO.Directory.GetFiles( Helper.GetCurrentDirectory( out executableAssemblyName ), "Alnotor.Compact.Core.Camera*.dll" )) {
                // Case-insensitive match, so the executable is skipped even when its path differs
                // only in letter case.
                if (String.Compare( fileName, executableAssemblyName, true ) != 0) {
                    Assembly al = Assembly.LoadFrom( fileName );
                    Type[] tys = al.GetTypes();
                    foreach (Type ty in tys)
                        if (typeof( CameraDevice ).IsAssignableFrom( ty ))
                            return Activator.CreateInstance( ty ) as CameraDevice;
                }
            }

            // Fallback when no plug-in file provides a camera type: the assembly holding the
            // runtime type of the common device object is searched the same way.
            if (CommonDevice.Current != null) {
                Type[] tys = CommonDevice.Current.GetType().Assembly.GetTypes();
                foreach (Type ty in tys)
                    if (typeof( CameraDevice ).IsAssignableFrom( ty ))
                        return Activator.CreateInstance( ty ) as CameraDevice;
            }
            return null;
        }

        /// <summary>
        /// Both keys stay Keys.None and the flash state false when the configuration holds no
        /// usable value.
        /// </summary>
        protected Keys _keyShoot;
        protected Keys _keyFlash;
        protected bool _fFlashState;

        /// <summary>
        /// Получить значение, указывающее, включено ли устройство
        /// </summary>
        abstract public bool IsTurnedOn { get; }

        /// <summary>
        /// Сделать снимок
        /// </summary>
        /// <returns>Объект {@see Picture}, описывающий снимок</returns>
        abstract public Picture MakePhoto();

        /// <summary>
        /// Включить устройство
        /// </summary>
        /// <param name="previewBox"></param>
        abstract public void TurnOn(Control previewBox);

        /// <summary>
        /// Выключить устройство
        /// </summary>
        abstract public void TurnOff();

        #region Вложенное событие OnPhoto //===========================================
        /// <summary>
        /// Событие, возникающее при фотографировании
        /// </summary>
        public event PhotoEventHandler Photo;

        /// <summary>
        /// Метод инициализации обработки события <code>Photo</code>
        /// </summary>
        /// <param name="e"></param>
        virtual protected void OnPhoto(PhotoArgs e) {
            // With no subscribers the photo result is simply dropped; handlers receive only the
            // arguments, not the sender.
            if (Photo != null)
                Photo(e);
        }
        #endregion

        #region Вложенное событие OnCancel //==========================================
        /// <summary>
        /// Событие, возникающее при отмене фотографирования
        /// </summary>
        public event EventHandler Cancel;

        /// <summary>
        /// Метод инициализации обработки события <code>Cancel</code>
        /// </summary>
        /// <param name="e"></param>
        virtual protected void OnCancel() {
            // Unlike Photo, this event passes the camera itself as sender, with empty arguments.
            if (Cancel != null)
                Cancel(this, EventArgs.Empty);
        }
        #endregion

        /// <summary>
        /// Включить режим подсветки
        /// </summary>
        public bool Illumination {
            get { return illumination; }
            set { illumination = value; }
        }

        /// <summary>
        /// Включить режим прицеливания
        /// </summary>
        public bool Aiming {
            get { return aiming; }
            set { aiming = value; }
        }
        /// <summary>
        /// Качество снимка (0 - низкое, 100 - лучшее)
        /// </summary>
        public int Quality {
            // The setter stores any value as given; the 0–100 range is left to the subclass that
            // uses it.
            get { return quality; }
            set { quality = value; }
        }

        /// <summary>
        /// Ширина снимка
        /// </summary>
        public int Width {
            get { return width; }
            set { width = value; }
        }

        /// <summary>
        /// Высота снимка
        /// </summary>
        public int Height {
            get { return height; }
            set { height = value; }
        }

        /// <summary>
        /// Устройство хранения снимка
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Определяет необходимость сохранения файла в память
        /// </summary>
        public bool ToMemory { get; set; }

        /// <summary>
        /// Size.Empty (0×0) means the configuration gave no usable size; a width set alone leaves
        /// the height at 0.
        /// </summary>
        protected Size _sizePreview = Size.Empty;
		protected Size _sizeCapture = Size.Empty;
		protected Size _sizeStill = Size.Empty;

        # region Настройки камеры в конфигурации //=
		private const string SECTION_CAMERA = "camera";

		private const string PARAM_SHOOT_KEY = "shootKey";
		private const string PARAM_FLASH_KEY = "flashKey";
		private const string PARAM_FLASH_STATE = "flashState";

		private const string PARAM_PREVIEW_WIDTH = "previewWidth";
		private const string PARAM_PREVIEW_HEIGHT = "previewHeight";

		private const string PARAM_CAPTURE_WIDTH = "captureWidth";
		private const string PARAM_CAPTURE_HEIGHT = "captureHeight";

		private const string PARAM_STILL_WIDTH = "stillWidth";
		private const string PARAM_STILL_HEIGHT = "stillHeight";

        /// <summary>
        /// LoadSettings runs in the base constructor, so subclass constructors already see the
        /// configured keys, flash state and sizes.
        /// </summary>
        public CameraDevice() {
            this.LoadSettings();
        }
		protected void LoadSettings() {
			string sValue;

			try {
				// Each setting has its own try, so a missing section or a bad value keeps that
				// setting's default without stopping the rest. The key text is parsed as a Keys
				// member name, such as "F1".
				sValue = MainApp.Configuration[SECTION_CAMERA][PARAM_SHOOT_KEY];
				if (!String.IsNullOrEmpty( sValue ))
					_keyShoot = (Keys)(new EnumConverter( typeof( Keys ) )).ConvertFromString( sValue ); 
			}
			catch { }
			try {
				sValue = MainApp.Configuration[SECTION_CAMERA][PARAM_FLASH_KEY];
				if (!String.IsNullOrEmpty( sValue ))
					_keyFlash = (Keys)(new EnumConverter( typeof( Keys ) )).ConvertFromString( sValue );
			}
			catch { }
			try {
				sValue = MainApp.Configuration[SECTION_CAMERA][PARAM_FLASH_STATE];
				// Numbers are tried first: "1" or "200" turns the flash on, while "0" only leaves
				// the false default. Text such as "true" fails Byte.Parse and falls to
				// Boolean.Parse. A value like "300" fails both parses and changes nothing.
				if (!String.IsNullOrEmpty( sValue )) {
					try {
						if (Byte.Parse( sValue ) > 0) _fFlashState = true;
					} catch {
						try {
							_fFlashState = Boolean.Parse( sValue );
						} catch { }
					}
				}
			}
			catch { }

			# region  _sizePreview
			// Width and height share one try, so a bad height after a good width discards both:
			// width "640" with height "abc" ends as Size.Empty.
			try {
				sValue = MainApp.Configuration[SECTION_CAMERA][PARAM_PREVIEW_WIDTH];
				if (!String.IsNullOrEmpty( sValue ))
					_sizePreview.Width = Int32.Parse( sValue );
				sValue = MainApp.Configuration[SECTION_CAMERA][PARAM_PREVIEW_HEIGHT];
				if (!String.IsNullOrEmpty( sValue ))
					_sizePreview.Height = Int32.Parse( sValue );
			} catch {
                _sizePreview = Size.Empty;
            }
			#endregion

			#region _sizeCapture
			try {
				sValue = MainApp.Configuration[SECTION_CAMERA][PARAM_CAPTURE_WIDTH];
				if (!String.IsNullOrEmpty( sValue ))
					_sizeCapture.Width = Int32.Parse( sValue );
				sValue = MainApp.Configuration[SECTION_CAMERA][PARAM_CAPTURE_HEIGHT];
				if (!String.IsNullOrEmpty( sValue ))
					_sizeCapture.Height = Int32.Parse( sValue );
			} catch {
                _sizeCapture = Size.Empty;
            }
			#endregion

			#region _sizeStill
			try {
				sValue = MainApp.Configuration[SECTION_CAMERA][PARAM_STILL_WIDTH];
				if (!String.IsNullOrEmpty( sValue ))
					_sizeStill.Width = Int32.Parse( sValue );
				sValue = MainApp.Configuration[SECTION_CAMERA][PARAM_STILL_HEIGHT];
				if (!String.IsNullOrEmpty( sValue ))
					_sizeStill.Height = Int32.Parse( sValue );
			} catch {
                _sizeStill = Size.Empty;
            }
			#endregion
		}
		/// <summary>
		/// Stores "1" or "0" so the numeric path in LoadSettings reads it back; the in-memory
		/// _fFlashState is not changed here.
		/// </summary>
		protected void SetFlashState( bool fState ) {
			string sValue = "0";

			if (fState)
				sValue = "1";

			MainApp.Configuration[SECTION_CAMERA][PARAM_FLASH_STATE] = sValue;
		}
		#endregion
    }
}
