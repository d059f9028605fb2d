/*
 * Holds Z-report totals: money sums and counts for sales, refunds, cancellations, purchases,
 * reversals, deposits and payouts, payment amounts split between cash and three further payment
 * types, earnings and shift totals. Each property setter stores the value and calls a matching
 * empty virtual hook only when the value actually changes, so a subclass can react to individual
 * edits. The IExpandable members expose the same properties by name through reflection. GetField
 * and SetField resolve a property case-insensitively, and SetField converts incoming values to the
 * property's type. Fields keeps no free-form values.
 */
using System;
using System.Text;

using Alnotor.DataCollection;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Z-отчет по всем кассам
	/// </summary>
	[ComVisible(false)]
	public class ZReport : BusinessObject, IExpandable     
	{
        public ZReport()
        {
        }

         #region change notifications
        /// <summary>
        /// These hooks do nothing here; the property setters call them only after a changed value
        /// is stored, so overriding one gives a subclass a per-property change notification.
        /// </summary>
        protected virtual void OnSumSale() { }
        protected virtual void OnSumRefundSale() { }
        protected virtual void OnSumCancellationSale() { }
        protected virtual void OnSumPurchase() { }
        protected virtual void OnSumRefundPurchase() { }
        protected virtual void OnSumReversalSale() { }

        /// <summary>
        /// Each payment-method group has five hooks, one per operation kind: sale, refund of sale,
        /// cancellation, purchase and refund of purchase. Reversal, deposit and payout are not
        /// split by payment method.
        /// </summary>
        protected virtual void OnPaymentCashInSale() { }
        protected virtual void OnPaymentCashInRefundSale() { }
        protected virtual void OnPaymentCashInCancellationSale() { }
        protected virtual void OnPaymentCashInPurchase() { }
        protected virtual void OnPaymentCashInRefundPurchase() { }

        protected virtual void OnPaymentType2Sale() { }
        protected virtual void OnPaymentType2RefundSale() { }
        protected virtual void OnPaymentType2CancellationSale() { }
        protected virtual void OnPaymentType2Purchase() { }
        protected virtual void OnPaymentType2RefundPurchase() { }

        protected virtual void OnPaymentType3Sale() { }
        protected virtual void OnPaymentType3RefundSale() { }
        protected virtual void OnPaymentType3CancellationSale() { }
        protected virtual void OnPaymentType3Purchase() { }
        protected virtual void OnPaymentType3RefundPurchase() { }
        
        protected virtual void OnPaymentType4Sale() { }
        protected virtual void OnPaymentType4RefundSale() { }
        protected virtual void OnPaymentType4CancellationSale() { }
        protected virtual void OnPaymentType4Purchase() { }
        protected virtual void OnPaymentType4RefundPurchase() { }
        
        protected virtual void OnSumDeposit() { }
        protected virtual void OnSumPayout() { }

        /// <summary>
        /// Every sum hook has a matching count hook, including reversal, deposit and payout, so
        /// sums and counts can be watched in pairs.
        /// </summary>
        protected virtual void OnQtySale() { }
        protected virtual void OnQtyRefundSale() { }
        protected virtual void OnQtyCancellationSale() { }
        protected virtual void OnQtyPurchase() { }
        protected virtual void OnQtyRefundPurchase() { }
        protected virtual void OnQtyReversalSale() { }
        protected virtual void OnQtyDeposit() { }
        protected virtual void OnQtyPayout() { }

        protected virtual void OnEarnings() { }

        protected virtual void OnSumShiftSale() { }
        protected virtual void OnSumShiftPurchase() { }

        #endregion

        #region properties

        /// <summary>
        /// Money fields are doubles that start at 0.0. The setter compares with exact !=, so
        /// assigning 0.0 again fires no hook, while a value that differs only by rounding, such as
        /// 0.1+0.2 against a stored 0.3, counts as a change and fires it.
        /// </summary>
        double sumSale = 0.0;
		public double SumSale
		{
			get { return this.sumSale; }
			set { 
				if (this.sumSale != value) {
					this.sumSale = value;
					OnSumSale();
				}
			}
		}

		double sumRefundSale = 0.0;
		public double SumRefundSale
		{
			get { return this.sumRefundSale; }
			set { 
				if (this.sumRefundSale != value) {
					this.sumRefundSale = value;
					OnSumRefundSale();
				}
			}
		}

		double sumCancellationSale = 0.0;
		public double SumCancellationSale
		{
			get { return this.sumCancellationSale; }
			set { 
				if (this.sumCancellationSale != value) {
					this.sumCancellationSale = value;
					OnSumCancellationSale();
				}
			}
		}

		double sumPurchase = 0.0;
		public double SumPurchase
		{
			get { return this.sumPurchase; }
			set { 
				if (this.sumPurchase != value) {
					this.sumPurchase = value;
					OnSumPurchase();
				}
			}
		}

		double sumRefundPurchase = 0.0;
		public double SumRefundPurchase
		{
			get { return this.sumRefundPurchase; }
			set { 
				if (this.sumRefundPurchase != value) {
					this.sumRefundPurchase = value;
					OnSumRefundPurchase();
				}
			}
		}

		double sumReversalSale = 0.0;
		public double SumReversalSale
		{
			get { return this.sumReversalSale; }
			set { 
				if (this.sumReversalSale != value) {
					this.sumReversalSale = value;
					OnSumReversalSale();
				}
			}
		}

		/// <summary>
		/// Cash payment amounts, split by the same five operation kinds as the hooks above.
		/// Together with the PaymentType2, PaymentType3 and PaymentType4 groups they form four
		/// parallel payment-method columns that share one change-only setter pattern.
		/// </summary>
		double paymentCashInSale = 0.0;
		public double PaymentCashInSale
		{
			get { return this.paymentCashInSale; }
			set { 
				if (this.paymentCashInSale != value) {
					this.paymentCashInSale = value;
					OnPaymentCashInSale();
				}
			}
		}

		double paymentCashInRefundSale = 0.0;
		public double PaymentCashInRefundSale
		{
			get { return this.paymentCashInRefundSale; }
			set { 
				if (this.paymentCashInRefundSale != value) {
					this.paymentCashInRefundSale = value;
					OnPaymentCashInRefundSale();
				}
			}
		}

		double paymentCashInCancellationSale = 0.0;
		public double PaymentCashInCancellationSale
		{
			get { return this.paymentCashInCancellationSale; }
			set { 
				if (this.paymentCashInCancellationSale != value) {
					this.paymentCashInCancellationSale = value;
					OnPaymentCashInCancellationSale();
				}
			}
		}

		double paymentCashInPurchase = 0.0;
		public double PaymentCashInPurchase
		{
			get { return this.paymentCashInPurchase; }
			set { 
				if (this.paymentCashInPurchase != value) {
					this.paymentCashInPurchase = value;
					OnPaymentCashInPurchase();
				}
			}
		}

		double paymentCashInRefundPurchase = 0.0;
		public double PaymentCashInRefundPurchase
		{
			get { return this.paymentCashInRefundPurchase; }
			set { 
				if (this.paymentCashInRefundPurchase != value) {
					this.paymentCashInRefundPurchase = value;
					OnPaymentCashInRefundPurchase();
				}
			}
		}

		/// <summary>
		/// The second payment method's amounts follow exactly the cash layout, so adding an
		/// operation kind means adding a field, property and hook to each of the four groups.
		/// </summary>
		double paymentType2Sale = 0.0;
		public double PaymentType2Sale
		{
			get { return this.paymentType2Sale; }
			set { 
				if (this.paymentType2Sale != value) {
					this.paymentType2Sale = value;
					OnPaymentType2Sale();
				}
			}
		}

		double paymentType2RefundSale = 0.0;
		public double PaymentType2RefundSale
		{
			get { return this.paymentType2RefundSale; }
			set { 
				if (this.paymentType2RefundSale != value) {
					this.paymentType2RefundSale = value;
					OnPaymentType2RefundSale();
				}
			}
		}

		double paymentType2CancellationSale = 0.0;
		public double PaymentType2CancellationSale
		{
			get { return this.paymentType2CancellationSale; }
			set { 
				if (this.paymentType2CancellationSale != value) {
					this.paymentType2CancellationSale = value;
					OnPaymentType2CancellationSale();
				}
			}
		}

		double paymentType2Purchase = 0.0;
		public double PaymentType2Purchase
		{
			get { return this.paymentType2Purchase; }
			set { 
				if (this.paymentType2Purchase != value) {
					this.paymentType2Purchase = value;
					OnPaymentType2Purchase();
				}
			}
		}

		double paymentType2RefundPurchase = 0.0;
		public double PaymentType2RefundPurchase
		{
			get { return this.paymentType2RefundPurchase; }
			set { 
				if (this.paymentType2RefundPurchase != value) {
					this.paymentType2RefundPurchase = value;
					OnPaymentType2RefundPurchase();
				}
			}
		}

		/// <summary>
		/// Third payment method, same five operation kinds and same change-only setters as the
		/// groups above.
		/// </summary>
		double paymentType3Sale = 0.0;
		public double PaymentType3Sale
		{
			get { return this.paymentType3Sale; }
			set { 
				if (this.paymentType3Sale != value) {
					this.paymentType3Sale = value;
					OnPaymentType3Sale();
				}
			}
		}

		double paymentType3RefundSale = 0.0;
		public double PaymentType3RefundSale
		{
			get { return this.paymentType3RefundSale; }
			set { 
				if (this.paymentType3RefundSale != value) {
					this.paymentType3RefundSale = value;
					OnPaymentType3RefundSale();
				}
			}
		}

		double paymentType3CancellationSale = 0.0;
		public double PaymentType3CancellationSale
		{
			get { return this.paymentType3CancellationSale; }
			set { 
				if (this.paymentType3CancellationSale != value) {
					this.paymentType3CancellationSale = value;
					OnPaymentType3CancellationSale();
				}
			}
		}

		double paymentType3Purchase = 0.0;
		public double PaymentType3Purchase
		{
			get { return this.paymentType3Purchase; }
			set { 
				if (this.paymentType3Purchase != value) {
					this.paymentType3Purchase = value;
					OnPaymentType3Purchase();
				}
			}
		}

		double paymentType3RefundPurchase = 0.0;
		public double PaymentType3RefundPurchase
		{
			get { return this.paymentType3RefundPurchase; }
			set { 
				if (this.paymentType3RefundPurchase != value) {
					this.paymentType3RefundPurchase = value;
					OnPaymentType3RefundPurchase();
				}
			}
		}

		/// <summary>
		/// Fourth payment method, which closes the set of four payment columns.
		/// </summary>
		double paymentType4Sale = 0.0;
		public double PaymentType4Sale
		{
			get { return this.paymentType4Sale; }
			set { 
				if (this.paymentType4Sale != value) {
					this.paymentType4Sale = value;
					OnPaymentType4Sale();
				}
			}
		}

		double paymentType4RefundSale = 0.0;
		public double PaymentType4RefundSale
		{
			get { return this.paymentType4RefundSale; }
			set { 
				if (this.paymentType4RefundSale != value) {
					this.paymentType4RefundSale = value;
					OnPaymentType4RefundSale();
				}
			}
		}

		double paymentType4CancellationSale = 0.0;
		public double PaymentType4CancellationSale
		{
			get { return this.paymentType4CancellationSale; }
			set { 
				if (this.paymentType4CancellationSale != value) {
					this.paymentType4CancellationSale = value;
					OnPaymentType4CancellationSale();
				}
			}
		}

		double paymentType4Purchase = 0.0;
		public double PaymentType4Purchase
		{
			get { return this.paymentType4Purchase; }
			set { 
				if (this.paymentType4Purchase != value) {
					this.paymentType4Purchase = value;
					OnPaymentType4Purchase();
				}
			}
		}

		double paymentType4RefundPurchase = 0.0;
		public double PaymentType4RefundPurchase
		{
			get { return this.paymentType4RefundPurchase; }
			set { 
				if (this.paymentType4RefundPurchase != value) {
					this.paymentType4RefundPurchase = value;
					OnPaymentType4RefundPurchase();
				}
			}
		}

		/// <summary>
		/// Deposit and payout totals have no per-method split; each pairs with its count in
		/// QtyDeposit and QtyPayout below.
		/// </summary>
		double sumDeposit = 0.0;
		public double SumDeposit
		{
			get { return this.sumDeposit; }
			set { 
				if (this.sumDeposit != value) {
					this.sumDeposit = value;
					OnSumDeposit();
				}
			}
		}

		double sumPayout = 0.0;
		public double SumPayout
		{
			get { return this.sumPayout; }
			set { 
				if (this.sumPayout != value) {
					this.sumPayout = value;
					OnSumPayout();
				}
			}
		}

		/// <summary>
		/// Counts are ints that start at 0. The same change-only rule applies with exact integer
		/// comparison, and no check keeps them non-negative or in step with the matching sums.
		/// </summary>
		int qtySale = 0;
		public int QtySale
		{
			get { return this.qtySale; }
			set { 
				if (this.qtySale != value) {
					this.qtySale = value;
					OnQtySale();
				}
			}
		}

		int qtyRefundSale = 0;
		public int QtyRefundSale
		{
			get { return this.qtyRefundSale; }
			set { 
				if (this.qtyRefundSale != value) {
					this.qtyRefundSale = value;
					OnQtyRefundSale();
				}
			}
		}

		int qtyCancellationSale = 0;
		public int QtyCancellationSale
		{
			get { return this.qtyCancellationSale; }
			set { 
				if (this.qtyCancellationSale != value) {
					this.qtyCancellationSale = value;
					OnQtyCancellationSale();
				}
			}
		}

		int qtyPurchase = 0;
		public int QtyPurchase
		{
			get { return this.qtyPurchase; }
			set { 
				if (this.qtyPurchase != value) {
					this.qtyPurchase = value;
					OnQtyPurchase();
				}
			}
		}

		int qtyRefundPurchase = 0;
		public int QtyRefundPurchase
		{
			get { return this.qtyRefundPurchase; }
			set { 
				if (this.qtyRefundPurchase != value) {
					this.qtyRefundPurchase = value;
					OnQtyRefundPurchase();
				}
			}
		}

		int qtyReversalSale = 0;
		public int QtyReversalSale
		{
			get { return this.qtyReversalSale; }
			set { 
				if (this.qtyReversalSale != value) {
					this.qtyReversalSale = value;
					OnQtyReversalSale();
				}
			}
		}

		int qtyDeposit = 0;
		public int QtyDeposit
		{
			get { return this.qtyDeposit; }
			set { 
				if (this.qtyDeposit != value) {
					this.qtyDeposit = value;
					OnQtyDeposit();
				}
			}
		}

		int qtyPayout = 0;
		public int QtyPayout
		{
			get { return this.qtyPayout; }
			set { 
				if (this.qtyPayout != value) {
					this.qtyPayout = value;
					OnQtyPayout();
				}
			}
		}

		/// <summary>
		/// Earnings is stored as given; nothing in this class derives it from the sums or payments.
		/// </summary>
		double earnings = 0.0;
		public double Earnings
		{
			get { return this.earnings; }
			set { 
				if (this.earnings != value) {
					this.earnings = value;
					OnEarnings();
				}
			}
		}

		/// <summary>
		/// Shift totals are separate values and are not computed from SumSale or SumPurchase here.
		/// </summary>
		double sumShiftSale = 0.0;
		public double SumShiftSale
		{
			get { return this.sumShiftSale; }
			set { 
				if (this.sumShiftSale != value) {
					this.sumShiftSale = value;
					OnSumShiftSale();
				}
			}
		}

		double sumShiftPurchase = 0.0;
		public double SumShiftPurchase
		{
			get { return this.sumShiftPurchase; }
			set { 
				if (this.sumShiftPurchase != value) {
					this.sumShiftPurchase = value;
					OnSumShiftPurchase();
				}
			}
		}

		public FieldValueCollection Fields {
			// ZReport keeps no free fields: a new empty collection is returned on every read.
			get { return new FieldValueCollection(); }
		}

		/// <summary>
		/// declaredFields is not used. The lookup ignores case and includes non-public instance
		/// properties, so "sumsale" finds SumSale.
		/// </summary>
		public System.Reflection.PropertyInfo GetProperty(string propertyName, FieldInfoCollection declaredFields)
		{
			return typeof(ZReport).GetProperty(propertyName,
				System.Reflection.BindingFlags.IgnoreCase |
				System.Reflection.BindingFlags.Instance |
				System.Reflection.BindingFlags.Public |
				System.Reflection.BindingFlags.NonPublic);
		}

		/// <summary>
		/// Unlike GetProperty, this returns only public properties, using the default flags of
		/// Type.GetProperties, and it also does not use declaredFields.
		/// </summary>
		public System.Reflection.PropertyInfo[] GetProperties(FieldInfoCollection declaredFields)
		{
			return typeof(ZReport).GetProperties();
		}

		/// <summary>
		/// Reads a property by name with the same case-insensitive lookup; for example,
		/// GetField("qtysale") returns QtySale boxed as an int. An unknown name throws
		/// ArgumentException with the name in its message.
		/// </summary>
		public object GetField(string fieldName)
		{
			System.Reflection.PropertyInfo property = typeof(ZReport).GetProperty(fieldName,
				System.Reflection.BindingFlags.IgnoreCase |
				System.Reflection.BindingFlags.Instance |
				System.Reflection.BindingFlags.Public |
				System.Reflection.BindingFlags.NonPublic);
			if (property != null)
				return property.GetValue(this, null);
			else
				throw new ArgumentException("Unknown field: " + fieldName, "fieldName");
		}

		/// <summary>
		/// The value is converted to the property's own type with Convertion.Convert before
		/// assignment, so writing "5" to QtySale stores the int 5. The assignment runs the normal
		/// setter, so the change hook fires when the value differs.
		/// </summary>
		public void SetField(string fieldName, object value)
		{
			System.Reflection.PropertyInfo property = typeof(ZReport).GetProperty(fieldName,
				System.Reflection.BindingFlags.IgnoreCase |
				System.Reflection.BindingFlags.Instance |
				System.Reflection.BindingFlags.Public |
				System.Reflection.BindingFlags.NonPublic);
			if (property != null)
				property.SetValue(this, Convertion.Convert(value, property.PropertyType), null);
			else
				SetField(fieldName, value);
		}
		#endregion

	}
}
