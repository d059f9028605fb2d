using Alnotor.Warehouse;

namespace SmartsExchange
{
    /// <summary>
    /// Field and table names under which a document type keeps the EGAIS data: the box table, the
    /// item fields read back from a finished document, and the header settings of the waybill.
    /// The item and box names are those ExchangeForSmarts writes into the document.
    /// </summary>
    public class DocTypeConfig
    {
        public string BoxesTableName = "Коробки";
        public string BoxIdField = "Ид";
        public string BoxParentField = "РодительПлан";
        public string BoxStateField = "Статус";
        public string ItemStateField = "ПоПлану";
        public string ItemParentField = "РодительПлан";
        public string FormAField = "КодФормыА";
        public string FormBField = "КодФормыБ";

        /// <summary>Header fields; null where the type keeps no such setting.</summary>
        public string BottlesInTheBoxField;
        public string BoxesInThepaletteField;
        public string AlcoDMField;
        public string RangeCheckingModeField;
        public string WorkinModeField;

        public static DocTypeConfig GetFor(string documentTypeName)
        {
            return GetFor(ExchangeForSmarts.StringToDocType(documentTypeName ?? string.Empty));
        }

        /// <summary>
        /// The EGAIS types keep the waybill header settings; a general document keeps none.
        /// </summary>
        public static DocTypeConfig GetFor(DocumentTypes type)
        {
            var config = new DocTypeConfig();
            if (type != DocumentTypes.General)
            {
                config.BottlesInTheBoxField = "БутылокВКоробке";
                config.BoxesInThepaletteField = "КоробокВПалете";
                config.AlcoDMField = "АлкоДМ";
                config.RangeCheckingModeField = "ПроверкаДиапазона";
                config.WorkinModeField = "РежимРаботы";
            }
            return config;
        }

        public string GetItemState(DocumentItem item)
        {
            return item.GetStringField(ItemStateField);
        }

        public string GetParentField(DocumentItem item)
        {
            return item.GetStringField(ItemParentField);
        }

        public string GetFormA(DocumentItem item)
        {
            return item.GetStringField(FormAField);
        }

        public string GetFormB(DocumentItem item)
        {
            return item.GetStringField(FormBField);
        }

        public string GetBoxState(Row row)
        {
            return row.GetStringField(BoxStateField);
        }

        public DocumentTable getBoxesTable(Document doc)
        {
            return doc.Tables.FindByName(BoxesTableName);
        }

        /// <summary>
        /// The box serial number is its barcode.
        /// </summary>
        public string BoxSerialNumber(string barcode)
        {
            return barcode;
        }
    }
}
