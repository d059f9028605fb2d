namespace Alnotor.GlyphDesigner
{
    /// <summary>
    /// A binding whose target property is always "Text".
    /// </summary>
    public class TextDataBinding : DataBinding
    {
        public TextDataBinding(string objectId, string bindingName)
            : base(objectId, "Text", bindingName)
        {
        }

        public TextDataBinding()
        { }
    }
}
