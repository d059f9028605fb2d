/*
 * Collects timing, counts and maxima about the documents loaded in one session, timed from
 * construction until disposal. Callers report each loaded document through AddDocument and its
 * book counts through AddDocumentProductsBookCount. Dispose stops the timer and sends the object
 * as a statistics event, and GetData turns the collected values into per-day counters. Counter
 * names get a source prefix chosen by the constructor flag, and the per-type counters are keyed by
 * the document type name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Alnotor.Infrastructure.Statistics.Event;
using Alnotor.Infrastructure.Statistics.Storage;

namespace Alnotor.Warehouse.DataService.Stats
{
    public class DocumentsLoadStatistic : IEvent, IDisposable
    {
        private bool _isFromTsd;
        private volatile int _allCount = 0;
        private volatile int _allFinishedCount = 0;
        private volatile int _maxDocLineCount = 0;
        private volatile int _maxTableLinesCount = 0;
        private volatile int _documentProductsBookCount = 0;
        /// <summary>
        /// Started in the constructor and stopped in Dispose, so the reported time spans the whole
        /// loading session.
        /// </summary>
        private Stopwatch _watch = new Stopwatch();
        /// <summary>
        /// Totals per document type name, filled through AddToDict.
        /// </summary>
        private Dictionary<string, int> _typeAllCounter = new Dictionary<string, int>();
        private Dictionary<string, int> _typeFinishedCounter = new Dictionary<string, int>();
        private Dictionary<string, int> _typedocumentProductsBookCounter = new Dictionary<string, int>();

        public DocumentsLoadStatistic(bool isFromTsd)
        {
            _isFromTsd = isFromTsd;
            _watch.Start();
        }

        public bool Important { get { return false; } }

        public void Dispose()
        {
            _watch.Stop();
            // The timer is stopped before sending, so the time that GetData reports is fixed at
            // disposal.
            Alnotor.Infrastructure.Statistics.Statistic.Instance.SendEvent(this);
        }

        internal void AddDocumentProductsBookCount(Document loadedDoc, int count)
        {
            try
            {
                // The total is added before the type name is read, so a failure on the document
                // still counts toward the total but not toward any type.
                _documentProductsBookCount += count;
                string docType = loadedDoc.DocumentTypeName;
                AddToDict(_typedocumentProductsBookCounter, docType, count);
            }
            catch
            {
                //skip
            }
        }

        internal void AddDocument(Document loadedDoc)
        {
            try
            {
                _allCount++;
                string docType = loadedDoc.DocumentTypeName;
                AddToDict(_typeAllCounter, docType, 1);
                if (loadedDoc.Finished)
                {
                    _allFinishedCount++;
                    AddToDict(_typeFinishedCounter, docType, 1);
                }

                // For example, 3 current and 5 declared items give 8, which replaces the maximum
                // only if it is larger.
                int countLines = loadedDoc.CurrentItems.Count + loadedDoc.DeclaredItems.Count;
                if (_maxDocLineCount < countLines)
                    _maxDocLineCount = countLines;

                int countTableLines = 0;
                // Rows are summed over all tables of this one document, and the result is compared
                // as a per-document maximum, not added to a running total.
                foreach (var table in loadedDoc.Tables)
                    countTableLines += table.Rows.Count;
                if (_maxTableLinesCount < countTableLines)
                    _maxTableLinesCount = countTableLines;
            }
            catch
            {
                //skip
            }
        }

        /// <summary>
        /// Adds to an existing entry or creates one; for example, two calls with "X" and 1 leave
        /// "X" at 2.
        /// </summary>
        private void AddToDict(Dictionary<string, int> dict, string name, int count)
        {
            if (dict.ContainsKey(name))
                dict[name] += count;
            else
                dict.Add(name, count);
        }

        public IEnumerable<IData> GetData()
        {
            // One timestamp is shared by every counter of this event.
            DateTime date = DateTime.Now;
            string prefix = _isFromTsd ? "FromTSD_" : "FromES_";
            // Convert.ToInt32 throws OverflowException if the elapsed milliseconds exceed
            // int.MaxValue.
            var ms = Convert.ToInt32(_watch.ElapsedMilliseconds);
            // The time counter is always emitted, even if no document was added.
            yield return DictionaryAggregateData.CreatePerDayCounter("CounterPerDay", prefix + "DocumentLoadsTime", date, false, ms);
            // The other counters appear only after at least one document was added, and
            // zero-valued totals and maxima are left out.
            if (_allCount > 0)
            {
                yield return DictionaryAggregateData.CreatePerDayCounter("CounterPerDay", prefix + "AllLoadedDocumentCount", date, false, _allCount);
                if (_allFinishedCount > 0)
                    yield return DictionaryAggregateData.CreatePerDayCounter("CounterPerDay", prefix + "AllLoadedFinishedDocumentCount", date, false, _allFinishedCount);
                if (_maxDocLineCount > 0)
                    yield return DictionaryAggregateData.CreatePerDayCounter("CounterPerDay", prefix + "MaxLoadedDocumentLinesCount", date, false, _maxDocLineCount);
                if (_maxTableLinesCount > 0)
                    yield return DictionaryAggregateData.CreatePerDayCounter("CounterPerDay", prefix + "MaxLoadedDocumentTableLinesCount", date, false, _maxTableLinesCount);
                if (_documentProductsBookCount > 0)
                    yield return DictionaryAggregateData.CreatePerDayCounter("CounterPerDay", prefix + "AllLoadedDocumentProductsBookAllCount", date, false, _documentProductsBookCount);

                // Names combine prefix, type and suffix, for example "FromES_" + "X" +
                // "_LoadedCount".
                foreach (var kvp in _typeAllCounter)
                    yield return DictionaryAggregateData.CreatePerDayCounter("DocTypeCounterPerDay", prefix + kvp.Key + "_LoadedCount", date, false, kvp.Value);
                foreach (var kvp in _typeFinishedCounter)
                    yield return DictionaryAggregateData.CreatePerDayCounter("DocTypeCounterPerDay", prefix + kvp.Key + "_LoadedFinishedCount", date, false, kvp.Value);
                foreach (var kvp in _typedocumentProductsBookCounter)
                    yield return DictionaryAggregateData.CreatePerDayCounter("DocTypeCounterPerDay", prefix + kvp.Key + "_LoadedDocumentProductsBookCount", date, false, kvp.Value);
            }
        }
    }
}
