/*
 * Implements the update session for XML-format tables by editing an in-memory DocumentTable and
 * handing it to the support object at the end. BeginUpdate starts from an empty table when
 * overwriting, otherwise from the stored table. Uploads replace the row with the same uid, or, for
 * a row without one, the first row matching on a key index field, whose uid is reused. Updates
 * copy field values onto the matched row. Any failure discards the working table, and EndUpdate
 * stamps a new version, saves and notifies.
 */
using System;
using System.Linq;
using System.IO;
using System.Runtime.InteropServices;
using MultiLang;

namespace Alnotor.Warehouse
{
    [ComVisible(false)]
    public class TableExchangeFileCoreXml: TableExchangeFileCore
    {
        /// <summary>
        /// Working copy; non-null exactly while a session is open.
        /// </summary>
        DocumentTable _uploadTable;
        bool _updateVersion = false;

        public TableExchangeFileCoreXml(DocumentTableInfo tableInfo, ITableExchangeFileCoreSupport support) : base(tableInfo, support)
        {
            
        }

        /// <summary>
        /// No check for an open session here: a second call replaces the working table and drops
        /// its staged changes.
        /// </summary>
        public override void BeginUpdate(bool overwrite)
        {
            if (overwrite)
            {
                _uploadTable = new DocumentTable();
                _uploadTable.Name = _tableInfo.Name;
                _updateVersion = false;
            }
            else
            {
                // first look version file name (normal name with _temp)
                string normalFileName = _support.GetTableFileName(_tableInfo);
                _updateVersion = File.Exists(normalFileName);
                _uploadTable = _support.GetObject(_tableInfo);
                // A missing stored table starts the session with an empty one named after the
                // table.
                if (_uploadTable == null)
                {
                    _uploadTable = new DocumentTable();
                    _uploadTable.Name = _tableInfo.Name;
                }
            }
        }

        /// <summary>
        /// Throws without a session. The working table is cleared in the finally block, so the
        /// session ends even when saving or notifying fails.
        /// </summary>
        public override void EndUpdate()
        {
            if (_uploadTable == null)
                throw new Exception(TABLE_UPDATE_NOTSTARTED);

            try
            {
                if (_uploadTable != null)
                {
                    _uploadTable.NewVersion();
                    _support.SaveObject(_uploadTable, _tableInfo);                        
                }
                _support.EndUpdateFile(_uploadTable, _tableInfo);
            }
            finally
            {
                _uploadTable = null;
            }
        }

        public override void ResetUpdate()
        {
            _uploadTable = null;
        }

        /// <summary>
        /// Each row replaces an earlier one. A row with a uid removes the first row with that uid.
        /// A row without one removes the first row matching on any key index field and takes over
        /// its uid, or gets a fresh guid when nothing matches. A null row or any other error
        /// discards the whole working table.
        /// </summary>
        public override void UploadRows(RowCollection rows)
        {
            try
            {
                if (_uploadTable == null)
                    throw new Exception(TABLE_UPDATE_NOTSTARTED);

                foreach (Row row in rows)
                {
                    if (row == null)
                        throw new Exception(TR.Translate("AZA6Vw-81", "The table row must not be null."));
                    if (String.IsNullOrEmpty(row.Uid))
                    {
                        string foundUID = _removeRowFromTableByIndexFields(row);
                        if (String.IsNullOrEmpty(foundUID))
                            row.CreateGuid();
                        else
                            row.InternalSetUid(foundUID); // we try to remove rows that need to be replaced and reuse the row id if it helps
                    }
                    else
                        _removeRowFromTable(row.Uid);
                    _uploadTable.Rows.Add(row);
                }
            }
            catch
            {
                _uploadTable = null;
                throw;
            }
        }

        /// <summary>
        /// Same replacement logic as UploadRows.
        /// </summary>
        public override void UploadWithUpdateRows(RowCollection rows)
        {
            try
            {
                if (_uploadTable == null)
                    throw new Exception(TABLE_UPDATE_NOTSTARTED);

                foreach (Row row in rows)
                {
                    if (row == null)
                        throw new Exception(TR.Translate("AZA6Vw-81", "The table row must not be null."));
                    if (String.IsNullOrEmpty(row.Uid))
                    {
                        string foundUID = _removeRowFromTableByIndexFields(row);
                        if (String.IsNullOrEmpty(foundUID))
                            row.CreateGuid();
                        else
                            row.InternalSetUid(foundUID); // we try to remove rows that need to be replaced and reuse the row id if it helps
                    }
                    else
                        _removeRowFromTable(row.Uid);
                    _uploadTable.Rows.Add(row);
                }
            }
            catch
            {
                _uploadTable = null;
                throw;
            }
        }

