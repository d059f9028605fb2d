/*
 * Reply to the Cashboxes call, read through a count and an index.
 */
namespace Alnotor.Compact.Core.CashRegister.WebKassa
{
    public class WebKassaApiCashBoxListRespond
    {
        WebKassaApiCashBoxListNode[] List;

        /// <summary>
        /// A null list counts as zero, but GetCashBox has no such guard and throws on a null list
        /// or an index out of range.
        /// </summary>
        public int CashBoxCount { get { return (List == null) ? 0 : List.Length; } }

        public WebKassaApiCashBoxListNode GetCashBox(int index)
        {
            return List[index];
        }
    }
}
