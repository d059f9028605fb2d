namespace Alnotor.Reporting
{
    /// <summary>
    /// Toolbox button display style
    /// </summary>
    public enum ToolboxButtonStyle
    {
        /// <summary>
        /// The default
        /// </summary>
        Default = 0,

        /// <summary>
        /// The image and text
        /// </summary>
        ImageAndText = 0,

        /// <summary>
        /// The image only
        /// </summary>
        ImageOnly = 1,

        /// <summary>
        /// The text only
        /// </summary>
        TextOnly = 2
    }
}