        /// <summary>
        /// Removes by uid exactly like RemoveRows; an unknown uid is skipped.
        /// </summary>
        public override void RemoveRowsByKey(string[] uids)
        {
            if (uids.Length == 0)
                return;
            try
            {
                if (_uploadTable == null)
                    throw new Exception(TABLE_UPDATE_NOTSTARTED);

                foreach (string rowuid in uids)
                {
                    _removeRowFromTable(rowuid);
                }
            }
            catch
            {
                _uploadTable = null;
                throw;
            }
        }

        public override void RemoveRows(string[] rowUids)
        {
            if (rowUids.Length == 0)
                return;
            try
            {
                if (_uploadTable == null)
                    throw new Exception(TABLE_UPDATE_NOTSTARTED);

                foreach (string rowuid in rowUids)
                {
                    _removeRowFromTable(rowuid);
                }
            }
            catch
            {
                _uploadTable = null;
                throw;
            }
        }

        /// <summary>
        /// Rows that match nothing are ignored, so an update never adds rows.
        /// </summary>
        public override void UpdateRows(RowCollection rows)
        {
            if (rows.Count <= 0)
                return;
            try
            {
                if (_uploadTable == null)
                    throw new Exception(TABLE_UPDATE_NOTSTARTED);
                foreach (Row row in rows)
                {
                    _updateRowFromTable(row);
                }
            }
            catch
            {
                _uploadTable = null;
                throw;
            }
        }

        #region support functions        

        /// <summary>
        /// A row matches when any single key index field is equal, not all of them: with key fields
        /// A and B, an existing row equal only on A matches. Removes the first match and returns
        /// its uid, or returns null when none matches.
        /// </summary>
        private string _removeRowFromTableByIndexFields(Row row)
        {
            if (_uploadTable == null)
                return null;
            if (_tableInfo == null)
                return null;
            for (int i = 0; i < _uploadTable.Rows.Count; i++)
                foreach (FieldInfo fi in _tableInfo.Fields)
                    if (fi.IsSQLKeyIndex)
                        if (Convertion.ToBoolean(GenericMath.Default.Equals(_uploadTable.Rows[i].GetField(fi.FieldName), row.GetField(fi.FieldName))))
                        {
                            string uid = _uploadTable.Rows[i].Uid;
                            _uploadTable.Rows.RemoveAt(i);
                            return uid;
                        }
            return null;
        }

        /// <summary>
        /// Same matching rule as above, but leaves the row in place.
        /// </summary>
        private Row _findRowFromTableByIndexFields(Row row)
        {
            if (_uploadTable == null)
                return null;
            if (_tableInfo == null)
                return null;
            for (int i = 0; i < _uploadTable.Rows.Count; i++)
                foreach (FieldInfo fi in _tableInfo.Fields)
                    if (fi.IsSQLKeyIndex)
                        if (Convertion.ToBoolean(GenericMath.Default.Equals(_uploadTable.Rows[i].GetField(fi.FieldName), row.GetField(fi.FieldName))))
                            return _uploadTable.Rows[i];
            return null;
        }

        private bool _removeRowFromTable(string rowuid)
        {
            if (_uploadTable == null)
                return false;
            for (int i = 0; i < _uploadTable.Rows.Count; i++)
                if (_uploadTable.Rows[i].Uid == rowuid)
                {
                    _uploadTable.Rows.RemoveAt(i);
                    return true;
                }
            return false;
        }

        /// <summary>
        /// An incoming uid selects the target by uid only; key index fields are used only when the
        /// incoming row has no uid.
        /// </summary>
        private void _updateRowFromTable(Row row)
        {
            if (_uploadTable == null)
                return;

            // this version should work also if append all other - Where by Index Fields
            if (!String.IsNullOrEmpty(row.Uid))
            {
                foreach (Row r in _uploadTable.Rows)
                {
                    if (r.Uid == row.Uid)
                    {
                        _copyRow(row, r);
                        break;
                    }
                }
            }
            else
            {
                Row r = _findRowFromTableByIndexFields(row);
                if (r != null)
                {
                    _copyRow(row, r);
                }
            }
        }

        /// <summary>
        /// Copies only the fields present on the source row; other fields of the target keep their
        /// values.
        /// </summary>
        private void _copyRow(Row srcRow, Row destRow)
        {
            foreach (FieldValue fv in srcRow.Fields)
            {
                destRow.SetField(fv.FieldName, fv.Value);
            }
        }        

        #endregion
    }
}
