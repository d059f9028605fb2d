/*
 * A last-in-first-out stack backed by a List that keeps at most length items: Push discards the
 * oldest item at index 0 when full, and Pop and Peek read the newest item at the end, throwing
 * when empty. With length 3, pushing 1, 2, 3, 4 leaves 2, 3, 4, and Pop returns 4.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Alnotor.Warehouse.Compact {
    public class FixedStack<T> {
        private int length;
        private List<T> list;
        /// <summary>
        /// FixedStack New
        /// </summary>
        /// <param name="length"></param>
        public FixedStack(int length) {
            this.length = length;
            this.list = new List<T>(length);
        }
        public void Push(T item) {
            if (this.list.Count >= this.length) {
                this.list.RemoveAt(0);
            }
            this.list.Add(item);
        }
        public T Pop() {
            if (this.list.Count > 0) {
                T r = this.list[this.list.Count - 1];
                this.list.RemoveAt(this.list.Count - 1);
                return r;
            } else {
                throw new Exception("Stack is empty");
            }
        }
        public T Peek() {
            if (this.list.Count > 0) {
                return this.list[this.list.Count - 1];
            } else {
                throw new Exception("Stack is empty");
            }
        }
        /// <summary>
        /// The array runs from oldest to newest, the reverse of Pop order.
        /// </summary>
        public T[] ToArray() {
            return this.list.ToArray();
        }
        public void Clear() {
            this.list.Clear();
        }
        /// <summary>
        /// The count of element in the stack.
        /// </summary>
        public int Count {
            get {
                return this.list.Count;
            }
        }
    }
}
