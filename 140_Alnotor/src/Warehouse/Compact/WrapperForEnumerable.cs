using System.Collections;
using System.Collections.Generic;

namespace Alnotor.Warehouse.Compact {
    /// <summary>
    /// Wrapper for IEnumerable
    /// </summary>
    internal class WrapperForEnumerable {
        /// <summary>
        /// Original object
        /// </summary>
        internal IEnumerable Original { get; set; }
        /// <summary>
        /// Holds the enumerable unchanged; nothing is enumerated here.
        /// </summary>
        public WrapperForEnumerable(IEnumerable original) {
            Original = original;
        }
    }
}
