/*
 * Exchanges data with the first sheet of an .xls file one row at a time through NativeExcel, as
 * lists of AddressValueItem whose addresses have the form "row-column". InitExchange must run
 * first. For reading it opens the file and takes the used range as bounds, for writing it creates
 * a new workbook, and it refuses a two-way exchange. RetrieveData returns the row at the cursor or
 * a single cell, SendData writes items at their addresses or on the cursor row, and both share the
 * cursor currentRow. CloseExchange saves the workbook only when writing.
 */
using System;
using System.Collections;
using Alnotor.Warehouse;
using NativeExcel;

namespace Alnotor.ZalvaVik
{
    /// <summary>
    /// Основан на NativeExcel.
    /// Читает/записывает построчно в формате "адрес, значение" где адрес вида "строка-столбец"
    /// </summary>
    public class ExcelDataProvider : FileBasedDataProviderBase
    {
        NativeExcel.IWorkbook excelBook;

        NativeExcel.IWorksheet worksheet = null;
        /// <summary>
        /// Bounds are half-open (lastRow and lastColumn are one past the used range), and -1 means
        /// unset. After a write-mode init lastRow and lastColumn stay -1, so RetrieveData returns
        /// null there.
        /// </summary>
        int startColumn = 0;
        int startRow = 0;
        int lastColumn = 0;
        int lastRow = 0;
        /// <summary>
        /// Текущая строка документа
        /// </summary>
        int currentRow = 0;

        public ExcelDataProvider()
            : base()
        {
            Id = "xls";
        }
        /// <summary>
        /// Moves the cursor to a 1-based row. Zero or negative values, the default included, leave
        /// it unchanged.
        /// </summary>
        public void SetCurrentRow(int rowIndex = 0)
        {
            if (rowIndex > 0)
                currentRow = rowIndex;
        }


        public override bool InitExchange(string initializationString, ExchangeDirection direction)
        {
            base.InitExchange(initializationString, direction);

            if (IsInited)
            {
                // Reading and writing the same sheet at once is refused by marking the exchange as
                // not initialised.
                if (direction != ExchangeDirection.Both)
                {
                    try
                    {
                        startColumn = -1;
                        startRow = -1;
                        lastColumn = -1;
                        lastRow = -1;
                        currentRow = -1;
                        // From opens the existing file at Filename. To starts an empty workbook
                        // with a newly added sheet that CloseExchange later saves to Filename.
                        excelBook = (direction == ExchangeDirection.From) ?
                                    NativeExcel.Factory.OpenWorkbook(this.Filename)
                                    : NativeExcel.Factory.CreateWorkbook();
                        worksheet = (direction == ExchangeDirection.From) ?
                                    excelBook.Worksheets[1]
                                    : excelBook.Worksheets.Add();

                        if (direction == ExchangeDirection.From)
                        {
                            IRange r = worksheet.UsedRange;
                            startColumn = r.Column;
                            startRow = r.Row;
                            lastColumn = r.Column + r.Columns.Count;
                            lastRow = r.Row + r.Rows.Count;
                            currentRow = startRow;
                        }
                        else
                        {
                            startColumn = 1;
                            startRow = 1;
                        }
                        // The cursor starts at the first used row when reading and at row 1 when
                        // writing.
                        currentRow = startRow;
                    }
                    catch (Exception)
                    {
                        // Any failure while opening or reading the workbook becomes IsInited
                        // false, which InitExchange then returns.
                        IsInited = false;
                    }
                }
                else
                    IsInited = false; //can't simulataneously import and export to one worksheet
            }
            return IsInited;
        }

        public override bool ResetExchange()
        {
            bool result = false;
            // Once the base reset succeeds, the workbook is reopened or recreated with the same
            // Filename and Direction. The read cursor goes back to the first row, and an unsaved
            // write workbook is replaced by a fresh one.
            result = base.ResetExchange();
            if (result)
            {
                result = InitExchange(this.Filename, this.Direction);
            }
            return result;
        }

        public override void CloseExchange()
        {
            // Only an export writes the file. Worksheet and workbook are released after the base
            // close, so any further call needs a new InitExchange.
            if ((Direction == ExchangeDirection.To) && (excelBook != null))
            {
                excelBook.SaveAs(this.Filename);
            }
            base.CloseExchange();

            worksheet = null;
            excelBook = null;
        }

