using System;
using System.Collections.Generic;
using System.Diagnostics;
using Alnotor.Infrastructure.Statistics;
using Alnotor.Infrastructure.Statistics.Event;
using Alnotor.Infrastructure.Statistics.Storage;

namespace Alnotor.Warehouse.DataService.Stats
{
    /// <summary>
    /// Collects counters for one batch of document loads. Dispose both stops the timer and sends
    /// the event, so a using block is what reports it.
    /// </summary>
    public class DocumentsLoadStatistic : IEvent, IDisposable
    {
        /// <summary>
        /// Chooses the "FromTSD_" or "FromES_" prefix on every counter name.
        /// </summary>
        bool _isFromTsd;

        #region Статы
        /// <summary>
        /// Количество загруженных документов
        /// [загружено всего]
        /// </summary>
        private volatile int _allCount = 0;
        /// <summary>
        /// Количество загруженных завершенных документов
        /// [загружено выполнено]
        /// </summary>
        private volatile int _allFinishedCount = 0;
        /// <summary>
        /// Максимальное количество строк в документе (по факт+курсор)
        /// [макс. строк в док-те]
        /// </summary>
        private volatile int _maxDocLineCount = 0;
        /// <summary>
        /// Максимальное количество строк в документе (по всем таблицам в документе)
        /// [макс. строк всех таблиц]
        /// </summary>
        private volatile int _maxTableLinesCount = 0;
        /// <summary>
        /// Количество загруженных документов заявок (ЗТ ИО)
        /// [зап. количества ТПЗ]
        /// </summary>
        private volatile int _documentProductsBookCount = 0;

        private readonly Stopwatch _watch = new Stopwatch();

        /// <summary>
        /// Количество загруженных документов по типам
        /// [загружено документов]
        /// </summary>
        private Dictionary<string, int> _typeAllCounter = new Dictionary<string, int>();
        /// <summary>
        /// Количество загруженных завершенных документов по типам
        /// [загружено выполненных документов]
        /// </summary>
        private Dictionary<string, int> _typeFinishedCounter = new Dictionary<string, int>();
        /// <summary>
        ///Количество ЗТ в зависимости от типа документа
        ///[зап. количества ТПЗ]
        /// </summary>
        private Dictionary<string, int> _typedocumentProductsBookCounter = new Dictionary<string, int>();

        #endregion

        #region журналирование и статистика

        /// <summary>
        /// Создания объекта и запуск отсчетов
        /// </summary>
        public DocumentsLoadStatistic(bool isFromTsd)
        {
            _isFromTsd = isFromTsd;
            _watch.Start();
        }

        /// <summary>
        /// Вызываем окончание и передача данных события в журнал
        /// </summary>
        public void Dispose()
        {
            // Calling Dispose twice sends the event twice; no flag guards against it.
            _watch.Stop();
            Statistic.Instance.SendEvent(this);
        }

        #endregion

        #region Методы журналирования и статистики на каждые этапы формирования ФЗТ и общие
        /// <summary>
        /// Добавляет количество ТПЗ для одного документа
        /// [определенные ТПЗ]
        /// </summary>
        /// <param name="loadedDoc"></param>
        /// <param name="count"></param>
        public void AddDocumentProductsBookCount(Document loadedDoc,int count)
        {
            // The count is still added to the total when the document or its type name is null and
            // the per-type update then throws.
            try
            {
                _documentProductsBookCount += count;

                // The dictionaries are not thread-safe, so concurrent Add calls need outside
                // synchronisation.
                string typeName = loadedDoc.DocumentTypeName;
                AddToDict(_typedocumentProductsBookCounter, typeName, count);
            }
            catch { }
        }

