/*
 * Declares an internal interface that reads and writes Int32 elements through an Int32 indexer.
 */
using System;

namespace SuffixArray
{
    interface BaseArray
    {
        Int32 this[Int32 i] { get; set; }
    }
}
