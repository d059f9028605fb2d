using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using Alnotor.Infrastructure.Statistics;
using Alnotor.Infrastructure.Statistics.Event;
using Alnotor.Infrastructure.Statistics.Storage;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Collects counters for one catalogue load and reports them as per-day statistics when Stop is
    /// called; Dispose only halts the timer and sends nothing.
    /// </summary>
    public class ProductStatisticEvent : IEvent, IDisposable
    {
        #region Статы
        private bool _started = false;
        /// <summary>
        /// Запись ЗТ в возможно существующие ЗТ, значит была затирка старых ЗТ, число ФЗТ не добавлялось, а заменялась!
        /// </summary>
        private bool _owerwrite = false;
        /// <summary>
        /// Размер всех файлов ФЗТ
        /// </summary>
        private long _allFileSize = 0;
        /// <summary>
        /// количество итераций обновления ФЗТ, нужно для статистики
        /// [итерации] volatile
        /// </summary>
        private volatile int _iterationCount = 0;
        /// <summary>
        /// количество ошибок при обработки ФЗТ, нужно для статистики
        /// [ошибки при добавлении единичных продуктов] volatile
        /// </summary>
        private volatile int _errorCount = 0;
        /// <summary>
        /// количество учитываемых продуктов, нужно для статистики
        /// [продуткты] volatile
        /// </summary>
        private volatile int _addProductCount = 0;
        private volatile int _updateProductCount = 0;
        /// <summary>
        /// количество упаковок ассоциированных с продуктами, нужно для статистики
        /// [количество упаковок учтенных в АИП] volatile
        /// </summary>
        private volatile int _addPackCount = 0;
        /// <summary>
        /// общее количество загруженных продуктов, нужно для статистики
        /// [всего продуктов] volatile
        /// </summary>
        private volatile int _allCount = 0;
        #endregion
        #region журналирование и статистика

        private readonly Stopwatch _watch = new Stopwatch();
        public ProductStatisticEvent(bool owerwrite)
        {
            // When true, the load replaced existing files instead of adding to them, and GetData
            // reports an extra "ProductOverwriteLoads" counter.
            _owerwrite = owerwrite;
            try
            {
                _watch.Start();
                // The flag is set only after the stopwatch starts, so Stop and Dispose act only on
                // a timer that is actually running.
                _started = true;
            }
            catch { }
        }

        /// <summary>
        /// Закончили формировать/загружать ФЗТ - пошлет статистику
        /// </summary>
        public void Stop()
        {
            // Clearing the flag before sending means a second Stop, or a later Dispose, does not
            // report the same load twice.
            if (_started)
            {
                try
                {
                    _watch.Stop();
                    // The total is read from the shared catalogue when the load finishes, not
                    // counted here; if that read throws, the total stays 0 and GetData returns
                    // nothing.
                    _allCount = ProductsBookAsync.Products.Count;
                }
                catch { }
                _started = false;
                Statistic.Instance.SendEvent(this);
            }
        }

        #endregion

        #region Методы журналирования и статистики на каждые этапы формирования ФЗТ и общие
        /// <summary>
        /// Произошла ошибка при при добавлении продукта, нужно для статистики
        /// [ошибки при добавлении единичных продуктов] +1
        /// </summary>
        internal void AddOnAddError()
        {
            this._errorCount++;
        }

        /// <summary>
        /// Добавляем продукты в статистику для того, чтобы отслеживать массовость ЗТ - упаковок в пачках
        /// </summary>
        /// <param name="product"></param>
        internal void AddProduct(Product product)
        {
            try
            {
                // The ++ and += on these volatile fields are not atomic, so calls from several
                // threads at once can lose counts.
                _addProductCount++;
                _addPackCount += product.Packings.Count;
            }
            catch { }
        }

        internal void AddUpdateProduct(Product product)
        {
            try
            {
                // An update also counts as an added product, so "AddedProducts" includes
                // "UpdatedProducts".
                _addProductCount++;
                _updateProductCount ++;
                _addPackCount += product.Packings.Count;
            }
            catch { }
        }

        /// <summary>
        /// Добавляем итерацию, только при обновлении ЗТ
        /// </summary>
        internal void AddIteration()
        {
            _iterationCount++;
        }

        /// <summary>
        /// Используется для статистики, входные параметры - список файлов и путь к ним, будем высчитывать размер ФЗТ
        /// </summary>
        /// <param name="path"></param>
        /// <param name="files"></param>
        internal void AddSize(string path, string files)
        {
            long size = 0;
            try
            {
                // The file list is separated by ';'. Empty or missing names are skipped by the
                // File.Exists check.
                string[] arrFiles = files.Split(';');
                foreach (var fileName in arrFiles)
                {
                    string fileFullName = Path.Combine(path, fileName);
                    if (File.Exists(fileFullName))
                        size += (new FileInfo(fileFullName)).Length;
                }
                // The size is replaced, not added to, so only the last call's file set is
                // reported.
                _allFileSize = size;
            }
            catch { }
        }

        #endregion

        #region IEvent 

        public IEnumerable<IData> GetData()
        {
            DateTime date = DateTime.Now;
            // Convert.ToInt32 throws OverflowException if the elapsed time is more than about 24.8
            // days.
            int milliseconds = Convert.ToInt32(_watch.ElapsedMilliseconds);
            // Nothing is reported for a load that ended with an empty catalogue, not even its time
            // or error count.
            if (_allCount > 0)
            {
                yield return DictionaryAggregateData.CreatePerDayCounter("CounterPerDay", "ProductLoadsTime", date, false, milliseconds);
                yield return DictionaryAggregateData.CreatePerDayCounter("CounterPerDay", "AllProductsCount", date, false, _allCount);
                yield return DictionaryAggregateData.CreatePerDayCounter("CounterPerDay", "ProductLoads", date, false, 1);

                if (_owerwrite)
                {
                    yield return DictionaryAggregateData.CreatePerDayCounter("CounterPerDay", "ProductOverwriteLoads", date, false, 1);
                }

                if (_addProductCount > 0)
                    yield return DictionaryAggregateData.CreatePerDayCounter("CounterPerDay", "AddedProducts", date, false, _addProductCount);

                if (_updateProductCount > 0)
                    yield return DictionaryAggregateData.CreatePerDayCounter("CounterPerDay", "UpdatedProducts", date, false, _updateProductCount);
                if (_addPackCount > 0)
                    yield return DictionaryAggregateData.CreatePerDayCounter("CounterPerDay", "AddedProductPacks", date, false, _addPackCount);

                if (_errorCount > 0)
                    yield return DictionaryAggregateData.CreatePerDayCounter("CounterPerDay", "AddProductErrorCount", date, false, _errorCount);
                // Always sent when the catalogue is not empty, even when the value is 0, unlike
                // the counters above it.
                yield return DictionaryAggregateData.CreatePerDayCounter("CounterPerDay", "LoadingProductsIterationCount", date, false, _iterationCount);
                // Truncated to whole megabytes. For example, 3,500,000 bytes gives about 3.34,
                // which becomes 3; anything under 1 MB is not reported.
                int mb = Convert.ToInt32((_allFileSize / 1024f) / 1024f);
                if (mb > 0)
                    yield return DictionaryAggregateData.CreatePerDayCounter("CounterPerDay", "ProductFileSize(Mb)", date, false, mb);
            }
            else
                yield break;
        }

        public bool Important { get { return false; } }

        public void Dispose()
        {
            if (_started)
            {
                _watch.Stop();
                _started = false;
            }
        }

        #endregion
    }
}
