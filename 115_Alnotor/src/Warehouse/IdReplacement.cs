/*
 * Records a replacement from one identifier to another, plus a packing flag. Each setter stores
 * and calls its overridable hook only when the value actually changes, so hooks never fire for
 * repeated assignments. The serialization constructor collects all entries into a table and then
 * restores oldId, newId and isPacking by name, converting each through Convertion.Convert. An
 * entry that is absent keeps its default: null for both identifiers and false for the flag.
 */
using System;
using System.Collections;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Text;
using Alnotor.DataCollection;
using Alnotor.Reflect;
using Alnotor.DataCollection.Xml;
using Alnotor.Calculation;

namespace Alnotor.Warehouse
{
    [EntityType(EntityTypeCode.Element), ComVisible(true), ProgId("Alnotor.Warehouse.IdReplacement")]
    [EntityBind("Alnotor.Warehouse.IdReplacement")]
    [Guid("f33caa99-7073-455a-afac-a318120cde98")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class IdReplacement : BusinessObject
    {
        public IdReplacement()
        {
        }

        /// <summary>
        /// Setting fields directly here skips the change hooks.
        /// </summary>
        private IdReplacement(SerializationInfo info, StreamingContext context)
        {
            Hashtable buffer = new Hashtable();
            SerializationInfoEnumerator e = info.GetEnumerator();
            while (e.MoveNext())
            {
                SerializationEntry se = e.Current;
                buffer.Add(se.Name, se.Value);
            }
            if (buffer.Contains("oldId"))
                oldId = Convertion.Convert(buffer["oldId"], typeof(string)) as string;
            if (buffer.Contains("newId"))
                newId = Convertion.Convert(buffer["newId"], typeof(string)) as string;
            if (buffer.Contains("isPacking"))
                isPacking = (bool)Convertion.Convert(buffer["isPacking"], typeof(bool));
        }

        /// <summary>
        /// Старый идентификатор
        /// </summary>
        string oldId;

        public string OldId
        {
            get { return oldId; }
            set
            {
                // Skipping equal values keeps OnOldIdChanged from running when nothing changed.
                if (oldId != value)
                {
                    oldId = value;
                    OnOldIdChanged();
                }
            }
        }

        /// <summary>
        /// Extension point, called after the new old identifier is stored.
        /// </summary>
        protected virtual void OnOldIdChanged()
        {
        }

        /// <summary>
        /// Новый идентификатор
        /// </summary>
        string newId;

        public string NewId
        {
            get { return newId; }
            set
            {
                if (newId != value)
                {
                    newId = value;
                    OnNewIdChanged();
                }
            }
        }

        protected virtual void OnNewIdChanged()
        {
        }

        /// <summary>
        /// True - Для упаковки, false - для линейной позиции
        /// </summary>
        bool isPacking;

        public bool IsPacking
        {
            get { return isPacking; }
            set
            {
                if (isPacking != value)
                {
                    isPacking = value;
                    OnIsPackingChanged();
                }
            }
        }

        protected virtual void OnIsPackingChanged()
        {
        }
    }
}
