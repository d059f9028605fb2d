/*
 * Holds an IEnumerable in a settable property, giving the sequence it was given a separate wrapper
 * type.
 */
namespace Alnotor.Warehouse.Compact {
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows.Forms;
    internal class WrapperForEnumerable {
        public WrapperForEnumerable(IEnumerable original) {
            this.Original = original;
        }
        internal IEnumerable Original { get; set; }
    }
}
