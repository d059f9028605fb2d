using System.Collections.Generic;
using Alnotor.Infrastructure.Statistics.Storage;

namespace Alnotor.Infrastructure.Statistics.Event
{
    /// <summary>
    /// A statistics event: the values it reports when it is sent (Statistic.SendEvent).
    /// </summary>
    public interface IEvent
    {
        IEnumerable<IData> GetData();

        /// <summary>
        /// Whether the event must not be dropped.
        /// </summary>
        bool Important { get; }
    }
}
