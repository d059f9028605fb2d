namespace Alnotor.Windows.Controls
{
    /// <summary>
    /// Enumeration with toolbox button styles.
    /// </summary>
    public enum ToolboxButtonStyle
    {
        /// <summary>
        /// Default button style (image with text).
        /// </summary>
        Default = ImageAndText,
        /// <summary>
        /// Button with image and text.
        /// </summary>
        ImageAndText = 0,

        /// <summary>
        /// Button with image only.
        /// </summary>
        ImageOnly = 1,

        /// <summary>
        /// Button with text only.
        /// </summary>
        TextOnly = 2
    }
}
