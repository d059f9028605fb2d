/*
 * Request for MoneyOperation: the base token and cash box number plus an operation type and a sum.
 */
using CodeBetter.Json;

namespace Alnotor.Compact.Core.CashRegister.WebKassa
{
    [SerializeIncludingBase]
    public class WebKassaApiMoneyBoxRequest
        : WebKassaApiCommonRequestBase
    {
        /// <summary>
        /// WebKassaApi sets 0 here for a deposit and 1 for a payout.
        /// </summary>
        long OperationType;
        decimal Sum;

        public long OperationTypeValue
        {
            get { return OperationType; }
            set { OperationType = value; }
        }

        public decimal SumValue
        {
            get { return Sum; }
            set { Sum = value; }
        }
    }
}
