/*
 * Provides a typed list of ItemsColumn objects and the Length value used for column widths. The
 * collection accepts only ItemsColumn instances, refuses to replace an element in place, and can
 * total the widths of its columns in one unit. Length pairs an integer with pixel or percent units
 * and converts to and from text such as "120" or "30%".
 */
namespace Alnotor.Warehouse
{
    using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using Alnotor;
using Alnotor.Warehouse.Design;


    public class ItemsColumnCollection : System.Collections.CollectionBase
    {
        public ItemsColumnCollection()
        {

        }

        /// <summary>
        /// Each element is validated before AddRange because InnerList bypasses the CollectionBase
        /// hooks. One bad element therefore rejects the whole batch before anything is added.
        /// </summary>
        public ItemsColumnCollection(System.Collections.ICollection collection)
        {
            if(collection == null)
                throw new System.ArgumentNullException("collection");
            foreach(object val in collection)
                OnValidate(val);
            InnerList.AddRange(collection);
        }

        protected override void OnValidate(object element)
        {
            // IsAssignableFrom lets subclasses of ItemsColumn in as well; null is rejected, with
            // "<null>" in the message.
            if(element == null || !(typeof(Alnotor.Warehouse.ItemsColumn).IsAssignableFrom(element.GetType())))
                throw new System.ArgumentException(string.Format("{0} cannot contain '{1}'. It can only contain objects of {2} type", this.GetType().ToString(), (element == null ? "<null>" : element.ToString()), typeof(Alnotor.Warehouse.ItemsColumn).FullName));
            base.OnValidate(element);
        }

        protected override void OnSet(int index, object oldValue, object newValue)
        {
            // Any assignment through the IList indexer throws, so an element can be removed and
            // added again but not replaced.
            throw new System.NotSupportedException();
        }

        public int Add(ItemsColumn column)
        {
            return List.Add(column);
        }

        public int IndexOf(ItemsColumn column)
        {
            return List.IndexOf(column);
        }

        public bool Contains(ItemsColumn column)
        {
            return List.Contains(column);
        }

        public void Remove(ItemsColumn column)
        {
            List.Remove(column);
        }

        public ItemsColumn this[int index]
        {
            get
            {
                return (ItemsColumn)(List[index]);
            }
        }

        public int GetTotalPixels() { return GetTotalWidth(LengthUnits.Pixels); }
        public int GetTotalPercents() { return GetTotalWidth(LengthUnits.Percents); }
        /// <summary>
        /// Sums only the columns in the given units: widths of 100 px, 50 px and 30% give 150 from
        /// GetTotalPixels and 30 from GetTotalPercents.
        /// </summary>
        public int GetTotalWidth(LengthUnits units)
        {
            int result = 0;

            foreach(ItemsColumn col in this)
                if(col.Width.Units == units)
                    result += col.Width.Value;

            return result;
        }
    }
    [TypeConverter(typeof(LengthConverter))]
    public struct Length
    {
        int value;
        LengthUnits units;

        public Length(int value, LengthUnits units)
        {
            this.value = value;
            this.units = units;
        }

        public int Value { get { return value; } set { this.value = value; } }
        public LengthUnits Units { get { return units; } set { units = value; } }

        public static Length Parse(string str)
        {
            // A null string gives the default Length: value 0 and the zero value of LengthUnits.
            if (str == null) return new Length();

            int value = 0;

            str = str.Trim();

            LengthUnits units;
            // "25%" gives 25 percent. The text before the sign must parse as a whole, so "abc%"
            // throws FormatException.
            if (str.EndsWith("%"))
            {
                value = int.Parse(str.Substring(0, str.Length - 1).Trim());
                units = LengthUnits.Percents;
            }
            else
            {
                System.Text.StringBuilder number = new System.Text.StringBuilder();
                // Reads the leading digits only and drops the rest, so "120px" gives 120 pixels.
                // An empty string, or one starting with a sign or a letter, leaves no digits, and
                // int.Parse throws.
                foreach (char ch in str)
                {
                    if (char.IsDigit(ch))
                        number.Append(ch);
                    else
                        break;
                }
                value = int.Parse(number.ToString());
                units = LengthUnits.Pixels;
            }

            return new Length(value, units);
        }

        public override string ToString()
        {
            // Pixels are written without a suffix, so Parse("120px").ToString() returns "120",
            // which parses back to the same value.
            if(units == LengthUnits.Percents)
                return value.ToString() + "%";
            else
                return value.ToString();
        }
    }

}
