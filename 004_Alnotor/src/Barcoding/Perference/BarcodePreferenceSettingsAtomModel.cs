/*
 * SettingAtom pairs a BarcodeType with an on/off flag and an optional display alias.
 * SettingAtomCollection stores these atoms in a non-generic CollectionBase list and adds a typed
 * Add method and a typed indexer. Neither class has any logic beyond storing values.
 */
using Alnotor.Barcoding.Perference;
using Alnotor.DataCollection.Xml;
using System;

namespace Alnotor.Barcoding.Perference
{
    public class BarcodePreferenceSettingsAtomModel
    {
        public class SettingAtom 
        {
            private BarcodeType _type;
            private bool _value;
            private string _aliasName;
            /// <summary>
            /// The parameterless constructor leaves Type at its default value, Value at false and
            /// the alias at null.
            /// </summary>
            public SettingAtom() { }

            public SettingAtom(BarcodeType type, bool value) 
            {
                Type = type;
                Value = value;
            }
            public SettingAtom(BarcodeType type, bool value, string aliasName)
            {
                Type = type;
                Value = value;
                this.aliasName = aliasName;
            }

            public BarcodeType Type { get => _type; set => _type = value; }
            public bool Value { get => _value; set => _value = value; }
            public string aliasName { get => _aliasName; set => _aliasName = value; }
        }

        public class SettingAtomCollection : System.Collections.CollectionBase
        {
            public SettingAtomCollection() { }
            public void Add(SettingAtom atom) 
            {
                this.InnerList.Add(atom);
            }
            public SettingAtom this[int index]
            {
                // An index outside the list throws ArgumentOutOfRangeException from the inner
                // list.
                get { return InnerList[index] as SettingAtom; }
                set { InnerList[index] = value; }
            }
        }
    }

}
