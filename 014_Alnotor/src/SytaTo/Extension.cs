namespace SytaTo
{
    /// <summary>
    /// Describes one extension entry reported by the scanner service; plain data with no behaviour.
    /// </summary>
    internal class Extension
    {
        /// <summary>
        /// Short name for select from combobox
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Name for display and title
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Whether the extension is currently loaded.
        /// </summary>
        public bool Loaded { get; set; }

        /// <summary>
        /// has Dialog for settings
        /// </summary>
        public bool hasSettings { get; set; }

        /// <summary>
        /// Has help for user
        /// </summary>
        public bool hasHelp { get; set; }

        /// <summary>
        /// Version
        /// </summary>
        public int Version { get; set; }

        /// <summary>
        /// base64 PNG icon for display in list. Normally 32x32 32bpp
        /// </summary>
        public string Icon { get; set; }

        /// <summary>
        /// It is standard extension and it can be updated or deleted by IA if Version greater
        /// </summary>
        public bool isSystem { get; set; }
    }
}
