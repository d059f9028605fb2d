using System.Windows.Forms;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Base class for device cameras. The settings are plain stored values; a subclass is expected
    /// to read them when it captures.
    /// </summary>
    public abstract class PhotoImager
    {
        private bool illumination = false;
        private bool aiming = false;
        private int width = 0;
        private int height = 0;

        /// <summary>
        /// previewBox is the control used to show the camera preview.
        /// </summary>
        public abstract void TurnOn(Control previewBox);

        public abstract void TurnOff();

        public abstract bool IsTurnedOn { get; }

        public event PhotoEventHandler Photo;

        /// <remarks>
        /// Возникает при получении очередного кадра Видеокамеры.
        /// </remarks>
        protected virtual void OnPhoto(PhotoArgs e)
        {
            if (Photo != null)
                Photo(e);
        }

        /// <remarks>
        /// Устройство может осветить объект перед снимкой.
        /// Если такой возможности нет, это свойство всегда будет возвращать false.
        /// </remarks>
        public bool Illumination
        {
            get
            {
                return this.illumination;
            }
            set
            {
                this.illumination = value;
            }
        }

        /// <remarks>
        /// Устройство может помочь пользователю настроить снимок путем выведения лазерного прицела.
        /// Если такой возможности нет, это свойство всегда будет возвращать false.
        /// </remarks>
        public bool Aiming
        {
            get
            {
                return this.aiming;
            }
            set
            {
                this.aiming = value;
            }
        }

        /// <remarks>
        /// Сжатие изображения при снимке.
        /// Рекомендуется использовать только значения 0 - 100.
        /// </remarks>
        public int Quality
        {
            // Starts at 50. Setting it does not check or clamp the value.
            get
            {
                return this.quality;
            }
            set
            {
                this.quality = value;
            }
        }

        public int Width
        {
            get
            {
                return this.width;
            }
            set
            {
                this.width = value;
            }
        }

        public int Height
        {
            get
            {
                return height;
            }
            set
            {
                height = value;
            }
        }

        /// <remarks>
        /// Папка файловой системы, куда нужно сохранять снимки. 
        /// </remarks>
        public string Path { get; set; }

        /// <remarks>
        /// Будет использована для сохранения снимков в область памяти Приложения.
        /// Для устройств, которые не поддерживают эту опцию, возникнет исключение.
        /// </remarks>
        public bool ToMemory { get; set; }

        private int quality = 50;
    }
}
