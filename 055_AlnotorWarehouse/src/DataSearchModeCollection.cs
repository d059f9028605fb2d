/*
 * Stores an ordered list of product-catalog search sources with no repeats, and converts it to and
 * from a pipe-separated string of enum names. The collection's ToString and FromString define that
 * text format. The TypeConverter gives the format to the property designer and to serialization:
 * strings go through FromString and collections through ToString. OnInsert refuses duplicate
 * entries, so callers that may meet a repeat use AddIfNotExists. Swap reorders two present entries
 * by briefly allowing a duplicate.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Конвертер для сериализации/десериализации объекта DataSearchModeCollection   
    /// Используется в дизайнере свойств для отображения свойства в строку, а также для быстрой сериализации и десериализации коллекции
    /// </summary>
    public class DataSearchModeCollectionConverter : TypeConverter
    {
        public DataSearchModeCollectionConverter()
            : base()
        {
        }
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Both string and the collection type itself are accepted targets, so the converter
            // can format to text or pass a collection through unchanged.
            if (destinationType == typeof(string) || destinationType == typeof(DataSearchModeCollection))
                return true;
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (value == null)
                return null;
            // The text form comes from DataSearchModeCollection.ToString; for example, Server
            // followed by Device gives "Server|Device".
            if (destinationType == typeof(string))
                return value.ToString();
            if (destinationType == typeof(DataSearchModeCollection))
            {
                if (value is String)
                {
                    return DataSearchModeCollection.FromString((String)value);
                }
                else
                    return value;
            }
            // Any other target type gets the value back as it is, without conversion.
            return value;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return ((sourceType == typeof(string)) || (sourceType == typeof(DataSearchModeCollection)));
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Null and empty text both yield a new empty collection rather than null, so a bound
            // property always receives a collection.
            if (value == null)
                return new DataSearchModeCollection();
            if (value is string)
            {
                String str=(string)value;
                if (String.IsNullOrEmpty(str))
                    return new DataSearchModeCollection();
                else
                    return DataSearchModeCollection.FromString(str);
            }
            // A value that is already a collection, or any other non-string, is returned
            // unchanged.
            return value;
        }
    }
    /// <summary>
    /// Коллекция режимов поиска справочника номенклатуры
    /// </summary>
    [TypeConverter(typeof(DataSearchModeCollectionConverter))]
    public class DataSearchModeCollection : ThreadSafeCollection<DataSearchMode>
    {
        public DataSearchModeCollection() : base() { }
        public DataSearchModeCollection(params DataSearchMode[] modes)
            : base()
        {
            // Repeats in the argument list are dropped and the first position is kept: (Device,
            // Server, Device) gives Device, Server.
            foreach (DataSearchMode mode in modes)
                AddIfNotExists(mode);
        }
        public void AddIfNotExists(DataSearchMode obj)
        {
            // Checking Contains first means a repeat is silently skipped instead of reaching the
            // exception thrown in OnInsert.
            if (Contains(obj))
                return;
            Add(obj);
        }
        /// <summary>
        /// Меняет местами два режима поиска, если они оба в этой коллекции.
        /// </summary>
        /// <param name="first"></param>
        /// <param name="second"></param>
        public void Swap(DataSearchMode first, DataSearchMode second)
        {
            int firstIndex = IndexOf(first);
            int secondIndex = IndexOf(second);
            // Does nothing unless both modes are present; passing the same mode twice leaves the
            // order as it was.
            if (firstIndex < 0 || secondIndex < 0)
                return;
            // Example, swapping Device and Server in [Device, Server, Erp]. Removing index 0 and
            // inserting Server gives [Server, Server, Erp], a temporary duplicate that this flag
            // lets through OnInsert. Removing index 1 and inserting Device then gives [Server,
            // Device, Erp].
            dontCheck = true;
            try
            {
                RemoveAt(firstIndex);
                Insert(firstIndex, second);
                RemoveAt(secondIndex);
                Insert(secondIndex, first);
            }
            finally
            {
                // Reset in finally so that a failure part-way through a swap does not leave
                // duplicate checking switched off.
                dontCheck = false;
            }
        }

        /// <summary>
        /// True only while Swap runs.
        /// </summary>
        private bool dontCheck = false;
        protected override void OnInsert(int index, DataSearchMode obj)
        {
            // Adding a mode that is already in the list throws here unless a swap is in progress.
            if (!dontCheck && Contains(obj))
                throw new Exception(String.Format("Режим поиска '{0}' уже был добавлен в коллекцию.", obj));
            base.OnInsert(index, obj);
        }
        /// <summary>
        /// Преобразует список режимов поиска в строку - для сериализации.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            String[] arr = new string[Count];
            for (int i = 0; i < Count; i++)
            {
                arr[i] = this[i].ToString();
            }
            // Modes are written by enum name, so the result can be read back by FromString; an
            // empty collection gives an empty string.
            return string.Join("|", arr);
        }
        /// <summary>
        /// Преобразует строку в список режимов поиска - для десериализации.
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static DataSearchModeCollection FromString(string str)
        {
            DataSearchModeCollection res = new DataSearchModeCollection();
            if (string.IsNullOrEmpty(str))
                return res;
            // Each piece is parsed by name, ignoring case, and added with AddIfNotExists, so order
            // is kept and repeats are dropped: "server|Device|Server" gives Server, Device.
            String[] parts = str.Split('|');
            foreach (String part in parts)
            {
                try
                {
                    DataSearchMode mode = (DataSearchMode)Enum.Parse(typeof(DataSearchMode), part, true);
                    res.AddIfNotExists(mode);
                }
                catch
                {
                    // A piece that is not a DataSearchMode name is tried as a combined mode, which
                    // expands to two entries in its own order: ErpServer gives Erp then Server,
                    // and ServerErp gives Server then Erp.
                    try
                    {
                        //старые комбинированные варианты
                        CombinedDataSearchMode combinedMode = (CombinedDataSearchMode)Enum.Parse(typeof(CombinedDataSearchMode), part, true);
                        Log.Write(String.Format(LR.GetLog("Внимание! На сервер передано значение режима поиска '{0}'. Возможно используется старая версия клиента ZalvaVik."), part), Log.LogType.Warning);
                        if (combinedMode == CombinedDataSearchMode.ErpServer)
                        {
                            res.AddIfNotExists(DataSearchMode.Erp);
                            res.AddIfNotExists(DataSearchMode.Server);
                        }
                        else
                            if (combinedMode == CombinedDataSearchMode.ServerErp)
                            {
                                res.AddIfNotExists(DataSearchMode.Server);
                                res.AddIfNotExists(DataSearchMode.Erp);
                            }
                            else
                                throw new InvalidOperationException(String.Format("Unexpected {0} value",part));

                    }
                    catch
                    {
                        // A piece that matches neither enum, or a combined value with no
                        // expansion, is logged and skipped, and the remaining pieces are still
                        // parsed.
                        Log.Write(String.Format("Не удалось разобрать значение '{0}' как DataSearchMode.", part), Log.LogType.Error);
                    }

                }
            }

            return res;
        }
    }
}
