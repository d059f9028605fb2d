/*
 * Ties a command parameter to exactly one non-null RfidField, and gathers such parameters in a
 * collection that can be filled from any sequence and searched by field.
 */
namespace MelleVia
{
    using System;
    using System.Collections.ObjectModel;
    using System.Collections.Generic;

    public abstract class RfidCommandParam
    {
        protected RfidCommandParam(RfidField field)
        {
            if (field == null)
            {
                throw new ArgumentNullException("field");
            }

            this.Field = field;
        }

        /// <summary>
        /// Encapsulates a related RFID field.
        /// </summary>
        public RfidField Field { get; protected set; }
    }

    public class RfidCommandParamCollection<T> : Collection<T> where T : RfidCommandParam
    {
        public void AddRange(IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                this.Add(item);
            }
        }

        /// <summary>
        /// A linear scan that compares fields by reference; among duplicates the first match wins,
        /// and a missing field gives null.
        /// </summary>
        public T this[RfidField field]
        {
            get
            {
                foreach (T item in this)
                {
                    if (item.Field == field)
                    {
                        return item;
                    }
                }

                return null;
            }
        }
    }
}
