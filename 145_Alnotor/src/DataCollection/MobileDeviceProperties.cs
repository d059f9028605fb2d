/*
 * Describes a mobile device by a display name and a screen size, and offers a fixed set of preset
 * devices as shared static instances. The constructor validates both values and the instance
 * exposes them read-only, so a constructed object does not change afterwards. The presets are
 * built when the type is first used and are gathered into one array for listing, and ToString
 * renders name and size as text.
 */
using System;
using System.Drawing;

namespace Alnotor.DataCollection
{
    /// <summary>
    /// Мобильное устройство
    /// </summary>
    public class MobileDeviceProperties
    {
        private string name;
        private Size screenResolution;
        /// <summary>
        /// Static initializers run in the order they are written, so every preset here exists
        /// before knownDevices below reads them; moving that array above them would fill it with
        /// nulls.
        /// </summary>
        private static MobileDeviceProperties defaultSmallScreen = new MobileDeviceProperties("Default (small screen)", new Size(240, 320));
        private static MobileDeviceProperties defaultLargeScreen = new MobileDeviceProperties("Default (large screen)", new Size(480, 640));
        private static MobileDeviceProperties intermec_CK30 = new MobileDeviceProperties("Intermec CK30", new Size(160, 160));
        private static MobileDeviceProperties intermec_CK31 = new MobileDeviceProperties("Intermec CK31", new Size(240, 320));
        private static MobileDeviceProperties intermec_700 = new MobileDeviceProperties("Intermec 700 Series", new Size(240, 320));
        private static MobileDeviceProperties intermec_730 = new MobileDeviceProperties("Intermec 730", new Size(240, 320));
        private static MobileDeviceProperties[] knownDevices = new MobileDeviceProperties[] { defaultSmallScreen, defaultLargeScreen, intermec_CK30, intermec_CK31, intermec_700, intermec_730 };

        /// <summary>
        /// Инициализация мобильного устройства
        /// </summary>
        /// <param name="name">Название устройства</param>
        /// <param name="screenResolution">Разрешение экрана</param>
        public MobileDeviceProperties(string name, Size screenResolution)
        {
            // Null and empty names are both rejected, but a name made only of spaces passes.
            if (String.IsNullOrEmpty(name)) throw new ArgumentException("Value cannot be empty or null", "name");
            // Either side below 2 pixels fails, for example 1x320 or 240x0, and so does any
            // negative size; 2x2 is the smallest size accepted.
            if (screenResolution.Width < 2 || screenResolution.Height < 2) throw new ArgumentOutOfRangeException(String.Format("Screen resolution cannot be smaller than 2x2. Actual value of '{0}' is '{1}'.", "screenResolution", screenResolution));
            this.name = name;
			this.screenResolution = screenResolution;
        }

        /// <summary>
        /// Удобное имя модели
        /// </summary>
        public string Name
        {
            get
            {
                return this.name;
            }
        }

        /// <summary>
        /// Разрешение экрана
        /// </summary>
        public Size ScreenResolution
        {
            get
            {
                // Size is a struct, so callers get a copy and cannot change the stored resolution
                // through it.
                return this.screenResolution;
            }
        }

		/// <summary>
		/// The default device with a resolution of 240x320 pixels
		/// </summary>
		public static MobileDeviceProperties DefaultSmallScreen
		{
			get { return defaultSmallScreen; }
		}

		/// <summary>
		/// The default device with a resolution of 480x640 pixels
		/// </summary>
		public static MobileDeviceProperties DefaultLargeScreen
		{
			get { return defaultLargeScreen; }
		}

        /// <summary>
        /// Ck30
        /// </summary>
        public static MobileDeviceProperties Intermec_CK30
        {
            get { return intermec_CK30; }
        }

        /// <summary>
        /// Ck31
        /// </summary>
        public static MobileDeviceProperties Intermec_CK31
        {
            get { return intermec_CK31; }
        }

		/// <summary>
		/// Serie 700
		/// </summary>
		public static MobileDeviceProperties Intermec_700
		{
			get { return intermec_700; }
		}

		/// <summary>
		/// Модель 730
		/// </summary>
		public static MobileDeviceProperties Intermec_730
		{
			get { return intermec_730; }
		}
        
        /// <summary>
        /// Список известных устройств
        /// </summary>
        public static MobileDeviceProperties[] KnownDevices
        {
            // Returns the same array on every call, so assigning to one of its elements changes
            // the list that every later caller sees.
            get { return knownDevices; }
        }

        /// <summary>
        /// Имя и размер
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Name followed by the size in braces, for example the CK30 preset gives "Intermec
            // CK30 {160x160}"; the char 'x' joins as text because the left side is already a
            // string.
            return this.name + " {" + this.screenResolution.Width + 'x' + this.screenResolution.Height + "}";
        }
    }
}
