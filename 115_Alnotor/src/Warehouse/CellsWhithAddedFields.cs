/*
 * Strips the bookkeeping fields OriginalIndex, ROWID, OldId and IdForKey from a cell when
 * constructed and keeps them, so RestoreCell can append them again if an upload fails.
 */
using System.Collections.Generic;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Класс, необходимый для отмены удаления служебных полей OriginalIndex, ROWID, OldId и IdForKey при неудачной выгрузке
    /// </summary>
    internal class CellsWhithAddedFields
    {
        private Cell cell;
        private List<FieldValue> list = new List<FieldValue>();
        internal CellsWhithAddedFields(Cell cell)
        {
            this.cell = cell;
            foreach (var cf in cell.Fields)
            {
                if (cf.FieldName == "OriginalIndex" || cf.FieldName == "ROWID" ||
                    cf.FieldName == "OldId" || cf.FieldName == "IdForKey")
                    list.Add(cf);
            }
            // Removal runs in a second loop, so Fields is not changed while it is being
            // enumerated.
            foreach (var cf in list)
                cell.Fields.Remove(cf);
        }

        internal void RestoreCell()
        {
            foreach (var cf in list)
                cell.Fields.Add(cf);
        }
    }
}
