using System;
using System.Reflection;
using DevExpress.XtraTreeList.Nodes;

namespace Alnotor.Warehouse.Design
{
    /// <summary>
    /// Класс, управляющий внешними модулями
    /// </summary>
    internal abstract class ExternalModulesManagerBase : EnvObjectManager
    {
        /// <summary>
        /// Создаёт внешние вызовы внешний модуль
        /// </summary>
        /// <param name="obj">Список внешних вызов, либо список внешних модулей</param>
        /// <param name="host">Хост для всех объектов</param>
        public ExternalModulesManagerBase(object obj, EnvironmentHost host) : base(obj, host)
        {
        }

        /// <summary>
        /// Auto-property with only a getter and no initializer, so in this base class it always
        /// returns null; subclasses override it.
        /// </summary>
        public virtual Alnotor.Warehouse.ServerEvents Connectors
        {
            get;
        }
    }

    /// <summary>
    /// Класс, управляющий внешними модулями
    /// </summary>
    internal class ConnectorsManager : ExternalModulesManagerBase
    {
        private Alnotor.Warehouse.ServerEvents serverEvents;

        /// <summary>
        /// The base object is the connector list, while the whole ServerEvents is kept for the
        /// Connectors property.
        /// </summary>
        public ConnectorsManager(Alnotor.Warehouse.ServerEvents serverEvents, EnvironmentHost host) : base(serverEvents.ConnectivityManager.Connectors, host)
        {
            this.serverEvents = serverEvents;
        }

        /// <summary>
        /// Возвращает external connectors
        /// </summary>
        public override Alnotor.Warehouse.ServerEvents Connectors
        {
            get { return this.serverEvents; }
        }

        #region Overrides of ExternalModulesManager

        /// <summary>
        /// Возвращает имя этого типа объектов в ед. числе с учёом местоимения
        /// </summary>
        /// <returns>Имя типа объектов в ед. числе: connection</returns>
        protected override string GetAddText()
        {
            return MultiLang.TR.Translate("BLI6FA-2053", "external connection...");
        }

        #endregion

        #region Overrides of EnvObjectManager

        public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
        {
            if (contextItem == this)
            {
                commands.Add(Commands.Add);
                if (this.Host.ConnectedToServer)
                    commands.Add(Commands.SaveItem);
            }
            base.CollectCommands(commands, contextItem);
        }

        /// <summary>
        /// Выполняет одну из команд
        /// </summary>
        /// <param name="command">Выполняемая команда</param>
        /// <returns>Успешно ли была выполнена команда</returns>
        public override bool ExecuteCommand(Command command, IObjectManager contextItem)
        {
            if (command == Commands.Add)
            {
                this.AddConnector();
                return true;
            }
            return base.ExecuteCommand(command, contextItem);
        }

        #endregion

        /// <summary>
        /// Добавляет внешний модуль
        /// </summary>
        private void AddConnector()
        {
            Alnotor.Connectivity.IConnector connector = NewConnectorForm.AddConnector(this); 
            if (connector != null)
            {
                // For 1C connectors in remote server mode, known setup problems are fixed before
                // the node is created.
                if (connector is Alnotor.Connectivity.OneC.OneC_8_Connector || connector is Alnotor.Connectivity.OneC.V77.OneC_77_Connector)
                    if (DocumentTypeOrOperationsProjectFolderService.CheckRemoteServerMode(this.Host))
                        OneCConnectorProblem.FixProblems();
                // A fresh Id is given before the manager is built, so the node is created already
                // unique among its siblings.
                SetNewId(connector);
                // A new connector is not yet on the server; SetIsNew makes the first save enable
                // it.
                ConnectorManager cm = new ConnectorManager(connector, this.Host, false);
                cm.SetIsNew();
                TreeListNode item = this.Host.AddNode(cm, this.ObjectNode);
                // Recorded as a paste so that undo removes the added node.
                this.Host.TreeList.undoRedo.AddPaste(this.Host, item);
                this.Host.SelectNewNode(item);
            }
        }

        /// <summary>
        /// Any failure is swallowed and the method returns false; it returns true once the Id has been set.
        /// </summary>
        private bool SetNewId(Alnotor.Connectivity.IConnector cnctr)
        {
            try
            {
                PropertyInfo prp =  cnctr.GetType().GetProperty("Id");
                if (prp!=null && prp.CanWrite)
                {
                    string nameid = this.Host.FindNewName(cnctr.GetType().Name, "Id", this.ObjectNode.Nodes);
                    // The new Id is derived from the type name and is unique among the child
                    // nodes.
                    prp.SetValue(cnctr, nameid, null);
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Вставляет внешний модуль
        /// </summary>
        /// <param name="connector">Вставляемый внешний модуль</param>
        /// <returns>Узел для добавленного объекта</returns>
        private TreeListNode PasteConnector(Alnotor.Connectivity.IConnector connector)
        {
            if (!this.Host.IsUniqueName(connector, connector.Id, "Id", this.ObjectNode.Nodes))
            {
                // If no new Id can be given, a pasted connector whose Id clashes is dropped
                // with a null result.
                if (!SetNewId(connector))
                    return null; 
            }
            // Pasted connectors are not marked new, so their first save does not enable them.
            ConnectorManager cm = new ConnectorManager(connector, this.Host, false);
            return this.Host.AddNode(cm, this.ObjectNode);
        }

        /// <summary>
        /// Вставляет указанный объект
        /// </summary>
        /// <param name="obj">Вставляемый объект</param>
        /// <returns>Узел для вставленного объекта</returns>
        public override TreeListNode PasteItem(object obj)
        {
            Alnotor.Connectivity.IConnector c = obj as Alnotor.Connectivity.IConnector;
            if (c != null)
                return this.PasteConnector(c);
            return base.PasteItem(obj);
        }

        /// <summary>
        /// Удаляет внешний модуль
        /// </summary>
        /// <param name = "om"> Менеджер удаляемого внешнего модуля</param>
        private void RemoveConnector(ConnectorManager om)
        {
            this.Host.RemoveNode(om);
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

        #endregion

        /// <summary>
        /// возвращает текст данного объекта для TreeList
        /// </summary>
        /// <returns>Текст узла</returns>
        public override string GetDisplayText()
        {
            return MultiLang.TR.Translate("BLI6DA-2052", "External connections");
        }

        /// <summary>
        /// Задает иконку для типа TreeListNode отображения элемента
        /// </summary>
        /// <returns>Имя изображения</returns>
        public override string GetIconName()
        {
            return "Внешние вызовы";
        }

        /// <summary>
        /// Сохраняет настройку серверных событий
        /// </summary>
        /// <param name="upload">Синхронизация импорта с сервером</param>
        public override bool Save(bool upload)
        {
            // OnItemSaved is raised only when the save of the server events succeeded.
            bool res = this.Host.SaveServerEvents(upload);
            if (res)
                this.Host.OnItemSaved(this.Object);
            return res;
        }
    }
}
