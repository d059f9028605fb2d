using System;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// An update of a book does not fit the version of the book it is applied to.
    /// </summary>
    public class VersionException : Exception
    {
        public VersionException(string message)
            : base(message)
        {
        }
    }
}
