namespace MelleVia
{
    using System;
    using System.Text;
    using Alnotor.Execution.Bindings;

    /// <summary>
    /// Encapsulates filter to a RFID field.
    /// </summary>
    public class RfidCommandWhereParam : RfidCommandParam
    {
        public RfidCommandWhereParam(RfidField field, object value) : base(field)
        {
            this.Value = value;
        }

        /// <summary>
        /// Shared placeholder field for conditions built by name, until LateBindName resolves them.
        /// </summary>
        private static CustomRfidField nullField = new CustomRfidField("null");

        private string lateBoundName;
        internal void LateBindName()
        {
            if (this.lateBoundName != null)
            {
                // The placeholder field is replaced only when a name was given; otherwise the
                // current field is kept.
                base.Field = KnownRfidFields.Get(this.lateBoundName);
            }
        }

        internal RfidCommandWhereParam(string fieldName, object value) : base(RfidCommandWhereParam.nullField)
        {
            this.lateBoundName = fieldName;
            this.Value = value;
        }

        public object Value { get; set; }

        private BindingCollection bindings = new BindingCollection();
        public BindingCollection Bindings { get { return this.bindings; } }

        public override int GetHashCode()
        {
            // Hash uses the same three parts as Equals, so equal conditions hash alike.
            return this.Field.GetHashCode() ^ (this.Value == null ? 0 : this.Value.GetHashCode()) ^ (this.lateBoundName == null ? 0 : this.lateBoundName.GetHashCode());
        }

        public override bool Equals(object obj)
        {
            RfidCommandWhereParam param = obj as RfidCommandWhereParam;
            if (param == null)
            {
                // Anything that is not a where parameter falls back to reference equality.
                return base.Equals(obj);
            }

            return this.Field.Equals(param.Field) && object.Equals(this.Value, param.Value) && string.Equals(this.lateBoundName, param.lateBoundName);
        }

        public override string ToString()
        {
            StringBuilder result = new StringBuilder();

            result.Append(this.Field.ToString());
            result.Append(" == ");

            // A binding on Value is printed in place of the literal value.
            Binding valueBinding = this.Bindings["Value"];
            if (valueBinding != null)
            {
                result.Append('{').Append(valueBinding.Expression).Append('}');
            }
            else if (this.Value == null)
            {
                result.Append("null");
            }
            else if (this.Value is string)
            {
                result.Append('\"').Append(this.Value).Append('\"');
            }
            else
            {
                result.Append(this.Value);
            }

            return result.ToString();
        }

        /// <summary>
        /// Checks for whether the values match.
        /// </summary>
        /// <param name="tag">Tag instance holding the related field value to compare.</param>
        /// <returns><code>True</code> when related field's value equals to the value to look for; <code>false</code> otherwise.</returns>
        public bool IsTrue(RfidTag tag)
        {
            // Type-sensitive comparison: a boxed int never equals a uint or a string with the same
            // digits.
            return object.Equals(this.Field.GetValue(tag), this.Value);
        }

        /// <summary>
        /// Checks for whether the values don't match.
        /// </summary>
        /// <param name="tag">Tag instance holding the related field value to compare.</param>
        /// <returns><code>False</code> when related field's value equals to the value to look for; <code>true</code> otherwise.</returns>
        public bool IsFalse(RfidTag tag)
        {
            return !this.IsTrue(tag);
        }
    }
}
