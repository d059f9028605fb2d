namespace MultiLang {
    internal class ml_DisplayTypeName : Alnotor.Warehouse.Design.DisplayTypeNameAttribute {
        public ml_DisplayTypeName(string StringID, string Text) : base(TR.Translate(StringID, Text)) { }
    }
    internal class ml_DisplayGroup : Alnotor.Warehouse.Design.DisplayGroupAttribute {
        public ml_DisplayGroup(string StringID, string Text) : base(TR.Translate(StringID, Text)) { }
    }

}
