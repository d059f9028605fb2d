namespace MultiLanguageMarkup
{
    /// <summary> Tells which element to hide on ml-tooltip if translation is missing </summary>
    public enum HideOption
    {
        /// <summary> The default option: hides only the element we were trying to translate </summary>
        node,
        /// <summary> Hides nearest IMultiLanguageVisual parent </summary>
        tree,
        /// <summary> Don't hide anything; Used to ensure there're always spaces in GridColumn headers and StatusBar fields </summary>
        none
    };
}