        public override object RetrieveData(params object[] parameters)
        {
            ArrayList alResult = null;
            bool extractPositions = true;
            string rowInfo = string.Empty;
            // parameters[0] (bool) chooses whether empty cells are returned too, and parameters[1]
            // (string) gives an address. These casts run before the try, so wrong types throw to
            // the caller.
            if ((parameters != null) && (parameters.Length > 0))
            {
                extractPositions = (bool)parameters[0];
                if (parameters.Length > 1)
                    rowInfo = (string)parameters[1];
            }

            try
            {
                if (string.IsNullOrEmpty(rowInfo))
                {
                    // Without an address the whole row at the cursor is returned and the cursor
                    // advances. On row 3 of a sheet using columns 1..3 the items are "3-1", "3-2"
                    // and "3-3". Past the last row the result is null.
                    if ((startRow != -1) && (startColumn != -1) && (lastRow != -1) && (lastColumn != -1)
                       && (currentRow < lastRow))
                    {
                        alResult = new ArrayList();
                        for (int currentColumn = startColumn; currentColumn < lastColumn; currentColumn++)
                        {
                            IRange r = worksheet.Cells[currentRow, currentColumn];
                            if (extractPositions || (r.Value != null))
                                alResult.Add(new AddressValueItem(string.Format("{0}-{1}", r.Row, r.Column), r.Value));
                        }
                        currentRow++;
                    }
                }
                else
                {
                    // With an address the cursor does not move. "5-2" reads row 5, column 2. A
                    // single number is taken as a column of the cursor row, so "7" reads column 7
                    // of currentRow. A part that does not parse becomes 0 through TryParse and
                    // fails the bounds check.
                    string[] offsets = rowInfo.Split('-'); //row-column
                    if ((offsets != null) && (offsets.Length > 0))
                    {
                        int row = -1;
                        int.TryParse(offsets[0], out row);
                        int column = -1;
                        column = row;
                        if (offsets.Length > 1)
                        {
                            int.TryParse(offsets[1], out column);
                        }
                        else
                        {
                            row = currentRow;
                        }
                        if ((column >= startColumn) && (row >= startRow) && (column <= lastColumn) && (row <= lastRow))
                        {
                            alResult = new ArrayList();
                            IRange r = worksheet.Cells[row, column];
                            if (!extractPositions
                                && (r.Value == null))
                            {
                                // An empty cell gives null unless empty positions were requested.
                                // The returned item keeps the address text exactly as it was
                                // passed in.
                                alResult = null;
                            }
                            if (alResult != null)
                            {
                                alResult.Add(new AddressValueItem(rowInfo, r.Value));
                            }
                        }
                        else
                        {
                            alResult = null;
                        }
                    }
                }

            }
            catch (Exception)
            {
                // Any error while reading gives null, the same result as running out of rows.
                alResult = null;
            }

            return alResult;
        }


        /// <summary>
        /// Извлечь номер столбца из адреса в формате 'строка-столбец'
        /// </summary>
        /// <param name="address"></param>
        /// <param name="separator"></param>
        /// <returns></returns>
        private int ExtractColumn(string address, char separator = '-')
        {
            return Extract(address, 1, separator);
        }

        /// <summary>
        /// Извлечь координату из адреса в формате 'строка-столбец'
        /// </summary>
        /// <param name="address"></param>
        /// <param name="index"></param>
        /// <param name="separator"></param>
        /// <returns></returns>
        private int Extract(string address, int index, char separator = '-')
        {
            int result = -1;
            // A missing or unparsable part gives -1, so a missing row or column falls back to a
            // default in SendData.
            if (!string.IsNullOrEmpty(address))
            {
                // "12-3" gives 12 for index 0 and 3 for index 1, while "12" gives -1 for index 1
                // because it has only one part.
                string[] offsets = address.Split(separator);
                if ((offsets.Length > index)
                    && (!int.TryParse(offsets[index], out result)))
                {
                    result = -1;
                }
            }
            return result;
        }

        /// <summary>
        /// Извлечь номер строки из адреса в формате 'строка-столбец'
        /// </summary>
        /// <param name="address"></param>
        /// <param name="separator"></param>
        /// <returns></returns>
        private int ExtractRow(string address, char separator = '-')
        {
            return Extract(address, 0, separator);
        }

        /// <summary>
        /// Отправить данные.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public override bool SendData(object data, params object[] parameters)
        {
            try
            {
                // parameters[0] says whether the cursor advances after writing (default true).
                // parameters[1] replaces the row used for items without a row (default the
                // cursor).
                bool newRecord = true;
                int initRow = currentRow;
                if ((parameters != null) && (parameters.Length > 0))
                {
                    newRecord = (bool)parameters[0];
                    if (parameters.Length > 1)
                        initRow = (int)parameters[1];
                }
                // Data that is not an ArrayList gives false. An element that is not an
                // AddressValueItem also gives false through the catch, and the cells written
                // before it stay written.
                ArrayList rows = data as ArrayList;
                if (rows != null)
                {
                    // Items without a usable column are placed by their position in the list,
                    // starting at column 1, and the position counter grows for every item. With
                    // items "", "5-7" and "", the first and third go to columns 1 and 3 of the
                    // default row and the second to row 5, column 7.
                    int defColumn = 1;
                    foreach (AddressValueItem src in rows)
                    {
                        int column = ExtractColumn(src.Address, '-');
                        if (column < 1)
                            column = defColumn;
                        int row = ExtractRow(src.Address, '-');
                        if (row < 1)
                            row = initRow;
                        if ((column > 0) && (row > 0))
                            worksheet.Cells[row, column].Value = src.Value;
                        defColumn++;
                    }
                    if (newRecord)
                    {
                        currentRow++;
                    }

                    return true;
                }
            }
            catch (Exception) { }

            return false;
        }
    }
}