        /// <summary>
        /// Добавляет документ для статистики (обходит количество строк во всех таблицах)
        /// </summary>
        /// <param name="loadedDoc"></param>
        public void AddDocument(Document loadedDoc)
        {
            try
            {
                this._allCount++;
                string typeName = loadedDoc.DocumentTypeName;
                // A null DocumentTypeName makes AddToDict throw; the catch hides it after
                // _allCount has already been increased.
                AddToDict(_typeAllCounter, typeName, 1);
                
                if (loadedDoc.Finished)
                { 
                    this._allFinishedCount++;
                    AddToDict(_typeFinishedCounter, typeName,1);
                }

                // "Lines" here means current items plus declared items. For example, 12 + 8 = 20
                // is compared with the running maximum.
                int linesCount = loadedDoc.CurrentItems.Count + loadedDoc.DeclaredItems.Count;
                // The compare-then-set is not atomic, so under concurrency the maximum can be
                // missed.
                if (this._maxDocLineCount < linesCount)
                    _maxDocLineCount = linesCount;

                int tablesLineSum = 0;
                foreach (DocumentTable table in loadedDoc.Tables)
                {
                    tablesLineSum += table.Rows.Count;
                }
                if (this._maxTableLinesCount < tablesLineSum)
                    _maxTableLinesCount = tablesLineSum;
            }
            catch { }
        }

        #endregion
        /// <summary>
        /// Добавление в словарь и их инкремент
        /// </summary>
        /// <param name="dict"></param>
        /// <param name="name"></param>
        /// <param name="count"></param>
        void AddToDict(Dictionary<string, int> dict,string name,int count)
        {
            // Both the total and the per-type counters share this helper, so the per-type values
            // add up to the matching totals.
            if (dict.ContainsKey(name))//если добавлен тип документа - инкремент на колво док-ов этого типа
                dict[name] += count;
            else //если не добавлен - добавляем с переданным колвом
                dict.Add(name, count);
        }
        #region IEvent 

        public IEnumerable<IData> GetData()
        {
            DateTime date = DateTime.Now;
            string prefix = _isFromTsd ? "FromTSD_" : "FromES_";
            int milliseconds = Convert.ToInt32(this._watch.ElapsedMilliseconds);
            // Load time is sent even when no documents were added, unlike the other counters.
            yield return DictionaryAggregateData.CreatePerDayCounter("CounterPerDay", prefix + "DocumentLoadsTime", date, false, milliseconds);
            if (this._allCount > 0)
            {
                yield return DictionaryAggregateData.CreatePerDayCounter("CounterPerDay", prefix + "AllLoadedDocumentCount", date, false, this._allCount);
                if (this._allFinishedCount > 0)
                    yield return DictionaryAggregateData.CreatePerDayCounter("CounterPerDay", prefix + "AllLoadedFinishedDocumentCount", date, false, this._allFinishedCount);
                if (this._maxDocLineCount > 0)
                    yield return DictionaryAggregateData.CreatePerDayCounter("CounterPerDay", prefix + "MaxLoadedDocumentLinesCount", date, false, this._maxDocLineCount);
                if (this._maxTableLinesCount > 0)
                    yield return DictionaryAggregateData.CreatePerDayCounter("CounterPerDay", prefix + "MaxLoadedDocumentTableLinesCount", date, false, this._maxTableLinesCount);
                if (this._documentProductsBookCount > 0)
                    yield return DictionaryAggregateData.CreatePerDayCounter("CounterPerDay", prefix + "AllLoadedDocumentProductsBookAllCount", date, false, this._documentProductsBookCount);

                // Each document type becomes its own counter name under the "DocTypeCounterPerDay"
                // group.
                foreach (var item in _typeAllCounter)
                    yield return DictionaryAggregateData.CreatePerDayCounter("DocTypeCounterPerDay", prefix + item.Key + "_LoadedCount", date, false, item.Value);
                foreach (var item in _typeFinishedCounter)
                    yield return DictionaryAggregateData.CreatePerDayCounter("DocTypeCounterPerDay", prefix + item.Key + "_LoadedFinishedCount", date, false, item.Value);
                foreach (var item in _typedocumentProductsBookCounter)
                    yield return DictionaryAggregateData.CreatePerDayCounter("DocTypeCounterPerDay", prefix + item.Key + "_LoadedDocumentProductsBookCount", date, false, item.Value);
               
            }
        }

        public bool Important { get { return false; } }

        #endregion
    }
}
