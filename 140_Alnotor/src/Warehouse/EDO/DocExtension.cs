/*
 * Treats a document as unlicensed only when it declares fewer than three items and its
 * ТранспортныеУпаковки table is missing or empty.
 */
namespace Alnotor.Warehouse.EDO
{
    public static class DocExtension
    {
        public static bool isUnLicensed(this Document doc)
        {
            if (doc.DeclaredItems.Count >= 3)
                return false;

            if (doc.Tables.FindByName("ТранспортныеУпаковки")?.Rows?.Count > 0)
            {
                return false;
            }

            return true;
        }
    }
}
