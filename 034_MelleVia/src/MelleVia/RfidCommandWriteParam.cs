namespace MelleVia
{
    using System;
    using System.Text;
    using Alnotor.Execution.Bindings;

    /// <summary>
    /// Encapsulates a mapping between RFID field and its value.
    /// </summary>
    public class RfidCommandWriteParam : RfidCommandParam
    {
        public RfidCommandWriteParam(RfidField field, object value) : base(field)
        {
            this.Value = value;
        }

        private BindingCollection bindings = new BindingCollection();
        public BindingCollection Bindings { get { return this.bindings; } }

        /// <summary>
        /// Encapsulates value to write.
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// Gets or sets convertion mode.
        /// <remarks>This field applies to tags of kind '<see cref="CustomRfidField"/>'.</remarks>
        /// </summary>
        public CustomRfidFieldConvertion Convertion { get; set; }

        /// <summary>
        /// Whether the written bank is locked for good after the write (the command's "lock" part; written from
        /// RfidCommandParserV2).
        /// </summary>
        public bool Permalocked { get; set; }

        public override string ToString()
        {
            StringBuilder result = new StringBuilder();

            result.Append(this.Field.ToString());

            // write value assign operator
            result.Append(" = ");

            // The conversion is printed only when it is not the default, as "(hex)" for example.
            if (this.Convertion != CustomRfidFieldConvertion.Default)
            {
                result.Append('(').Append(this.Convertion.ToString().ToLower()).Append(')');
            }

            // A binding on Value is passed along with the literal value for printing.
            Binding.ValueToString(result, this.Value, this.Bindings["Value"]);

            return result.ToString();
        }
    }
}
