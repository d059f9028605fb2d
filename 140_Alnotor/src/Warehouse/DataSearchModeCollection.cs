/*
 * Keeps an ordered, duplicate-free list of DataSearchMode values that sets the order in which data
 * sources are searched, and stores it as text: the names joined by '|'. The type converter lets
 * TypeDescriptor users such as property grids turn that text into a collection and back, using
 * ToString and FromString. Inserting a mode that is already present throws, so callers that may
 * repeat a mode use AddIfNotExists. GetCombinedModes folds adjacent Server and Erp entries into a
 * single combined step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

using Alnotor.Warehouse.Compact;

namespace Alnotor.Warehouse
{
    public class DataSearchModeCollectionConverter : TypeConverter
    {
        public DataSearchModeCollectionConverter()
        {
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string) || destinationType == typeof(DataSearchModeCollection))
                return true;
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // A null value gives null here, while ConvertFrom turns null into an empty collection.
            if (value == null)
                return null;

            if (destinationType == typeof(string))
            {
                return value.ToString();
            }
            else if (destinationType == typeof(DataSearchModeCollection))
            {
                // Only string input is parsed; any other value, including an existing collection,
                // is returned unchanged.
                if (value is string)
                {
                    return DataSearchModeCollection.FromString(value as string);
                }
                else
                    return value;
            }
            else
                return value;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return (sourceType == typeof(string) || sourceType == typeof(DataSearchModeCollection));
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value == null)
            {
                return new DataSearchModeCollection();
            }
            else if (value is string)
            {
                var str = value as string;
                // Empty text means no search modes at all rather than a parse error.
                if (String.IsNullOrEmpty(str))
                    return new DataSearchModeCollection();
                return DataSearchModeCollection.FromString(str);
            }
            else
                return value;
        }
    }

    [TypeConverter(typeof(DataSearchModeCollectionConverter))]
    public class DataSearchModeCollection : CollectionBase
    {
        public DataSearchModeCollection()
        { }

        /// <summary>
        /// Goes through AddIfNotExists, so repeated arguments are dropped instead of throwing; e.g.
        /// (Device, Server, Device) gives Device|Server.
        /// </summary>
        public DataSearchModeCollection(params DataSearchMode[] modes)
        {
            foreach (var item in modes)
            {
                this.AddIfNotExists(item);
            }
        }

        public void Add(DataSearchMode obj)
        {
            this.List.Add(obj);
        }

        public void AddIfNotExists(DataSearchMode obj)
        {
            if (this.Contains(obj)) return;
            this.List.Add(obj);
        }

        public void Swap(DataSearchMode first, DataSearchMode second)
        {
            var iFirst = this.IndexOf(first);
            var iSecond = this.IndexOf(second);
            if (iFirst < 0 || iSecond < 0) return;
            // The indexer setter does not run OnInsert, so the moment when second sits at both
            // positions does not trip the duplicate check. With [Device, Server], Swap(Device,
            // Server) gives [Server, Device]; if either mode is missing, the order is left as it
            // was.
            this.List[iFirst] = second;
            this.List[iSecond] = first;
        }

        /// <summary>
        /// Preset in which ERP and server are combined as next items.
        /// </summary>
        public CombinedDataSearchMode[] GetCombinedModes()
        {
			// When server search is unavailable, only the device source is offered, whatever the
			// collection holds.
			if (!MainApp.GetOne().ServerSearchAvailable)
			{
				return new CombinedDataSearchMode[] { CombinedDataSearchMode.Device };
			}

            var combinedModes = new List<CombinedDataSearchMode>();
            for (int i = 0; i < this.Count; i++)
            {
                // The cast keeps the underlying enum value, which is then compared with
                // CombinedDataSearchMode members; values that are neither Server nor Erp pass
                // through as they are.
                var current = (CombinedDataSearchMode)this[i];
                if (current == CombinedDataSearchMode.Server)
                {
                    // A Server directly followed by Erp, or an Erp directly followed by Server,
                    // becomes one combined entry, and i++ skips the partner. For example, [Device,
                    // Server, Erp] gives [Device, ServerErp], while [Server, Device, Erp] stays
                    // three entries.
                    if (i < this.Count - 1 && this[i + 1] == DataSearchMode.Erp)
                    {
                        current = CombinedDataSearchMode.ServerErp;
                        i++;
                    }
                }
                else if (current == CombinedDataSearchMode.Erp)
                {
                    if (i < this.Count - 1 && this[i + 1] == DataSearchMode.Server)
                    {
                        current = CombinedDataSearchMode.ErpServer;
                        i++;
                    }
                }
                combinedModes.Add(current);
            }
            return combinedModes.ToArray();
        }

        public int IndexOf(DataSearchMode obj)
        {
            return this.List.IndexOf(obj);
        }

        public bool Contains(DataSearchMode obj)
        {
            return this.List.Contains(obj);
        }

        public DataSearchMode this[int index]
        {
            get
            {
                return (DataSearchMode)this.List[index];
            }
        }

        public void Remove(DataSearchMode obj)
        {
            this.List.Remove(obj);
        }

        protected override void OnValidate(object value)
        {
            if (value == null || !typeof(DataSearchMode).IsAssignableFrom(value.GetType()))
                throw new System.ArgumentException(this.GetType().ToString() + " cannot contain '" + (value == null ? "<null>" : value.ToString()) +
                    "'. It can only contain objects of " + typeof(DataSearchMode).FullName + " type");
        }

        protected override void OnInsert(int index, object value)
        {
            base.OnValidate(value);

            var dsm = (DataSearchMode)value;
            // Rejects a mode that is already in the list, which makes Add and List.Insert throw on
            // repeats.
            if (this.Contains(dsm)) throw new Exception(string.Format("Режим поиска '{0}' уже был добавлен в коллекцию.", dsm));

            base.OnInsert(index, dsm);
        }

        public override string ToString()
        {
            var strings = new string[this.Count];
            for (int i = 0; i < this.Count; i++)
            {
                strings[i] = this.List[i].ToString();
            }
            // Produces names joined by '|', e.g. Device|Server|Erp, the format FromString reads;
            // an empty collection gives an empty string.
            return string.Join("|", strings);
        }

        public static DataSearchModeCollection FromString(string str)
        {
            var res = new DataSearchModeCollection();

            if (String.IsNullOrEmpty(str)) return res;

            foreach (var item in str.Split(new char[] { '|' }))
            {
                try
                {
                    // Parsing ignores case and AddIfNotExists drops repeats, so "server|SERVER"
                    // yields one Server entry.
                    var dsm = (DataSearchMode)Enum.Parse(typeof(DataSearchMode), item, true);
                    res.AddIfNotExists(dsm);
                }
                catch
                {
                    // A token that cannot be parsed is logged and skipped, so the rest of the text
                    // still loads.
                    Log.Write(String.Format("Не удалось разобрать значение '{0}' как DataSearchMode.", item));
                }
            }

            return res;
        }
    }
}
