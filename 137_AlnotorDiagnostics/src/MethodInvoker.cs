namespace Alnotor.Diagnostics
{
    /// <summary>
    /// Parameterless callback used for the debounced log write.
    /// </summary>
    public delegate void MethodInvoker();
}
