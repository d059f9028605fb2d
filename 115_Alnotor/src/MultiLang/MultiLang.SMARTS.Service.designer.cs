namespace MultiLang {
    internal class ml_CategoryAttribute : System.ComponentModel.CategoryAttribute {
        public ml_CategoryAttribute(string StringID, string Text) : base(TR.Translate(StringID, Text)) { }        
    }
}
