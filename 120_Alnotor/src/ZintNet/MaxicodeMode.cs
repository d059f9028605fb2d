namespace ZintNet
{
    /// <summary>
    /// Maxicode symbol modes
    /// </summary>
    public enum MaxicodeMode
    {
        /// <summary>
        /// No member is 0, so default(MaxicodeMode) is not a named mode.
        /// </summary>
        Mode2 = 2,
        Mode3 = 3,
        Mode4 = 4,
        Mode5 = 5,
        Mode6 = 6,
    }
}
