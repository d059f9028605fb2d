/*
 * Holds settings for editing several fields in one step: a line collection that is created with
 * the object and cannot be replaced, plus a ProcessImmediately flag.
 */
namespace Alnotor.Warehouse
{
    public class MultilineFieldEditAction : VisualAction
    {
        private FieldEditLineCollection lines = new FieldEditLineCollection();

        public MultilineFieldEditAction() : base()
        {
        }

        public FieldEditLineCollection Lines
        {
            get { return lines; }
        }

        public bool ProcessImmediately { get; set; }
    }
}
