/*
 * Marks validation failures whose message the converters show to the user.
 */
using System;

namespace Alnotor.Warehouse.Compact.EDO.MDLP
{
    public class MDLPConvertException : Exception
    {
        public MDLPConvertException(string message) : base(message)
        {

        }
    }
}
