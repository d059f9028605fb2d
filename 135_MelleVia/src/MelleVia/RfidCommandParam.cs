using System;
using System.Collections.ObjectModel;

namespace MelleVia
{
    /// <summary>
    /// Basic command parameter
    /// </summary>
    public abstract class RfidCommandParam
    {
        /// <summary>
        /// Adding parameter to the command
        /// </summary>
        /// <param name="field"></param>
        protected RfidCommandParam(RfidField field)
        {
            // Every parameter must be tied to a field, since the collection looks parameters up by
            // it.
            if (field == null)
                throw new ArgumentNullException("field");

            Field = field;
        }

        /// <summary>
        /// Field of data
        /// </summary>
        public RfidField Field { get; protected set; }
    }

    /// <summary>
    /// Collection
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class RfidCommandParamCollection<T> : Collection<T> where T : RfidCommandParam
    {

        /// <summary>
        /// A few more steps
        /// </summary>
        /// <param name="items"></param>
        public void AddRange(System.Collections.Generic.IEnumerable<T> items)
        {
            // Items are added one at a time through Add, so any Collection insert override runs
            // for each.
            foreach (T item in items)
            {
                Add(item);
            }
        }

        /// <summary>
        /// A set of parameters by the field
        /// </summary>
        /// <param name="field"></param>
        /// <returns></returns>
        public T this[RfidField field]
        {
            get
            {
                // The match is by reference, so an equal but separate field instance is not found;
                // the first match wins and null means none.
                foreach (T param in this)
                    if (ReferenceEquals(param.Field, field))
                        return param;

                return null;
            }
        }
    }
}
