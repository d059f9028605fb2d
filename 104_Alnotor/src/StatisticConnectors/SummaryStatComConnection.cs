using System;

namespace Alnotor.StatisticConnectors
{
    /// <summary>
    /// Aggregated call statistics for one published method over a counting period that starts at
    /// BeginCount.
    /// </summary>
    public class SummaryStatComConnection
    {
        public SummaryStatComConnection()
        {
        }
        /// <summary>
        /// Average is not passed in. It is derived as TimeCall / CountCall rounded to three
        /// decimals, and is 0 when CountCall is 0; for example 10 / 3 gives 3.333.
        /// </summary>
        public SummaryStatComConnection(long priod, decimal timeCall, string methodName, decimal countCall, decimal maxTimeCall,
            long errorCount, DateTime beginCount, decimal percentTimeCall, decimal minTimeCall)
        {
            Period = priod;
            TimeCall = timeCall;
            MethodName = methodName;
            CountCall = countCall;
            MaxTimeCall = maxTimeCall;
            ErrorCount = errorCount;
            BeginCount = beginCount;
            PercentTimeCall = percentTimeCall;
            MinTimeCall = minTimeCall;
        }

        /// <summary>
        /// Время начала статистической обработки
        /// </summary>
        public DateTime BeginCount { get; set; }
        /// <summary>
        /// Период учёта
        /// </summary>
        public long Period { get; set; }
        /// <summary>
        /// Общее время удержки
        /// </summary>
        public decimal TimeCall { get; set; }
        /// <summary>
        /// Имя опубликованного ресурса
        /// </summary>
        public string MethodName { get; set; }
        /// <summary>
        /// Количество вызовов
        /// </summary>
        public decimal CountCall { get; set; }
        /// <summary>
        /// Максимальное время удержки 
        /// </summary>
        public decimal MaxTimeCall { get; set; }
        /// <summary>
        /// Минимальное время удержки 
        /// </summary>
        public decimal MinTimeCall { get; set; }
        /// <summary>
        /// Среднее время удержки
        /// </summary>
        public decimal Average => CountCall == 0 ? 0 : Math.Round(TimeCall / CountCall, 3);
        /// <summary>
        /// Количество вызовов, в которых были отправлены ответы ОШИБКА
        /// </summary>
        public long ErrorCount { get; set; }
        /// <summary>
        /// Процент активности опубликованного ресурса 
        /// </summary>
        public decimal PercentTimeCall { get; set; }
    }
}
