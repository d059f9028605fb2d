/*
 * Makes the move of a table from the screen tables list to the device tables list reversible. It
 * mirrors the opposite move: the constructor records the screen-list parent and index that Undo
 * restores. Undo first records the device-list parent manager and position, and Redo reuses them,
 * so Redo depends on a prior Undo.
 */
using System;
using DevExpress.XtraTreeList.Nodes;

namespace Alnotor.Warehouse.Design
{
    /// <summary>
    /// Отмена/Возврат перемещения таблицы из списка таблиц на экране в список таблиц для ТСД
    /// </summary>
    public class MoveTableFromEnvTablesToDocTablesUndoRedo : UndoRedoBase
    {
        DocumentTableInfo sourceTable;
        TableManager sourceObjMngr;
        EnvTablesManager targetObjMngr;
        int index;

        EnvironmentHost host;
        TablesManager tablesManager;
        int redoIndex;

        /// <summary>
        /// The table must still be in the screen list here, because the parent and index read now
        /// are the Undo target.
        /// </summary>
        internal MoveTableFromEnvTablesToDocTablesUndoRedo(EnvironmentHost host, DocumentTableInfo sourceTable)
        {
            TreeListNode node = host.GetView(sourceTable);
            this.sourceTable = sourceTable;
            targetObjMngr = host.GetManager(node.ParentNode) as EnvTablesManager;
            this.host = host;
            this.index = node.ParentNode.Nodes.IndexOf(node);
        }

        public override void Redo()
        {
            EnvTableManager envTableManager = host.GetManager(sourceTable) as EnvTableManager;

            host.MoveTableFromEnvTablesToDocTables(sourceTable, envTableManager, tablesManager, redoIndex);
        }

        public override void Undo()
        {
            TableManager tableManager = host.GetManager(sourceTable) as TableManager;

            // The device-list parent and the index are captured before the move back, because
            // afterwards the table no longer has a node there.
            tablesManager = host.GetManager(tableManager.ObjectNode.ParentNode) as TablesManager;
            TreeListNode node = tableManager.ObjectNode.ParentNode;
            redoIndex = node.Nodes.IndexOf(tableManager.ObjectNode);

            host.MoveTableFromDocTablesToEnvTables(sourceTable, tableManager, targetObjMngr, index);
        }
    }
}
