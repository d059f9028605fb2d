/*
 * Validates a document by setting its "DocumentValidationState" field to 0, then running the
 * checks picked for the document's type name in the order they were added. Only "Поступление" has
 * checks here; any other type gets an empty list, so the reset is the only effect.
 */
using Alnotor.Common;
using Alnotor.Warehouse;
using System.Collections.Generic;

namespace SmartsExchange
{
	public class DocumentValidator
    {
        public static void ValidateDocument(Document doc)
        {
            // A null document returns at once, with nothing set or checked.
            if (doc == null)
                return;

            doc.SetField("DocumentValidationState", 0);

            List<SimpleDocumentValidator> validators = getValidatorsFor(doc.DocumentTypeName);
            foreach (var v in validators)
            {
                v.CheckDocument(doc);
            }
        }

        private static List<SimpleDocumentValidator> getValidatorsFor(string documentTypeName)
        {
            List<SimpleDocumentValidator> validators = new List<SimpleDocumentValidator>();
            switch (documentTypeName)
            {
                case "Поступление"://Поступление
                    validators.Add(new ItemsExistsValidator("DeclaredItems"));
                    validators.Add(new TableExistsValidator("Коробки"));

                    // Box rows are checked against parents in the box table itself, then item rows
                    // against that same box table, both using the same pair of column names.
                    validators.Add(new ParentExistsValidator("Коробки", "Коробки", "СерийныйНомерКоробки", "ШКРодителяПлан"));
                    validators.Add(new ParentExistsValidator("Коробки", "DeclaredItems", "СерийныйНомерКоробки", "ШКРодителяПлан"));
                    
                    break;
            }
            return validators;
        }

    }

}
