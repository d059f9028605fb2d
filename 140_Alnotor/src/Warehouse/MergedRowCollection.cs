/*
 * Presents two row collections as one read-only collection, with the first collection's rows
 * followed by the second's. Indexes, counts and lookups are computed from the two parts on each
 * call, so later changes to either part are reflected. Queries search the first part and then the
 * second, or combine both parts' results through HybridTable.MergeResults. Adding or removing rows
 * throws. Disposing the merge disposes both parts.
 */
using System;
using System.Collections;

using Alnotor.Parsing;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Коллекция строк документа, объединенная из нескольких таблиц
    /// </summary>
    public class MergedRowCollection : RowCollection, IQueryable, IDisposable
    {
        /// <summary>
        /// These are the caller's collections, not copies; the merge owns them from here on, since
        /// Dispose disposes both.
        /// </summary>
        RowCollection _first;
        RowCollection _second;

        public MergedRowCollection(RowCollection first, RowCollection second)
        {
            if (first == null)
                throw new ArgumentNullException("first");
            if (second == null)
                throw new ArgumentNullException("second");

            _first = first;
            _second = second;
        }

        #region IQueryable interface implementation

        public override object SelectLine(ILocalScope localScope, DocumentQuery dq)
        {
            object res = null;

            // A single row is looked up in the first part, and the second part is searched only
            // when nothing is found there.
            if (_first != null)
                res = (_first as IQueryable).SelectLine(localScope, dq);
            else
                res = dq.SelectLine(_first, localScope);

            if (res == null)
            {
                if (_second != null)
                    res = (_second as IQueryable).SelectLine(localScope, dq);
                else
                    res = dq.SelectLine(_second, localScope);
            }

            return res;
        }

        public override ICollection SelectLines(ILocalScope localScope, DocumentQuery dq)
        {
            ICollection resFirst = null;
            ICollection resSecond = null;

            if (_first != null)
                resFirst = (_first as IQueryable).SelectLines(localScope, dq);
            else
                resFirst = dq.SelectLines(_first, localScope);

            if (_second != null)
                resSecond = (_second as IQueryable).SelectLines(localScope, dq);
            else
                resSecond = dq.SelectLines(_second, localScope);

            // When both parts return non-empty RowCollections, the result is itself a new
            // MergedRowCollection.
            return HybridTable.MergeResults(resFirst, resSecond);
        }

        public override int DeleteLines(ILocalScope localScope, DocumentQuery dq)
        {
            int resFirst = 0;
            int resSecond = 0;

            if (_first != null)
                resFirst = (_first as IQueryable).DeleteLines(localScope, dq);
            else
                resFirst = dq.DeleteLines(_first, localScope);

            if (_second != null)
                resSecond = (_second as IQueryable).DeleteLines(localScope, dq);
            else
                resSecond = dq.DeleteLines(_second, localScope);

            // Returns the total of rows deleted from both parts; the query always runs against
            // both.
            return resFirst + resSecond;
        }

        #endregion

        #region AbstractCollection Members

        public override int Count
        {
            get
            {
                return _first.Count + _second.Count;
            }
        }

        /// <summary>
        /// Indexes run through the first part and then continue into the second. With 3 rows in the
        /// first part and 2 in the second, index 3 maps to second[0], index 4 to second[1], and
        /// index 5 throws.
        /// </summary>
        protected override Row GetAt(int index)
        {
            if (index < 0)
                throw new ArgumentException("index < 0");
            if (index < _first.Count)
                return _first[index] as Row;
            if (index < _first.Count + _second.Count)
                return _second[index - _first.Count] as Row;
            throw new ArgumentException("index >= Count");
        }

        public override int Add(Row row)
        {
            throw new NotImplementedException(LR.Get("MergedRowCollection does not implement the Add method."));
        }

        public override void Remove(Row row)
        {
            throw new NotImplementedException(LR.Get("MergedRowCollection does not implement the Remove method."));
        }

        /// <summary>
        /// Overrides GetEnumerator.
        /// </summary>
        /// <returns></returns>
        public override IEnumerator GetEnumerator()
        {
            return new MergedRowCollectionEnumerator(this);
        }

        #endregion

        #region CollectionBase Members

        public override bool Contains(Row row)
        {
            return _first.Contains(row) || _second.Contains(row);
        }

        public override int IndexOf(Row row)
        {
            int index = _first.IndexOf(row);
            if (index != -1)
                return index;
            // A position found in the second part is shifted by the first part's count: with 3
            // rows in the first part, second-part index 1 gives 4. -1 still means not found.
            index = _second.IndexOf(row);
            if (index != -1)
                index += _first.Count;
            return index;
        }

        #endregion

        #region IFindable interface implementation

        public override RowCollection FindByField(string fieldName, object value)
        {
            var newFirstRes = _first.FindByField(fieldName, value);
            var newSecondRes = _second.FindByField(fieldName, value);
            // Both parts return RowCollections, so MergeResults yields one of them or a
            // MergedRowCollection, and the cast succeeds.
            return HybridTable.MergeResults(newFirstRes, newSecondRes) as RowCollection;
        }

        public override Row FindFirstByField(string fieldName, object value)
        {
            var newFirstRes = _first.FindFirstByField(fieldName, value);
            if (newFirstRes == null)
            {
                var newSecondRes = _second.FindFirstByField(fieldName, value);
                return newSecondRes;
            }
            return newFirstRes;
        }

        #endregion

        #region IDisposable Members

        public override void Dispose()
        {
            // Disposing the merge also disposes both parts, so neither part may be used afterwards
            // through any other reference.
            if (_first != null)
            {
                _first.Dispose();
                _first = null;
            }
            if (_second != null)
            {
                _second.Dispose();
                _second = null;
            }
            GC.SuppressFinalize(this);
        }

        ~MergedRowCollection()
        {
            // The parts are managed objects that may still be in use elsewhere; they are
            // released only by an explicit Dispose.
        }

        #endregion
    }
}
