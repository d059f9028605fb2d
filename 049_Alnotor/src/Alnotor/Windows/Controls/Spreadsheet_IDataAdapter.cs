/*
 * Contract through which a Spreadsheet reaches its data; most members take the spreadsheet with
 * row and column indexes to read, set, clear, validate and color cells, alongside whole-content
 * rebuild, update and refresh calls and a Changed event.
 */
using System;
using System.Windows.Media;

namespace Alnotor.Windows.Controls
{
    public interface Spreadsheet_IDataAdapter
    {
        void RebuildContent(Spreadsheet spreadsheet);
        void Update(Spreadsheet spreadsheet);
        void Refresh(Spreadsheet spreadsheet);

        object GetDataAt(Spreadsheet spreadsheet, int rowIndex, int columnIndex);

        bool CanSetDataAt(Spreadsheet spreadsheet, int rowIndex, int columnIndex);
        void SetDataAt(Spreadsheet spreadsheet, int rowIndex, int columnIndex, object value);

        void ClearDataAt(Spreadsheet spreadsheet, int rowIndex, int columnIndex);
        bool ClearRow(Spreadsheet spreadsheet, int rowIndex);

        object GetRow(Spreadsheet spreadsheet, int rowIndex);

        Brush GetForeground(Spreadsheet spreadsheet, int rowIndex, int columnIndex,
            Brush defaultColumnBrush);

        bool Validate(Spreadsheet spreadsheet, int rowIndex, int columnIndex, object value);

        /// <summary>
        /// Unlike the other members, this receives no spreadsheet, only arrays of row and column
        /// indexes.
        /// </summary>
        void BeforePasteRange(int[] rowIndexes,int[] columnIndexes);
        event EventHandler Changed;
    }
}
