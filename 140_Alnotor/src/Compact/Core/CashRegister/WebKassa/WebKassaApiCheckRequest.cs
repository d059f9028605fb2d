/*
 * Request body for the Check call. It holds an operation type, positions, payments, optional
 * change, a rounding type, an external check number and a customer email. WebKassaApi.Check fills
 * in the token and cash box number on top of these. Positions and payments are arrays that grow by
 * one element on each add.
 */
using System;
using CodeBetter.Json;

namespace Alnotor.Compact.Core.CashRegister.WebKassa
{
    [SerializeIncludingBase]
    public class WebKassaApiCheckRequest
        : WebKassaApiCommonRequestBase
    {
        /// <summary>
        /// Stored as a number; OperationTypeValue converts it to and from the OperationType enum.
        /// </summary>
        long OperationType;
        WebKassaApiPositionType[] Positions;
        WebKassaApiPaymentType[] Payments;
        /// <summary>
        /// Null leaves the change unset; ChangeValue passes the value through unchanged.
        /// </summary>
        decimal? Change;
        int RoundType;
        string ExternalCheckNumber;
        string CustomerEmail;

        /// <summary>
        /// Copies the old array into a new one that is one element longer and puts pos last. After
        /// three adds, Positions has length 3 in insertion order.
        /// </summary>
        public void AddPosition(WebKassaApiPositionType pos)
        {
            var currentList = this.Positions;
            this.Positions = new WebKassaApiPositionType[PositionCount + 1];
            if (currentList != null)
                Array.Copy(currentList, this.Positions, currentList.Length);
            this.Positions[Positions.Length - 1] = pos;
        }

        /// <summary>
        /// Throws if nothing has been added, because Positions is then null.
        /// </summary>
        public WebKassaApiPositionType GetPosition(int index)
        {
            return Positions[index];
        }

        /// <summary>
        /// Resets to null rather than to an empty array; PositionCount still reads 0 afterwards.
        /// </summary>
        public void ClearPositions()
        {
            Positions = null;
        }

        /// <summary>
        /// Grows the payment array in the same way as AddPosition, so payments keep their insertion
        /// order.
        /// </summary>
        public void AddPayment(WebKassaApiPaymentType payment)
        {
            var currentList = this.Payments;
            this.Payments = new WebKassaApiPaymentType[PaymentCount + 1];
            if (currentList != null)
                Array.Copy(currentList, this.Payments, currentList.Length);
            this.Payments[Payments.Length - 1] = payment;
        }

        public WebKassaApiPaymentType GetPayment(int index)
        {
            return Payments[index];
        }

        public void ClearPayments()
        {
            Payments = null;
        }

        public OperationType OperationTypeValue
        {
            get { return (OperationType) OperationType; }
            set { OperationType = (int) value; }
        }
        
        public int PositionCount { get { return (Positions == null)? 0 : Positions.Length; } }
        public int PaymentCount { get { return (Payments == null) ? 0 : Payments.Length; } }

        public decimal? ChangeValue
        {
            get { return  Change; }
            set {  Change = value; }
        }

        /// <summary>
        /// Stored as an int and cast to and from the RoundType enum on each access.
        /// </summary>
        public RoundType RoundTypeValue
        {
            get { return (RoundType) RoundType; }
            set { RoundType = (int) value; }
        }

        public string ExternalCheckNumberValue
        {
            get { return ExternalCheckNumber; }
            set { ExternalCheckNumber = value; }
        }

        public string CustomerEmailValue
        {
            get { return CustomerEmail; }
            set { CustomerEmail = value; }
        }
    }
}
