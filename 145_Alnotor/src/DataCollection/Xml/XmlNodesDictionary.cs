/*
 * Maps names to object values in two parallel arrays kept in insertion order. Get returns a bool,
 * so a stored null value can be told apart from a missing name.
 */
using System;

namespace Alnotor.DataCollection.Xml
{
    public class XmlNodesDictionary
    {
        private int count;
        private String[] names = new String[10];
        private object[] values = new object[10];

        public void Add(String name, object value)
        {
            // Both arrays grow by five slots at once, so their indexes stay aligned.
            if (names.Length == count)
            {
                String[] newNames = new String[names.Length + 5];
                object[] newValues = new object[values.Length + 5];
                names.CopyTo(newNames, 0);
                values.CopyTo(newValues, 0);
                names = newNames;
                values = newValues;
            }

            names[count] = name;
            values[count] = value;
            count++;
        }

        public bool Get(String name, out object value)
        {
            // Scans from the start, so the first of any duplicate names is returned.
            for (int i = 0; i < count; i++)
                if (name == names[i])
                {
                    value = values[i];
                    return true;
                }
            value = null;
            return false;
        }

        public void Clear()
        {
            // Only the count is reset, and later Add calls overwrite the old slots.
            count = 0;
        }
    }
}
