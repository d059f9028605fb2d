using Alnotor.Warehouse.Compact.Collections;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// РФИД - тег
    /// </summary>
    public class RfidTag: Expandable
    {
        private readonly string label;

        /// <summary>
        /// Создает РФИД тег
        /// </summary>
        /// <param name="label">Метка тега</param>
        /// <param name="data">Данные, записанные на тег</param>
        public RfidTag(string label, object[] data)
        {
            this.label = label;

            var i = 0;
            // A null data array leaves the tag with a label and no fields.
            if (data != null)
                foreach (var d in data)
                {
                    // Field names follow array positions: data {a, b, c} yields F0, F1, F2. Null
                    // elements are still stored and still use up a number, so indices stay
                    // aligned.
                    SetField("F" + i.ToString(), d);
                    i++;
                }
        }

        /// <summary>
        /// Метка тега
        /// </summary>
        public string Label
        {
            get { return label; }
        }
    }
}
