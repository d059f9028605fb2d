/*
 * Holds named objects in a thread-synchronized Hashtable whose keys compare case-insensitively,
 * and raises ValueChanged after every set, remove or clear.
 */
using System;
using System.Collections;

namespace Alnotor.CompactForms
{
    public class ApplicationSession
    {
        private Hashtable sessionObjects = Hashtable.Synchronized(new Hashtable(StringComparer.OrdinalIgnoreCase));

        public object this[string name] 
        {
            get 
            {
                // Returns null for a missing name.
                return this.sessionObjects[name];
            }
            set 
            { 
                this.sessionObjects[name] = value;
                // Raised on every assignment, even when the value is unchanged; the event does not
                // say which name changed.
                if (ValueChanged != null)
                {
                    ValueChanged.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public bool Contains(string name)
        {
            return this.sessionObjects.ContainsKey(name);
        }

        public event EventHandler ValueChanged;

        public void ClearSession()
        {
            this.sessionObjects.Clear();

            if (ValueChanged != null)
            {
                ValueChanged.Invoke(this, EventArgs.Empty);
            }
        }

        public void Remove(string name)
        {
            // Removing an absent name leaves the table unchanged but still raises ValueChanged.
            this.sessionObjects.Remove(name);

            if (ValueChanged != null)
            {
                ValueChanged.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
