/*
 * Event data carrying a named value, which ToSessionPair repackages as a SessionPair with the same
 * name and value.
 */
using System;

namespace Alnotor.Warehouse.Debugging
{
    public class ValueChangedEventArgs : EventArgs
    {
        public string Name;

        public object Value;

        public ValueChangedEventArgs(string strName, object objValue)
        {
            this.Name = strName;
            this.Value = objValue;
        }

        public SessionPair ToSessionPair()
        {
            return new SessionPair(this.Name, this.Value);
        }

    }
}
