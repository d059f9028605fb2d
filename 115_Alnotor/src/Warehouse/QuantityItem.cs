/*
 * Pairs a Packing with a double quantity. Each setter calls its protected virtual hook,
 * OnPackingChanged or OnQuantityChanged, only when the stored value actually changes, so
 * subclasses get change notifications. The private serialization constructor restores both fields
 * directly and so never raises those hooks.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Alnotor.DataCollection.Attributes;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Provides the item of quantities
    /// </summary>
    [Guid("f3bcc8b6-91ce-4d72-83cc-1d56aa709fb1")]
    [ComVisible(true)]
    [ProgId("Alnotor.Warehouse.QuantityItem")]
    #pragma warning disable 612
    [ClassInterface(ClassInterfaceType.AutoDual)]
    #pragma warning restore 612
    [EntityType(EntityTypeCode.Entity)]
    [EntityBind("Alnotor.Warehouse.QuantityItem")]
    public class QuantityItem
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public QuantityItem()
        {

        }

        #region Serialization

        /// <summary>
        /// Every entry is copied into a Hashtable so each field can be restored only if its name is
        /// present; a missing entry leaves packing null and quantity 0.
        /// </summary>
        private QuantityItem(SerializationInfo info, StreamingContext context)
        {
            System.Collections.Hashtable values = new System.Collections.Hashtable();
            SerializationInfoEnumerator infoEnum = info.GetEnumerator();
            while (infoEnum.MoveNext())
            {
                SerializationEntry entry = infoEnum.Current;
                values.Add(entry.Name, entry.Value);
            }

            if (values.Contains("packing"))
                this.packing = Alnotor.DataCollection.Convertion.Convert(values["packing"], typeof(Packing)) as Packing;
            // The result is unboxed as double, so Convert must return a boxed double or the cast
            // throws.
            if (values.Contains("quantity"))
                this.quantity = (double)Alnotor.DataCollection.Convertion.Convert(values["quantity"], typeof(double));
        }

        #endregion // Serialization



        private Packing packing;
        /// <summary>
        /// Packing
        /// </summary>
        public Packing Packing
        {
            set
            {
                // Assigning a value equal to the current one does not raise OnPackingChanged.
                if (packing != value)
                {
                    packing = value;
                    OnPackingChanged();
                }
            }
            get
            {
                return packing;
            }
        }

        #region Property changes

        /// <summary>
        /// Provides the changing of the packing
        /// </summary>
        protected virtual void OnPackingChanged()
        {
        }


        #endregion // Property changes

        private double quantity;
        /// <summary>
        /// Quantity size
        /// </summary>
        public double Quantity
        {
            set
            {
                // Uses IEEE comparison, so assigning NaN while the value is already NaN still
                // counts as a change and raises OnQuantityChanged.
                if (quantity != value)
                {
                    quantity = value;
                    OnQuantityChanged();
                }
            }
            get
            {
                return quantity;
            }
        }

        #region Property changes

        /// <summary>
        /// Provides the changing of the quantity
        /// </summary>
        protected virtual void OnQuantityChanged()
        {
        }

        #endregion // Property changes
    }

}
