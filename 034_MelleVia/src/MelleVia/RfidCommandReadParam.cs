/*
 * A read request for one field, printed as that field's own text.
 */
namespace MelleVia
{
    public class RfidCommandReadParam : RfidCommandParam
    {
        public RfidCommandReadParam(RfidField field) : base(field)
        {
        }

        public override string ToString()
        {
            return base.Field.ToString();
        }
    }   
}
