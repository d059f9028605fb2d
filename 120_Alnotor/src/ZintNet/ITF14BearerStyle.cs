namespace ZintNet
{
    /// <summary>
    /// ITF14 Horizonal/Rectangular bearers (requires thickness and depth)
    /// </summary>
    public enum ITF14BearerStyle
    {
        /// <summary>
        /// None is implicitly 0, so no bearers is the default style.
        /// </summary>
        None,
        Horizonal = 1,
        Rectangle = 2,
    }
}
