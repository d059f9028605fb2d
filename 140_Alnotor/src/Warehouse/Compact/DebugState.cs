namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Класс для хранения состояния отладки
    /// </summary>
    public class DebugState
    {
        #region Fields

        /// <summary>
        /// Есть отладочная информация
        /// </summary>
        private bool isPause;

        /// <summary>
        /// Документ
        /// </summary>
        private Document document;

        /// <summary>
        /// Сессия
        /// </summary>
        private SessionPairCollection session;
        #endregion

        #region Constructors

        /// <summary>
        /// Конструктор
        /// </summary>
        public DebugState()
            : base() { }

        /// <summary>
        /// Конструктор
        /// </summary>
        public DebugState(bool isPause, Document document, SessionPairCollection session)
        {
            // Holds references to the document and session pairs as given; the constructor makes
            // no copies.
            this.isPause = isPause;
            this.document = document;
            this.session = session;
        }

        #endregion


        #region Properties

        /// <summary>
        /// Есть отладочная информация
        /// </summary>
        public bool IsPause
        {
            get { return isPause; }
            set { isPause = value; }
        }
        /// <summary>
        /// Документ
        /// </summary>
        public Document Document
        {
            get { return document; }
            set { document = value; }
        }

        /// <summary>
        /// Сессия
        /// </summary>
        public SessionPairCollection Session
        {
            get { return session; }
            set { session = value; }
        }

        #endregion
    }


}
