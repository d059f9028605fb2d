namespace Alnotor.GlyphDesigner
{
    /// <summary>
    /// Fills a whole table instead of setting a property, so the property path is empty and never
    /// used.
    /// </summary>
    public class TableDataBinding : DataBinding
    {
        public TableDataBinding(string objectId, string bindingName)
            
            : base(objectId, "", bindingName)
        {
        }

        public TableDataBinding()
        { }

        public override void BindData(object target, object data)
        {
            // The target must be a TableGlyph; anything else throws NullReferenceException.
            TableGlyph glyph = target as TableGlyph;
            TableXRControl element = glyph.Table;

            // Gets the raw data, with no template lookup or formatting as in the base class.
            element.FillTable(data);
        }
    }
}
