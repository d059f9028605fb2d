/*
 * Makes the move of a table from the device tables list to the screen tables list reversible. The
 * constructor records the table's parent manager and position in the device list. Undo puts the
 * table back there and first records where it sat among the screen tables. Redo moves it again to
 * that recorded node and index, so Redo works only after an Undo has run.
 */
using System;
using DevExpress.XtraTreeList.Nodes;

namespace Alnotor.Warehouse.Design
{
    /// <summary>
    /// Отмена/Возврат перемещения таблицы из списка таблиц для ТСД в список таблиц на экране
    /// </summary>
    public class MoveTableFromDocTablesToEnvTablesUndoRedo : UndoRedoBase
    {
        DocumentTableInfo sourceTable;
        TablesManager targetObjMngr;
        EnvTableManager sourceObjMngr;
        int index;

        EnvironmentHost host;
        EnvTablesManager envTablesManager;
        TreeListNode envTablesNode;
        int redoIndex;

        /// <summary>
        /// The table must still be in the device list here, because the parent and index read now
        /// are where Undo returns it.
        /// </summary>
        internal MoveTableFromDocTablesToEnvTablesUndoRedo(EnvironmentHost host, DocumentTableInfo sourceTable)
        {
            TreeListNode node = host.GetView(sourceTable);
            this.sourceTable = sourceTable;
            targetObjMngr = host.GetManager(node.ParentNode) as TablesManager;
            this.host = host;
            this.index = node.ParentNode.Nodes.IndexOf(node);
        }

        public override void Redo()
        {
            TableManager tableManager = host.GetManager(sourceTable) as TableManager;

            envTablesManager = host.GetManager(envTablesNode) as EnvTablesManager;

            host.MoveTableFromDocTablesToEnvTables(sourceTable, tableManager, envTablesManager, redoIndex);
        }

        public override void Undo()
        {
            EnvTableManager envTableManager = host.GetManager(sourceTable) as EnvTableManager;

            TreeListNode node = envTableManager.ObjectNode.ParentNode;
            envTablesNode = node;
            // Saved for Redo, so the table returns to this same screen-list position.
            redoIndex = node.Nodes.IndexOf(envTableManager.ObjectNode);

            host.MoveTableFromEnvTablesToDocTables(sourceTable, envTableManager, targetObjMngr, index);
        }
    }
}
