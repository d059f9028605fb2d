/*
 * A thread-safe list of strings that rejects duplicates when constructed with checkUnique set. No
 * member changes the flag after construction.
 */
using System;
using System.Runtime.InteropServices;
using Alnotor.Collections;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
    [Serializable]
    [ProgId("Alnotor.Warehouse.StringCollection")]
    [EntityType(EntityTypeCode.Collection)]
    [LocalizedName("Printer[]", "")]
    public class StringCollection : ThreadSafeCollection<String>
    {
        private bool checkUnique;

        public StringCollection()
        {
        }

        public StringCollection(bool checkUnique)
        {
            this.checkUnique = checkUnique;
        }

        public StringCollection(String[] collection)
        {
            // This constructor leaves checkUnique false, so repeated strings in the array are
            // never rejected.
            AddRange(collection);
        }

        public bool CheckUnique
        {
            get { return checkUnique; }
        }

        /// <summary>
        /// When checkUnique is on and the value is already present, this throws an Exception whose
        /// message quotes the value.
        /// </summary>
        protected override void OnInsert(int index, String value)
        {
            if (checkUnique && Contains(value))
            {
                throw new Exception(String.Format("'{0}' уже содержится в коллекции строк", value));
            }
        }
    }
}
