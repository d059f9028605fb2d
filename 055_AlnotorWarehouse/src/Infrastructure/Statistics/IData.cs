using System;

namespace Alnotor.Infrastructure.Statistics.Storage
{
    /// <summary>
    /// One value of a statistics event: a named counter of a category on a date.
    /// </summary>
    public interface IData
    {
        string Category { get; }
        string Name { get; }
        DateTime Date { get; }
        long Value { get; }

        /// <summary>
        /// True: the value replaces the stored one; false: it is added to it.
        /// </summary>
        bool Replace { get; }
    }
}
