/*
 * Holds a domain object's saved data and database flags, as returned by GetMemento and passed back
 * to Resurrect.
 */
using System.Collections.Generic;

using Alnotor.Collections;

namespace Alnotor.Eaf
{
    internal class DomainObject_Memento
    {
        internal Dictionary<string, object> data;
        internal bool existsInDatabase;
        internal bool deleteMark;
    }
}
