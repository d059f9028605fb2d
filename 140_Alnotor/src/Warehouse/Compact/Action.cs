using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using Alnotor.DataCollection;
using Alnotor.Execution.Bindings;
using Alnotor.Warehouse.Compact.EnvironmentTest;
using Alnotor.DataCollection.Xml;
using XmlSerializableAttribute = Alnotor.DataCollection.Xml.XmlSerializableAttribute;
using XmlSerializationType = Alnotor.DataCollection.Xml.XmlSerializationType;
using Alnotor.Win32;
using System.Threading;
using Alnotor.CompactForms;
using Control = System.Windows.Forms.Control;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Базовый класс действия
    /// </summary>
    public abstract class Action
    {
        #region Поля
        private string name;
        // ReSharper disable once InconsistentNaming
        private bool _isInTestProcess = false;
        private IActivity _parentActivity = null;
        private DocumentType _documentType = null;

        private string id;
        /// <summary>
        /// Default to "" so that OnFinished() and Comment give an empty string rather than null for
        /// a step built in code.
        /// </summary>
        private string nextDirection = "";
        private string comment = "";

        private ActionSession session;
        private List<Control> oldControls;
        private bool initialized;
        private bool working;
        private BindingCollection bindings = new BindingCollection();
        #endregion

        #region Общие
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="Action"/>.
        /// </summary>
        public Action()
        {

        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get { return name; }
            set
            {
                if (name != value)
                {
                    name = value;
                }
            }
        }
        /// <summary>
        /// On test proccess implementation
        /// </summary>
        /// <returns></returns>
        public bool IsInTestProccess()
        {
            return this._isInTestProcess;
        }
        /// <summary>
        /// Sets on test proccess
        /// </summary>
        /// <param name="inTestProcess"></param>
        public void SetInTestProcess(bool inTestProcess)
        {
            this._isInTestProcess = inTestProcess;
        }

        /// <summary>
        /// Возвращает представление имени действия: полученного из свойства <see cref="Name"/> и, если это свойство не задано,
        /// то свойства <see cref="Id"/>. 
        /// </summary>
        public string NameOrId
        {
            // An empty name falls back to the Id as well as a null one.
            get { return string.IsNullOrEmpty(Name) ? Id : Name; }
        }

        [XmlSerializable(XmlSerializationType.XmlIgnore)]
        public IActivity ParentActivity
        {
            // Falls back to the document type when no parent activity was set. Setting a parent
            // does not clear the document type.
            get { return (_parentActivity != null) ? _parentActivity : _documentType; }
            internal set { _parentActivity = value; }
        }

        internal void InternalSetParentActivity(IActivity activity)
        {
            _parentActivity = activity;
        }

        public DocumentType DocumentType
        {
            get
            { 
                // The own document type wins, then the session's. The result is null when neither
                // is available.
                if (_documentType!=null) return _documentType;
                if (Session!=null) return Session.DocumentType;
                return null;
            }
        }

        internal void InternalSetDocumentType(DocumentType documentType)
        {
            _documentType = documentType;
        }
        #endregion

        #region Выполнение действия
        /// <summary>
        /// Показывает, требуется ли для сессии производить автокомит сразу после действия.
        /// </summary>
        public virtual bool NeedForceDataTransactionCommit
        {
            get { return false; }
        }

        /// <summary>
        /// Gets the session.
        /// </summary>
        /// <value>The session.</value>
        protected ActionSession Session
        {
            // Falls back to the active session until SetSession is called, and again after
            // DisposeResources clears the field.
            get { return (session == null) ? ActionSession.ActiveSession : session; }
        }

        /// <summary>
        /// Gets the main workflow.
        /// </summary>
        /// <value>The main workflow.</value>
        protected virtual ActionWorkflow MainWorkflow
        {
            get
            {
                if (Session != null && Session.WorkspaceForm != null)
                    return Session.WorkspaceForm.MainWorkflow;
                return null;
            }
        }

        protected virtual void SetNewParentForControls(IEnumerable<Control> controls, Control parent)
        {
            // Control access in this class always goes through FormStack.Invoke. A control that
            // fails to hide or move is logged as a warning, and the loop goes on to the rest.
            FormStack.Invoke(new ThreadStart(()=>
                {
                    foreach (Control c in controls)
                    {
                        try
                        {
                            // The control is hidden before it changes parent, so it never shows in
                            // the new parent before its action is ready.
                            c.Visible = false;
                            c.Parent = parent;
                        }
                        catch (Exception ex)
                        { Alnotor.Log.Write("#Debug SetNewParentForControls", ex, Log.LogType.WARN); }
                    }
                }));
        }

        protected virtual ActionCollection GetChildActionCollection()
        {
            return null;
        }

        /// <summary>
        /// On return the flag is always false. Outside the test process it starts as true and is
        /// cleared only when the main workflow already holds controls for the child actions. Those
        /// controls are moved back into the workspace and StartupInitialize is skipped. Otherwise
        /// every child gets StartupInitialize. In the test process the children are initialized
        /// only if the caller passed true.
        /// </summary>
        protected virtual void InitBulkActionsOnBegin(ref bool needStartupInitialize)
        {
            ActionCollection childCollection = GetChildActionCollection();
            if (childCollection == null) return;
            if (!IsInTestProccess())
            {
                if (oldControls == null)
                    oldControls = new List<Control>();
                else
                    oldControls.Clear();
                needStartupInitialize = true;
                if (MainWorkflow != null)
                {
                    List<Control> controls = MainWorkflow.FindControlsForActions(childCollection);
                    FormStack.Invoke(new ThreadStart(()=>
                    {
                        foreach (Control c in Session.Workspace.Controls)
                        {
                            // A null list means nothing is stored yet, so every control now in the
                            // workspace is recorded as already present.
                            if (controls == null || controls.IndexOf(c) < 0)
                                oldControls.Add(c);
                        }
                    }));
                    if (controls != null)
                    {
                        // The reused controls are hidden on arrival. Each child action decides
                        // what to show.
                        SetNewParentForControls(controls, Session.Workspace);
                        needStartupInitialize = false;

                    }
                }
            }
            if (needStartupInitialize)
            {
                foreach (Action action in childCollection)
                {
                    action.StartupInitialize();

                }
                needStartupInitialize = false;
            }
        }

        /// <summary>
        /// Hands the controls that appeared in the workspace since the snapshot taken in
        /// InitBulkActionsOnBegin to the main workflow, keyed by the child actions. The next begin
        /// can then reuse them instead of building them again. Without a snapshot, every workspace
        /// control counts as new.
        /// </summary>
        protected virtual void OnBulkActionFinished()
        {
            if (IsInTestProccess()) return;
            ActionCollection childCollection = GetChildActionCollection();
            if (childCollection == null) return;
            // Returning here keeps the snapshot. It is cleared only after the controls have been
            // handed over.
            if (Session.Workspace == null || MainWorkflow == null) return;
            if (oldControls == null)
                oldControls = new List<Control>();
            List<Control> newControls = new List<Control>();
            FormStack.Invoke(new ThreadStart(()=>
            {
                foreach (Control c in Session.Workspace.Controls)
                {
                    if (oldControls.IndexOf(c) < 0)
                        newControls.Add(c);
                }
            }));
            MainWorkflow.SetControlsForActions(childCollection, newControls);
            oldControls.Clear();
        }

        /// <summary>
        /// Нужно ли сбрасывать буфер обработки штрихкодов при переходе на предыдущее действие
        /// </summary>
        public virtual bool IsModifyData
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Определяет панель, на которой расположены элементы управления, необходимые для выполнения действия.
        /// </summary>
        protected Control Flow
        {
            get
            {
                // Prefers this action's own session and otherwise uses the active one, the same
                // rule as Session.
                if (this.session != null)
                    return this.session.Workspace;
                else
                    return Session.Workspace;
            }
        }

        /// <summary>
        /// Sets the session.
        /// </summary>
        /// <param name="session">The session.</param>
        public virtual void SetSession(ActionSession session)
        {
            this.session = session;
        }

        /// <summary>
        /// Единоразовая инициализация элементов управления, необходимых действию; требуется
        /// для сокращения затрат на медленную инициализацию формы.
        /// </summary>
        public virtual void StartupInitialize()
        {
            OnStartupInitialize();
            // The flag is set only after OnStartupInitialize returns. If it throws, Initialized
            // stays false.
            this.initialized = true;
        }

        /// <summary>
        /// Определяет действия единоразовой инициализации для производного типа.
        /// </summary>
        protected virtual void OnStartupInitialize()
        {}

        /// <summary>
        /// Gets a value indicating whether the instance is initialized.
        /// </summary>
        /// <value><c>true</c> if initialized; otherwise, <c>false</c>.</value>
        public bool Initialized
        {
            get { return this.initialized; }
        }

        /// <summary>
        /// Уничтожает ресурсы, присвоенные действию.
        /// </summary>
        public void DisposeResources()
        {
            // The derived cleanup runs while the session is still set. Afterwards the action is
            // uninitialized, and Session follows the active session.
            DisposeInternalResources();
            this.session = null;
            this.initialized = false;
        }

        /// <summary>
        /// Уничтожает внутренние (производного класса) ресурсы.
        /// </summary>
        protected abstract void DisposeInternalResources();

        /// <summary>
        /// Выполняет действие.
        /// </summary>
        public virtual void Begin()
        {
            
            // The flag is set before BeginImpl. If BeginImpl finishes at once through OnFinished,
            // the flag is already false again when Begin returns.
            this.working = true;
            this.BeginImpl();
        }

        /// <summary>
        /// Реализует выполнение действия в производном классе.
        /// </summary>
        protected virtual void BeginImpl()
        {}

        /// <summary>
        /// Вызывается перед нажатием  кнопки Enter
        /// </summary>
        public virtual void BeforeLeave()
        { }

        /// <summary>
        /// Инициализирует событие завершения действия.
        /// </summary>
        protected void OnFinished()
        {
            // NextDirection is passed as the next action name. It is "" unless it was set or read
            // from XML.
            this.OnFinished(this.nextDirection);
        }

        /// <summary>
        /// Происходит, когда действие завершается.
        /// </summary>
        public event ActionEventHandler Finished;

        /// <summary>
        /// Gets a value indicating whether this instance is working.
        /// </summary>
        /// <value><c>true</c> if working; otherwise, <c>false</c>.</value>
        public virtual bool Working
        {
            get
            {
                // Working is true only between Begin and OnFinished, and only while the global
                // current action has this Id. With no current action, only an action with a null
                // Id counts. Two actions that share an Id both report Working.
                if (!working)
                    return false;
                if (ActionsApplication.GlobalCurrentAction == null)
                    return (Id == null);
                return (ActionsApplication.GlobalCurrentAction.Id == this.Id);
            }
        }

        /// <summary> Between Begin and OnFinished, whichever action is current. </summary>
        protected bool WorkingOnly
        {
            get { return working; }
        }

        /// <summary>
        /// Инициализирует событие завершения действия.
        /// </summary>
        /// <param name="nextActionName">Имя следующего действия или <see langword="null"/>, если неизвестно.</param>
        protected void OnFinished(string nextActionName)
        {
            ActionEventArgs ea = new ActionEventArgs(nextActionName);
            this.OnFinished(ea);
        }

        /// <summary>
        /// Инициализирует событие завершения действия.
        /// </summary>
        /// <param name="ea">Экземпляр класса <see cref="ActionEventArgs"/>, описывающий параметры события.</param>
        protected virtual void OnFinished(ActionEventArgs ea)
        {
            // The flag is cleared before the handlers run, so a handler that reads Working on this
            // action sees false.
            this.working = false;

            if (this.Finished != null)
                this.Finished(this, ea);
        }
        #endregion

        #region Тестирование
        /// <summary>
        /// Возвращает экземпляр средства записи макросов на устройстве.
        /// </summary>
        protected static IEnvironmentTestMacrosRecorder MacrosRecorder
        {
            get { return EnvironmentTest.EnvironmentTest.Instance.MacrosRecorder; }
        }
        #endregion

        #region Данные
        /// <summary>
        /// Gets or sets the next direction.
        /// </summary>
        /// <value>The next direction.</value>
        public string NextDirection
        {
            get { return this.nextDirection; }
            set { this.nextDirection = value; }
        }
        
        /// <summary>
        /// Gets or sets the comment.
        /// </summary>
        /// <value>The comment.</value>
        public string Comment
        {
            get { return this.comment; }
            set { this.comment = value; }
        }
        #endregion

        #region Взаимодействие с оператором

        /// <summary>
        /// Показывает, является ли данное действие интерактивным, то есть нуждается ли оно в присутствии оператора для выполнения.
        /// </summary>
        /// <remarks>
        /// Данное свойство используется, например, для определения необходимости передать оператору звуковой сигнал, если отображено
        /// интерактивное действие.
        /// </remarks>
        public virtual bool Interactive
        {
            get { return false; }
        }

        /// <summary>
        /// Показывает, нужен ли для выполнения данного действия сканер.
        /// </summary>
        public virtual bool NeedScanner
        {
            get { return false; }
        }

        /// <summary>
        /// True if notch is transaction action. 
        /// </summary>
        /// <returns></returns>
        public virtual bool IsTransactionNotch()
        {
            // Only GroupAction and VisualAction carry a TransactionNotch flag. Every other type
            // reports false.
            if (this is GroupAction)
                return ((this as GroupAction).TransactionNotch);
            if (this is VisualAction)
                return ((this as VisualAction).TransactionNotch);

            return false;
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        public string Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        #endregion

        #region Параметры
        /// <summary>
        /// Содержит набор параметров привязки действия.
        /// </summary>
        public BindingCollection Bindings
        {
            get { return this.bindings; }
        }
        #endregion

        #region Сериализация
        /// <summary>
        /// Возвращает строковое представление действия.
        /// </summary>
        public override string ToString()
        {
            // A GroupAction named Pick gives (GroupAction) "Pick". Without a name it gives
            // (GroupAction).
            if (!string.IsNullOrEmpty(this.name))
                return '(' + this.GetType().Name + ") \"" + this.name + '\"';
            
            return '(' + this.GetType().Name + ')';
        }

        /// <summary>
        /// Читает данные о действии из сериализованного формата.
        /// </summary>
        /// <param name="schema">Сериалиазованный формат.</param>
        /// <param name="formater">Средство форматирования, привязанное к нему.</param>
        protected Action(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            // These four attributes replace the "" defaults with whatever ReadAttribute returns.
            // Bindings are not read here.
            this.id = formater.ReadAttribute(schema, "id", false);
            this.name = formater.ReadAttribute(schema, "name", false);
            this.nextDirection = formater.ReadAttribute(schema, "nextDirection", false);
            this.comment = formater.ReadAttribute(schema, "comment", false);
        }

        /// <summary>
        /// Записывает данные о действии в заданный сериализованный формат.
        /// </summary>
        /// <param name="schema">Сериализованный формат.</param>
        /// <param name="formater">Средство форматирования, привязанное к нему.</param>
        protected virtual void WriteXmlAttributes(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            // The attribute names must stay the same as those read in the XML constructor, or a
            // written action will not read back.
            formater.WriteAttribute(schema, "id", this.id, false);
            formater.WriteAttribute(schema, "name", this.name, false);
            formater.WriteAttribute(schema, "nextDirection", this.nextDirection, false);
            formater.WriteAttribute(schema, "comment", this.comment, false);
        }

        /// <summary>
        /// Записывает данные о дочерних узлах действия заданный сериализованный формат (по умолчанию - ничего).
        /// </summary>
        /// <param name="schema">Сериализованный формат.</param>
        /// <param name="formater">Средство форматирования, привязанное к нему.</param>
        protected virtual void WriteXmlNodes(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {}
        #endregion

        /// <summary>
        /// Whether the action goes on working after it leaves (written from the RFID actions of 135, which override it).
        /// </summary>
        public virtual bool RunAsync
        {
            get { return false; }
        }

        /// <summary>The session's document (the scan statistics read it). Written from its caller.</summary>
        public Document Document
        {
            get { return Session != null ? Session.Document : null; }
        }
    }
}
