/*
 * Manages one external connection shown as a node in the designer tree. It offers context-menu
 * commands based on a cached server state, runs those commands through the host's server
 * connector, and refreshes the node. The state field is filled by UpdateConnectorState from the
 * server and is read by CollectCommands, GetIconName and Save to choose actions, icons and the
 * after-save step. Enable, disable, run and stop each call the server and, if that call succeeds,
 * read the state again. A connector created through the add flow is marked with SetIsNew and is
 * only enabled on the server in OnSaved, after its first save.
 */
using System;
using System.Collections;
using System.Reflection;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList.Nodes;
using System.Windows.Forms;

using Alnotor;
using Alnotor.Connectivity;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse.Design
{
    /// <summary>
    /// Класс, который управляет конфигурацией одного внешнего модуля
    /// </summary>
    internal class ConnectorManager : EnvObjectManager
    {
        #region Поля класса

        private bool connectorIsInRuningState;
        /// <summary>
        /// Set by SetIsNew and cleared in OnSaved. While it is true, the icon shows as disabled and
        /// Save skips its DisableConnector step.
        /// </summary>
        private bool isNew;
        /// <summary>
        /// The constructor overwrites this default. While it is false, EnableConnector first adds
        /// the connector to the server and only then sets it to true.
        /// </summary>
        private bool existsOnServer = true;
        /// <summary>
        /// This default stays in place until the server reports a state. That happens when the host
        /// has no server connector or the Id is empty, because UpdateConnectorState returns early
        /// in both cases.
        /// </summary>
        private ConnectorState state = ConnectorState.Exists | ConnectorState.Disabled;

        #endregion

        /// <summary>
        /// Создаёт менеджер внешнего модуля
        /// </summary>
        /// <param name="connector">Конфигурация внешнего модуля</param>
        /// <param name="host">Хостинг дизайнера</param>
        /// <param name="existsOnServer">Этот модуль подключён</param>
        public ConnectorManager(IConnectivityBase connector, EnvironmentHost host, bool existsOnServer) : base(connector, host)
        {
            // The server is only queried for connectors that already exist there. A connector
            // built with false, as in the add and paste flows, keeps the default Exists | Disabled
            // state until it is saved or updated.
            if (existsOnServer)
                this.UpdateConnectorState();
            this.existsOnServer = existsOnServer;
        }

        public bool ExistsOnServer
        {
            get { return existsOnServer; }
            set { existsOnServer = value; }
        }

        /// <summary>
        /// Возвращает конфигурацию внешнего модуля
        /// </summary>
        public IConnectivityBase Connector
        {
            // Yields null if the managed object does not implement IConnectivityBase.
            get { return this.Object as IConnectivityBase; }
        }

        /// <summary>
        /// Сообщает команды для этого объекта
        /// </summary>
        /// <param name="commands">Список команд</param>
        public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
        {
            // ServerOperationConnector instances cannot be moved or removed. Single-argument Add
            // marks these commands as enabled.
            if (!(this.Connector is ServerOperationConnector))
            {
                commands.Add(Commands.Up);
                commands.Add(Commands.Down);
                commands.Add(Commands.Remove);
            }

            // Exactly one of Enable or Disable is offered, chosen by the Disabled flag. The second
            // argument greys the command out while the host is not connected to the server.
            // Example: the default state Exists | Disabled offers EnableConnetor.
            if ((this.state & ConnectorState.Disabled) == ConnectorState.Disabled)
                commands.Add(Commands.EnableConnetor, this.Host.ConnectedToServer);
            else
                commands.Add(Commands.DisableConnetor, this.Host.ConnectedToServer);

            // Run, Stop and Test are offered only for an IConnector that is neither a
            // ServerOperationConnector nor of the type named by this literal; GetIconName applies
            // the same test. Run needs the Exists flag, Stop needs the Running flag, and both need
            // a server connection.
            if ((this.Connector is IConnector) && !(this.Connector is ServerOperationConnector) && (this.Connector.GetType().Name != "EgaisDocsProcessor"))
            {
                commands.Add(Commands.RunConnetor, this.Host.ConnectedToServer && (this.state & ConnectorState.Exists) == ConnectorState.Exists);
                commands.Add(Commands.StopConnetor, this.Host.ConnectedToServer && (this.state & ConnectorState.Running) == ConnectorState.Running);

                commands.Add(Commands.TestConnetor, Host.ConnectedToServer);
            }
            // A connector that matches neither this branch nor the one above gets no Test command.
            if (Connector is ServerOperationConnector)
            {
                commands.Add(Commands.TestConnetor, Host.ConnectedToServer);
            }

            commands.Add(Commands.Update, this.Host.ConnectedToServer);
            commands.Add(Commands.ShowHelp);

            // The base class appends its own commands after the ones added here.
            base.CollectCommands(commands, contextItem);
        }

        /// <summary>
        /// Выполняет одну из команд
        /// </summary>
        /// <param name="command">Выполняемая команда</param>
        /// <returns>Успешно ли была выполнена команда</returns>
        public override bool ExecuteCommand(Command command, IObjectManager contextItem)
        {
            // Commands are compared by reference and the first match wins. Every handled command
            // returns true even when its action failed, because failures are shown in a message
            // box rather than returned. Unmatched commands fall through to the base class.
            if (command == Commands.EnableConnetor)
            {
                this.EnableConnector();
                return true;
            }
            if (command == Commands.DisableConnetor)
            {
                this.DisableConnector();
                return true;
            }
            if (command == Commands.RunConnetor)
            {
                this.RunConnector();
                return true;
            }
            if (command == Commands.StopConnetor)
            {
                this.StopConnector();
                return true;
            }
            if (command == Commands.Update)
            {
                this.UpdateConnectorState();
                return true;
            }
            if (command == Commands.TestConnetor)
            {
                this.TestConnector();
                return true;
            }
            if (command == Commands.Remove)
            {
                // Removes only the tree node; no server call is made here.
                this.Host.RemoveNode(this.ObjectNode);
                return true;
            }
            if (command == Commands.ShowHelp)
            {
                this.ShowHelp();
                return true;
            }
            return base.ExecuteCommand(command, contextItem);
        }

        /// <summary>
        /// Обновляет состояние внешнего модуля
        /// </summary>
        private void UpdateConnectorState()
        {
            // Without a server connector or with a null or empty Id, neither the cached state nor
            // the host's record of it is touched.
            if (this.Host.Connector == null) return;
            
            if (Connector.Id == null || Connector.Id == String.Empty) return;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // A failed query is only logged. The state keeps its previous value, and that
                // value is still passed to SetConnectorState below.
                state = this.Host.Connector.GetConnectorState(this.Connector.Id);
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
            Cursor.Current = Cursors.Default;
            this.Host.SetConnectorState(this.Connector.Id, state);
        }

        /// <summary>
        /// Включает внешний модуль
        /// </summary>
        private void EnableConnector()
        {
            if (this.Host.Connector == null) return;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // ExistsOnServer becomes true only after both AddConnector and OnItemSaved
                // succeed. If adding fails, the flag stays false and the next enable attempt tries
                // to add the connector again.
                if(!this.ExistsOnServer)
                {
                    this.Host.Connector.AddConnector(this.Connector);
                    this.Host.OnItemSaved(this.Connector);
                    this.ExistsOnServer = true;
                }
                this.Host.Connector.EnableConnector(this.Connector.Id);
                // The local Enabled flag changes only after the server call has succeeded.
                this.Connector.Enabled = true;
                this.UpdateConnectorState();
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                // The cursor is reset before the modal error box so that the dialog does not show
                // a wait cursor.
                Cursor.Current = Cursors.Default;
                MessageBox.Show(string.Format(MultiLang.TR.Translate("BLJaTQ-2262", "Connection failed. Error: {0}"), ex.Message), MultiLang.TR.Translate("BLIKXw-965", "Connection"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            Cursor.Current = Cursors.Default;

            // Runs on both success and failure, so the node reflects whatever state was last read.
            this.Host.UpdateView(this);
        }

        /// <summary>
        /// Выключает внешний модуль
        /// </summary>
        private void DisableConnector()
        {
            if (this.Host.Connector == null) return;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                this.Host.Connector.DisableConnector(this.Connector.Id);
                this.Connector.Enabled = false;
                this.UpdateConnectorState();
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                Cursor.Current = Cursors.Default;
                MessageBox.Show(string.Format(MultiLang.TR.Translate("BLJaTQ-2262", "Connection failed. Error: {0}"), ex.Message), MultiLang.TR.Translate("BLIKXw-965", "Connection"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            Cursor.Current = Cursors.Default;

            this.Host.UpdateView(this);
        }

        /// <summary>
        /// Enables the connector and then initializes it on the server, in that order.
        /// </summary>
        private void RunConnector()
        {
            if (this.Host.Connector == null) return;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                try
                {
                    this.Host.Connector.EnableConnector(this.Connector.Id);
                    this.Host.Connector.InitializeConnector(this.Connector.Id);
                }
                catch (Exception ex)
                {
                    // For the two OneC connector types in remote server mode, a failed first
                    // attempt is logged, FixProblems runs, and enable plus initialize are retried
                    // once. A second failure, or a failure for any other case, goes to the outer
                    // catch.
                    if ((this.Connector is Alnotor.Connectivity.OneC.OneC_8_Connector || this.Connector is Alnotor.Connectivity.OneC.V77.OneC_77_Connector)
                        && DocumentTypeOrOperationsProjectFolderService.CheckRemoteServerMode(this.Host))
                    {
                        Log.Write(ex);
                        OneCConnectorProblem.FixProblems();
                        this.Host.Connector.EnableConnector(this.Connector.Id);
                        this.Host.Connector.InitializeConnector(this.Connector.Id);
                    }
                    else
                        throw;
                }
                this.Connector.Enabled = true;
                this.connectorIsInRuningState = true;
                this.UpdateConnectorState();
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                Cursor.Current = Cursors.Default;
                MessageBox.Show(string.Format(MultiLang.TR.Translate("BLJaTQ-2262", "Connection failed. Error: {0}"), ex.Message), MultiLang.TR.Translate("BLIKXw-965", "Connection"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Only deinitializes the connector; its enabled flag, locally and on the server, is left
        /// as it was.
        /// </summary>
        private void StopConnector()
        {
            if (this.Host.Connector == null) return;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                this.Host.Connector.DeinitializeConnector(this.Connector.Id);
                this.connectorIsInRuningState = false;
                this.UpdateConnectorState();
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                Cursor.Current = Cursors.Default;
                MessageBox.Show(string.Format(MultiLang.TR.Translate("BLJaTQ-2262", "Connection failed. Error: {0}"), ex.Message), MultiLang.TR.Translate("BLIKXw-965", "Connection"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Добавляеет имя имя метода в collection для последующей проверки на сервере
        /// </summary>
        /// <param name="methods"></param>
        /// <param name="methodName"></param>
        private void AddMethod(IList methods, string methodName)
        {
            // Splits the list on ';' and keeps each entry that starts with the connector Id,
            // dropping the Id and the one character after it. Example: with Id "C1", the input
            // "C1.Get;Other.Do" adds only "Get".
            if (methodName != null && methodName != String.Empty)
            {
                string[] names = methodName.Split(';');
                foreach (string name in names)
                {
                    if(name.StartsWith(this.Connector.Id))
                    methods.Add(name.Substring(this.Connector.Id.Length+1));
                }
            }
        }

        /// <summary>
        /// Проверяет работу внешнего модуля
        /// </summary>
        private void TestConnector()
        {
            ArrayList methods = new ArrayList();

            ExternalModulesManagerBase ecm = this.Host.GetManager(this.ObjectNode.ParentNode) as ExternalModulesManagerBase;
            ConnectorCheckingForm conCheckForm;
            // The form type comes from ConnectorCheckingFormAttribute on the connector type, with
            // inherited attributes included, and is created through its parameterless constructor.
            // A type that does not derive from ConnectorCheckingForm makes this method throw.
            object[] attrs = this.Connector.GetType().GetCustomAttributes(typeof(ConnectorCheckingFormAttribute), true);
            if (attrs != null && attrs.Length != 0)
            {
                ConnectorCheckingFormAttribute cs = attrs[0] as ConnectorCheckingFormAttribute;
                conCheckForm = Activator.CreateInstance(cs.CheckingFormType) as ConnectorCheckingForm;
                if (conCheckForm == null)
                    throw new Exception("Ошибка создания формы проверки коннектора");
            }
            else
            {
                // Without the attribute, a generic invocation form built on the host's server
                // connector is used.
                conCheckForm = new ExternalMethodInvokationForm(this.Host.Connector);
            }
            // ShowDialog blocks until the user closes the form.
            conCheckForm.Initialize(this.Host.ServerEvents, this.Connector, methods.ToArray(typeof(string)) as string[], this.Host);
            conCheckForm.ShowDialog();
        }
        #region Overrides of EnvObjectManager

        /// <summary>
        /// Возвращает текст Save item
        /// </summary>
        /// <returns></returns>
        protected override string GetSaveItemText()
        {
            return MultiLang.TR.Translate("BLI6DA-2052", "External connections");
        }

        /// <summary>
        /// ишет текст данного объекта для TreeList
        /// </summary>
        /// <returns>Текст узла</returns>
        public override string GetDisplayText()
        {
            // Only an attribute declared on the exact runtime type counts, because inherited
            // attributes are not searched. Example: a type Foo with Id "Main" and no attribute is
            // displayed as "Foo: Main". A ServerOperationConnector is shown without its Id.
            object[] attrs = this.Connector.GetType().GetCustomAttributes(typeof(DisplayTypeNameAttribute), false);
            if (attrs == null || attrs.Length == 0)
            {
                if (!(this.Connector is ServerOperationConnector))
                    return String.Format("{0}: {1}", this.Connector.GetType().Name, this.Connector.Id);
                return this.Connector.GetType().Name;
            }
            DisplayTypeNameAttribute attr = attrs[0] as DisplayTypeNameAttribute;
            if (!(this.Connector is ServerOperationConnector))
                return string.Format("{0}: {1}", attr.DisplayName, this.Connector.Id);
            return attr.DisplayName;
        }

        /// <summary>
        /// Сохраняет конфигурацию внешнего модуля
        /// </summary>
        /// <param name="upload">Синхронизация импорта с сервером</param>
        public override bool Save(bool upload)
        {
            // The state is captured before saving. If an existing connector was disabled, it is
            // disabled again after the save; otherwise the state is simply read again. New
            // connectors skip this step because OnSaved enables them. The save result is returned
            // either way.
            bool doDisable = !this.isNew && (this.state & ConnectorState.Disabled) == ConnectorState.Disabled;
            bool res =  this.Host.SaveConnector(this.Connector, upload);
            if(doDisable)
                DisableConnector();
            else
                UpdateConnectorState();
            return res;
        }

        //открываем помощь для коннекторов - анализируем указанный DisplayTypeNameAttribute
        public void ShowHelp()
        {
            string url = "https://help.vendor.example/support/category:612/";
            // The default help page is used unless the exact type carries a
            // DisplayTypeNameAttribute with a non-empty HelpLink.
            if (Connector != null)
            {
                object[] attrs = Connector.GetType().GetCustomAttributes(typeof(DisplayTypeNameAttribute), false);
                if (attrs != null && attrs.Length != 0)
                {
                    DisplayTypeNameAttribute attr = attrs[0] as DisplayTypeNameAttribute;
                    if (!string.IsNullOrEmpty(attr.HelpLink))
                    {
                        url = attr.HelpLink;
                    }
                }
            }
            DataUtil.OpenPage(url, "");
        }

        /// <summary>
        /// Возвращает имя изображения с учетом состояния коннектора
        /// </summary>
        /// <returns>Имя изображения с учетом состояния коннекторра</returns>
        public override string GetIconName()
        {
            // Uses the same type test as the Run and Stop commands to pick the icon family. New or
            // disabled connectors get the disabled variant.
            if (this.Connector is IConnector && !(this.Connector is ServerOperationConnector)
                && this.Connector.GetType().Name != "EgaisDocsProcessor")
            {
                if (this.isNew || ((this.state & ConnectorState.Disabled) == ConnectorState.Disabled))
                    return "Внешний вызов-disabled";

                return "Внешний вызов-enabled";
            }
            else
            {
                if (this.isNew || ((this.state & ConnectorState.Disabled) == ConnectorState.Disabled))
                    return "plugin-disabled";

                return "plugin-enabled";
            }
        }

        /// <summary>
        /// Устанавливает новое имя для объекта
        /// </summary>
        /// <param name="name">Новое имя</param>
        /// <param name="oldName">Старое имя</param>
        /// <returns>Флаг успешного выполнения операции</returns>
        public override bool SetName(string name, string oldName)
        {
            return base.SetName(name, oldName);
        }

        /// <summary>
        /// Проверяет корректность нового значения (вызывается с клиента после каждого изменения какого-либо 
        /// свойства)
        /// </summary>
        /// <param name="propertyName">Имя свойства</param>
        /// <param name="newValue">Новое значение</param>
        /// <param name="oldValue">Старое значение</param>
        /// <returns>true - если новое значение корректно, в противном случае - false</returns>
        public override bool Validate(string propertyName, object newValue, object oldValue)
        {
            // Only Id is checked; every other property is accepted. An empty Id, or one that is
            // already used among the sibling nodes, shows a balloon and is rejected.
            if (propertyName == "Id")
            {
                string id = newValue as string;
                if (id == null || id == String.Empty)
                {
                    Host.ShowBallon(ObjectNode, MultiLang.TR.Translate("BLJaQw-2261", "The Id cannot be empty!"));
                    return false;
                }
                if (!this.Host.IsUniqueName(Connector, id, "Id", ObjectNode.ParentNode.Nodes))
                {
                    this.Host.ShowBallon(this.ObjectNode, MultiLang.TR.Translate("BLJaQQ-2260", "The Id must be unique!"));
                    return false;
                }
                string oldId = oldValue as string;
                // The old Id's server state is read only when the Id changes from a non-empty
                // value. If that read fails, cstate stays Exists, so no stop is attempted. In
                // either case the host is told about the rename afterwards.
                if (oldId != null && oldId != String.Empty)
                {
                    ConnectorState cstate = ConnectorState.Exists;
                    Cursor.Current = Cursors.WaitCursor;
                    try
                    {
                        cstate = this.Host.Connector.GetConnectorState(oldId);
                    }
                    catch (Exception ex)
                    {
                        Log.Write(ex);
                    }
                    Cursor.Current = Cursors.Default;
                    // Flags are tested individually, so a state combining several flags, for example
                    // Enabled together with Running, also stops the connector.
                    if ((cstate & ConnectorState.Enabled) == ConnectorState.Enabled || (cstate & ConnectorState.Running) == ConnectorState.Running)
                        this.StopConnector();

                    this.Host.ConnectorIdChanging(this.ObjectNode, id, oldId);
                }
            }
            return true;
        }

        public override void OnSaved()
        {
            // The flag is cleared before the state is read, so Save and GetIconName then treat the
            // connector as existing. If the server reports it as disabled, or the state stays at
            // its default, it is enabled right away.
            if (this.isNew)
            {
                this.isNew = false;
                this.UpdateConnectorState();
                if ((this.state & ConnectorState.Disabled) == ConnectorState.Disabled)
                    this.EnableConnector();
            }
            base.OnSaved();
        }

        /// <summary>
        /// Called by the add flow right after construction, before the node is added to the tree.
        /// </summary>
        public void SetIsNew()
        {
            this.isNew = true;
        }

        public override void PropertyChanged(string propertyName, object newValue, object oldValue)
        {
            // Acts only on a OneC_8_Connector whose OneCTypeName changes from one
            // ConnectorTypeName value to a different one. A change from a non-enum old value
            // leaves SerializationType as it was.
            Alnotor.Connectivity.OneC.OneC_8_Connector conn = Connector as Alnotor.Connectivity.OneC.OneC_8_Connector;
            if (conn != null)
                if (propertyName == "OneCTypeName" && newValue is Alnotor.Connectivity.OneC.OneC_8_Connector.ConnectorTypeName)
                {
                    Alnotor.Connectivity.OneC.OneC_8_Connector.ConnectorTypeName curClientName = (Alnotor.Connectivity.OneC.OneC_8_Connector.ConnectorTypeName)newValue;
                    if (oldValue is Alnotor.Connectivity.OneC.OneC_8_Connector.ConnectorTypeName)
                    {
                        Alnotor.Connectivity.OneC.OneC_8_Connector.ConnectorTypeName olClientName = (Alnotor.Connectivity.OneC.OneC_8_Connector.ConnectorTypeName)oldValue;
                        if (curClientName != olClientName)
                        {
                            // Another client type: the 1C side names the serialization again (115's connector has
                            // no thin client and no binary or native kinds).
                            conn.SerializationType = SerializationType.Auto;
                        }
                    }
                }
        }
        #endregion
    }
}
