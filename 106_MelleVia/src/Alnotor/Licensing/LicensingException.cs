using System;

namespace Alnotor.Licensing
{
	/// <summary>
	/// ÎøèáêÈ ðàáîòû ñ ëèöåíçèåé.
	/// </summary>
    public class LicensingException : Exception
    {
        /// <summary>
        /// Ñîçäàåò îáúåêò.
        /// </summary>
        /// <param name="message">Ñîîáùåíèå îá îøèáêå.</param>
        public LicensingException(string message)
            : base(message) { }

        /// <summary>
        /// Ñîçäàåò îáúåêò.
        /// </summary>
        /// <param name="message">Ñîîáùåíèå îá îøèáêå.</param>
        /// <param name="exc">Èñêëþ÷åíèå, êîòîðîå ñòàëî ïðè÷èíîé äàííîãî èñêëþ÷åíèÿ.</param>
        public LicensingException(string message, Exception exc)
            : base(message, exc) { }
    }

    /// <summary>
    /// Íå çàäàí èäåíòèôèêàòîð òåðìèíàëà.
    /// </summary>
    public class MissingDeviceIdException : LicensingException
    {
        /// <summary>
        /// Ñîçäàåò îáúåêò.
        /// </summary>
        /// <param name="terminalId">Èäåíòèôèêàòîð òåðìèíàëà.</param>
        /// <param name="message">Ñîîáùåíèå.</param>
        public MissingDeviceIdException(string terminalId, string message)
            : base(message)
        {
            // Keeps the terminal identifier apart from the message, so a handler can learn which
            // terminal lacked a device identifier without parsing text.
            this.terminalId = terminalId;
        }

        /// <summary>
        /// Set only by the constructor. It may be null, since nothing here checks it.
        /// </summary>
        private string terminalId;

        /// <summary>
        /// Èäåíòèôèêàòîð òåðìèíàëà, äëÿ êîòîðîãî çàïðàøèâàåòñÿ ïîëó÷åíèå èäåíòèôèêàòîðà óñòðîéñòâà.
        /// </summary>
        public string TerminalId
        {
            // Returns exactly what was passed to the constructor, unchanged.
            get { return this.terminalId; }
        }
    }
}
