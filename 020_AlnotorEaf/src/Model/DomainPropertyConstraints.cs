/*
 * Ties a constraint collection to the property it belongs to and runs every constraint on a value,
 * passing that property along. Validation gathers all results into one ValidationResult, and
 * formatting passes the value through the constraints in order.
 */
using Alnotor;

namespace Alnotor.Eaf.Model
{
    public class DomainPropertyConstraints : DomainPropertyConstraintCollection
    {
        private DomainPropertyInfo owner;

        public DomainPropertyConstraints(DomainPropertyInfo owner)
        {
            this.owner = owner;
        }

        public ValidationResult Validate(DomainObject obj, object value)
        {
            var r = new ValidationResult(obj);
            Validate(obj, value, r);
            return r;
        }

        public virtual void Validate(DomainObject obj, object value, ValidationResult result)
        {
            foreach (var constraint in this)
                constraint.Validate(obj, owner, value, result);
        }

        public virtual object Format(DomainObject obj, object value)
        {
            // Each constraint receives the previous one's output, so with two constraints the
            // result is the second applied to the first's result.
            foreach (var constraint in this)
                value = constraint.Format(obj, owner, value);
            return value;
        }
    }
}
