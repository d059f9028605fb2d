using System;
using System.Text;
using Alnotor.Collections;
using System.ComponentModel;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Provides the collection for search modes
    /// </summary>
    [TypeConverter(typeof(DataSearchModeCollectionConverter))]
    public class DataSearchModeCollection : ThreadSafeCollection<DataSearchMode>
    {
        /// <summary>
        /// Lets Swap skip the duplicate check in OnInsert, because for a moment in the middle of a
        /// swap one mode is in the collection twice.
        /// </summary>
        private bool dontCheck = false;

        /// <summary>
        /// Creates an instance of the collection
        /// </summary>
        public DataSearchModeCollection()
        {
            ;
        }

        /// <summary>
        /// Creates an instance of the collection and fills it with the specified data
        /// </summary>
        /// <param name="modes"></param>
        public DataSearchModeCollection(params DataSearchMode[] modes)
        {
            // Repeated modes in the arguments are skipped. The first occurrence keeps its
            // position.
            foreach (DataSearchMode mode in modes)
                this.AddIfNotExists(mode);
        }

        /// <summary>
        /// Allows to check for the presence of the value and mode to the quick adding to the collection
        /// </summary>
        /// <param name="obj">Element for check and addition</param>
        public void AddIfNotExists(DataSearchMode obj)
        {
            if (Contains(obj))
                return;
            Add(obj);
        }

        /// <summary>
        /// Replaces to the arrangement of two modes to opposite order
        /// </summary>
        /// <param name="first">First mode</param>
        /// <param name="second">Second mode</param>
        public void Swap(DataSearchMode first, DataSearchMode second)
        {
            // If either mode is missing, Swap does nothing. No exception is thrown.
            int firstIdx = IndexOf(first);
            int secondIdx = IndexOf(second);
            if (firstIdx < 0 || secondIdx < 0)
                return;
            // The duplicate check has to be off here. After the first Insert, "second" is in the
            // list twice until the next RemoveAt takes it out.
            dontCheck = true;
            try
            {
                // Example with [Device, Server, Erp] and Swap(Device, Server): 0 and 1 are the
                // indices. Removing index 0 and inserting Server there gives [Server, Server,
                // Erp]. Removing index 1 gives [Server, Erp]. Inserting Device at index 1 gives
                // [Server, Device, Erp].
                RemoveAt(firstIdx);
                Insert(firstIdx, second);
                RemoveAt(secondIdx);
                Insert(secondIdx, first);
            }
            finally
            {
                // The check is turned back on even when a remove or insert throws.
                dontCheck = false;
            }
        }

        #region ThreadSafeCollection overrides

        protected override void OnInsert(int index, DataSearchMode obj)
        {
            // Any insert of a mode that is already present throws, unless it happens inside Swap.
            if (!dontCheck && Contains(obj))
                throw new Exception(String.Format(MultiLang.TR.Translate("AZ6r1Q-197", "The '{0}' search mode has already been added to the collection."), obj));

            base.OnInsert(index, obj);
        }
        #endregion // ThreadSafeCollection overrides

        /// <summary>
        /// Converts collection until string values with a delimiter "|"
        /// </summary>
        /// <returns>String value of the collection</returns>
        public override string ToString()
        {
            if (Count > 0)
            {
                StringBuilder sb = new StringBuilder();
                // "first" becomes true after the first item is written, so "|" goes between items
                // only. For example, Device and Server give "Device|Server".
                bool first = false;

                foreach (object obj in this)
                {
                    if (!first)
                    {
                        first = true;
                    }
                    else
                    {
                        sb.Append('|');
                    }
                    sb.Append(obj.ToString());
                }
                return sb.ToString();
            }
            // An empty collection returns the base ToString text, not an empty string.
            return base.ToString();
        }

        private static bool TryParse<T>(string value, out T result)
        {
            T res = default(T);
            bool success = false;
            try
            {
                // Enum.Parse takes member names (case-sensitive) and numeric text. Any failure is
                // swallowed and returns false with the default value.
                res = (T)Enum.Parse(typeof(T), value.Trim());
                success = true;
            }
            catch (Exception) { }

            result = res;
            return success;
        }

        /// <summary>
        /// Create the collection from the string
        /// </summary>
        /// <param name="str">String for the filling of the collection</param>
        /// <returns>Created the search modes collection</returns>
        public static DataSearchModeCollection FromString(string str)
        {
            DataSearchModeCollection result = new DataSearchModeCollection();
            if (String.IsNullOrEmpty(str))
                return result;
            // Parts that fail to parse are logged and skipped. Add is used here rather than
            // AddIfNotExists, so a name that appears twice makes OnInsert throw.
            string[] modes = str.Split('|');
            foreach (string mode in modes)
            {
                DataSearchMode item;
                if (TryParse<DataSearchMode>(mode.Trim(), out item))
                    result.Add(item);
                else
                    Alnotor.Log.Write(String.Format(MultiLang.TR.Translate("AZ6r0g-196", "Failed to parse '{0}' value as DataSearchMode."), mode), Log.LogType.Error);
            }
            return result;
        }
    }
}
