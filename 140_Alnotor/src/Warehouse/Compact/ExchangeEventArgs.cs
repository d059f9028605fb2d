namespace Alnotor.Warehouse.Compact
{
    using System;

    public class ExchangeEventArgs : EventArgs
    {
        /// <summary>
        /// Short form for events without progress: percents are 0 and WithPercents is false.
        /// </summary>
        public ExchangeEventArgs(int state, string message, ExchangeMessageState messageState)
            : this(state, message, false, 0, messageState)
        {
        }

        public ExchangeEventArgs(int state, string message, bool withPercents, int percents,
            ExchangeMessageState messageState)
        {
            State = state;
            Message = message;
            MessageState = messageState;
            Percents = percents;
            WithPercents = withPercents;
        }

        public bool WithPercents { get; private set; }
        
        public int Percents { get; private set; }
        
        public int State { get; private set; }

        public string Message { get; set; }

        /// <summary>
        /// The error detail is appended only for error messages and only when detailed messages are
        /// enabled; otherwise the plain message is shown.
        /// </summary>
        public string ResultMessage
        {
            get
            {
                if (MessageState == ExchangeMessageState.Error && Alnotor.Warehouse.Environment.ShowDetailedMessages)
                    return Message + " - " + ErrorText;
                return Message;
            }
        }

        /// <summary>
        /// Empty when the event carries no progress, so callers can concatenate it unconditionally.
        /// </summary>
        public string PercentString
        {
            get
            {
                return WithPercents ? (Percents + "%") : ("");
            }
        }

        /// <summary>
        /// Подробное описание ошибки, если есть.
        /// Выводится дополнительно к текстовке для пользователя, если ему включен показ 
        /// дополнительных описаний ошибок. Когда бывают нерешаемые проблемы.
        /// </summary>
        public string ErrorText { get; set; }

        public ExchangeMessageState MessageState { get; private set; }
        
        public string Speed { get; set; }
        public string TimeRemaining { get; set; }

        /// <summary>The server method a call to the server began (DataStorage.Started; the scan statistics list them).</summary>
        public string MethodName { get; set; }
    }
}
