namespace MultiLang {
    internal class ml_DescriptionAttribute : System.ComponentModel.DescriptionAttribute {
        public ml_DescriptionAttribute(string StringID, string Text) : base(TR.Translate(StringID, Text)) { }        
    }
    internal class ml_DisplayNameAttribute : System.ComponentModel.DisplayNameAttribute {
        public ml_DisplayNameAttribute(string StringID, string Text) : base(TR.Translate(StringID, Text)) { }
    }
}
