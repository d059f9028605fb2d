/*
 * Tracks IDs already seen in a set and throws ArgumentException when an ID, or an action's Id, is
 * added a second time.
 */
using System;
using System.Collections.Generic;

namespace Alnotor.Warehouse.Compact {
    public class CheckerID {
        private HashSet<string> hashSet = new HashSet<string>();

        public void Add(string id) {
            if (!this.hashSet.Add(id)) {
                throw new System.ArgumentException();
            }
        }
        public void Add(Action action) {
            this.Add(action.Id);
        }
    }
}
