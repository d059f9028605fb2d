using System;
using System.Collections;

namespace Alnotor.Reporting
{
    /// <summary>
    /// The sum(collection, field) formula of report templates.
    /// </summary>
    public static class Object_SumExternalMethods
    {
        /// <summary>The sum of the field (a path) over the items of a collection; 0 for null.</summary>
        public static object SumGeneric(this object items, string path)
        {
            decimal sum = 0;
            if (items == null) return sum;
            foreach (object item in FlowDocumentReportTemplate.ToEnumerable(items))
            {
                object value = string.IsNullOrEmpty(path) ? item : Evaluation.Evaluate(item, path);
                if (value != null && !(value is DBNull))
                    sum += Convert.ToDecimal(value);
            }
            return sum;
        }
    }

    public static class FlowDocumentReportTemplate_ExternalMethods
    {
        /// <summary>Prints the template as it is designed, with no data, as a design preview.</summary>
        public static bool PrintFlowDocumentReportTemplate(this FlowDocumentReportTemplate template)
        {
            return template.Print(new object[] { null }, new AdditionalPrintOptions(true, true));
        }
    }
}
