/*
 * Event data carrying the key and value of a removed cache entry.
 */
using System;

namespace Alnotor
{
    public class RemoveFromCacheEventArgs<K, V> : EventArgs
    {
        public K Key;
        public V Value;
    }
}
