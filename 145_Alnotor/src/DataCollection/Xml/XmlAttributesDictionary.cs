/*
 * Keeps string name/value pairs in two parallel arrays in the order they were added, so slot i of
 * names pairs with slot i of values, and looks names up by a linear scan.
 */
using System;

namespace Alnotor.DataCollection.Xml
{
    public class XmlAttributesDictionary
    {
        private int count;
        private String[] names = new String[10];
        private String[] values = new String[10];

        public void Add(String name, String value)
        {
            // When the arrays are full, both grow by five slots together, e.g. from 10 to 15 on
            // the eleventh Add.
            if (names.Length == count)
            {
                String[] newNames = new String[names.Length + 5]; 
                String[] newValues = new String[values.Length + 5];
                names.CopyTo(newNames, 0);
                values.CopyTo(newValues, 0);
                names = newNames;
                values = newValues;
            }

            names[count] = name;
            values[count] = value;
            count++;
        }

        public String this[String name]
        {
            get
            {
                // Add does not reject duplicate names, so the earliest one wins here; an unknown
                // name gives null.
                for (int i = 0; i < count; i++)
                    if (name == names[i])
                        return values[i];
                return null;
            }
        }

        public void Clear()
        {
            count = 0;
        }
    }
}
