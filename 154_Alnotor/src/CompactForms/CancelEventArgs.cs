namespace Alnotor.CompactForms
{
    /// <summary>
    /// Аргументы события, допускающего отмену действия.
    /// </summary>
    public class CancelEventArgs: System.EventArgs
    {
        /// <summary>
        /// Строит объект события
        /// </summary>
        public CancelEventArgs()
            : this(false)
        {

        }
        /// <summary>
        /// Строит объект события
        /// </summary>
        /// <param name="cancel">В случае истины действие будет отменено</param>
        public CancelEventArgs(bool cancel)
        {
            this.Cancel = cancel;
        }

        /// <summary>
        /// В случае истины действие будет отменено
        /// </summary>
        public bool Cancel { get; set; }

    }

    public delegate void CancelEventHandler(object sender, CancelEventArgs e);
}
