/*
 * Holds the totals of a day-closing report as plain numbers: sums of money as double and operation
 * counts as int. They cover sales, refunds, cancellations, purchases, reversals, deposits and
 * payouts, with payments split into cash and three further payment types. Each total is a property
 * whose setter stores the value and calls its own empty virtual hook only when the value differs,
 * so subclasses can react to single changes. Through IExpandable the same properties can be read
 * and written by name: GetField and SetField find them by reflection on ZReport ignoring case, and
 * SetField converts the value to the property's type before the setter runs.
 */
using System;
using System.Runtime.Serialization;
using Alnotor.DataCollection;
using Alnotor.Collections;
using System.Reflection;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// ZReport (отчет о закрытии дня)
    /// </summary>
    public class ZReport : ISerializable, IExpandable
    {
        #region Fields
        /// <summary>
        /// Each of these 39 fields backs one public property of the same name with a capital first
        /// letter. All start at zero, since none has an initializer.
        /// </summary>
        private double sumSale;
        private double sumRefundSale;
        private double sumCancellationSale;
        private double sumPurchase;
        private double sumRefundPurchase;
        private double sumReversalSale;
        private double paymentCashInSale;
        private double paymentCashInRefundSale;
        private double paymentCashInCancellationSale;
        private double paymentCashInPurchase;
        private double paymentCashInRefundPurchase;
        private double paymentType2Sale;
        private double paymentType2RefundSale;
        private double paymentType2CancellationSale;
        private double paymentType2Purchase;
        private double paymentType2RefundPurchase;
        private double paymentType3Sale;
        private double paymentType3RefundSale;
        private double paymentType3CancellationSale;
        private double paymentType3Purchase;
        private double paymentType3RefundPurchase;
        private double paymentType4Sale;
        private double paymentType4RefundSale;
        private double paymentType4CancellationSale;
        private double paymentType4Purchase;
        private double paymentType4RefundPurchase;
        private double sumDeposit;
        private double sumPayout;
        private int qtySale;
        private int qtyRefundSale;
        private int qtyCancellationSale;
        private int qtyPurchase;
        private int qtyRefundPurchase;
        private int qtyReversalSale;
        private int qtyDeposit;
        private int qtyPayout;
        private double earnings;
        private double sumShiftSale;
        private double sumShiftPurchase;
        #endregion

        /// <summary>
        /// Конструктор
        /// </summary>
        public ZReport()
        {
        }

        /// <summary>
        /// Сумма продаж (всего).
        /// </summary>
        public double SumSale
        {
            get { return sumSale; }
            set
            {
                // Doubles are compared exactly. 0.1 + 0.2 is not equal to 0.3 in binary, so
                // assigning 0.3 over that sum stores it and calls the hook, while -0.0 equals 0.0
                // and is ignored.
                if (sumSale != value)
                {
                    sumSale = value;
                    // The field is updated before the hook, so an override that reads SumSale
                    // already sees the new value.
                    OnSumSale();
                }
            }
        }
        /// <summary>
        /// OnSumSale
        /// </summary>
        protected virtual void OnSumSale()
        {
        }

        /// <summary>
        /// Сумма возвратов продаж (всего).
        /// </summary>
        public double SumRefundSale
        {
            get { return sumRefundSale; }
            set
            {
                // NaN never equals anything, itself included. Assigning double.NaN passes this
                // test every time and calls OnSumRefundSale on each assignment, even when the
                // field already holds NaN.
                if (sumRefundSale != value)
                {
                    sumRefundSale = value;
                    OnSumRefundSale();
                }
            }
        }
        /// <summary>
        /// OnSumRefundSale
        /// </summary>
        protected virtual void OnSumRefundSale()
        {
        }

        /// <summary>
        /// Сумма отмен продаж (всего).
        /// </summary>
        public double SumCancellationSale
        {
            get { return sumCancellationSale; }
            set
            {
                // No sign or range check is made: a negative amount is stored and reported to the
                // hook exactly like a positive one.
                if (sumCancellationSale != value)
                {
                    sumCancellationSale = value;
                    OnSumCancellationSale();
                }
            }
        }
        /// <summary>
        /// OnSumCancellationSale
        /// </summary>
        protected virtual void OnSumCancellationSale()
        {
        }

        /// <summary>
        /// Сумма покупок (всего).
        /// </summary>
        public double SumPurchase
        {
            get { return sumPurchase; }
            set
            {
                // Purchase totals are independent fields. Nothing here derives them from, or
                // checks them against, the purchase columns of the payment breakdown.
                if (sumPurchase != value)
                {
                    sumPurchase = value;
                    OnSumPurchase();
                }
            }
        }
        /// <summary>
        /// OnSumPurchase
        /// </summary>
        protected virtual void OnSumPurchase()
        {
        }

        /// <summary>
        /// Сумма возвратов покупок (всего).
        /// </summary>
        public double SumRefundPurchase
        {
            get { return sumRefundPurchase; }
            set
            {
                // Assigning the same value twice calls the hook at most once, on the first
                // assignment, and only if that value differed from what the field held.
                if (sumRefundPurchase != value)
                {
                    sumRefundPurchase = value;
                    OnSumRefundPurchase();
                }
            }
        }
        /// <summary>
        /// OnSumRefundPurchase
        /// </summary>
        protected virtual void OnSumRefundPurchase()
        {
        }

        /// <summary>
        /// Сумма сторнированных продаж (всего).
        /// </summary>
        public double SumReversalSale
        {
            get { return sumReversalSale; }
            set
            {
                // Kept apart from SumSale; no code in this class subtracts reversals from the sale
                // total or from Earnings.
                if (sumReversalSale != value)
                {
                    sumReversalSale = value;
                    OnSumReversalSale();
                }
            }
        }
        /// <summary>
        /// OnSumReversalSale
        /// </summary>
        protected virtual void OnSumReversalSale()
        {
        }

        /// <summary>
        /// Выручка наличными (продажи)
        /// </summary>
        public double PaymentCashInSale
        {
            get { return paymentCashInSale; }
            set
            {
                // First of five cash figures, one for each operation kind. The same five-way split
                // repeats for payment types 2, 3 and 4, for 20 payment properties in all.
                if (paymentCashInSale != value)
                {
                    paymentCashInSale = value;
                    OnPaymentCashInSale();
                }
            }
        }
        /// <summary>
        /// OnPaymentCashInSale
        /// </summary>
        protected virtual void OnPaymentCashInSale()
        {
        }

        /// <summary>
        /// Выручка наличными (Возвраты продаж)
        /// </summary>
        public double PaymentCashInRefundSale
        {
            get { return paymentCashInRefundSale; }
            set
            {
                // Each payment property has its own hook, so an override can follow one column of
                // the breakdown without being called for changes to the others.
                if (paymentCashInRefundSale != value)
                {
                    paymentCashInRefundSale = value;
                    OnPaymentCashInRefundSale();
                }
            }
        }
        /// <summary>
        /// OnPaymentCashInRefundSale
        /// </summary>
        protected virtual void OnPaymentCashInRefundSale()
        {
        }

        /// <summary>
        /// Выручка наличными (Отмены продаж)
        /// </summary>
        public double PaymentCashInCancellationSale
        {
            get { return paymentCashInCancellationSale; }
            set
            {
                // SetField("paymentcashincancellationsale", value) also reaches this setter. The
                // name is matched ignoring case, and the value is first passed through
                // Convertion.Convert with double as the target.
                if (paymentCashInCancellationSale != value)
                {
                    paymentCashInCancellationSale = value;
                    OnPaymentCashInCancellationSale();
                }
            }
        }
        /// <summary>
        /// OnPaymentCashInCancellationSale
        /// </summary>
        protected virtual void OnPaymentCashInCancellationSale()
        {
        }

        /// <summary>
        /// Выручка наличными (покупки)
        /// </summary>
        public double PaymentCashInPurchase
        {
            get { return paymentCashInPurchase; }
            set
            {
                // Equality is the only guard here; infinities and very large amounts are stored as
                // given.
                if (paymentCashInPurchase != value)
                {
                    paymentCashInPurchase = value;
                    OnPaymentCashInPurchase();
                }
            }
        }
        /// <summary>
        /// OnPaymentCashInPurchase
        /// </summary>
        protected virtual void OnPaymentCashInPurchase()
        {
        }

        /// <summary>
        /// Выручка наличными (Возвраты покупок)
        /// </summary>
        public double PaymentCashInRefundPurchase
        {
            get { return paymentCashInRefundPurchase; }
            set
            {
                // Because the store comes before the hook call, an override reading
                // PaymentCashInRefundPurchase sees the new amount. Reversing the two would hand it
                // the old one.
                if (paymentCashInRefundPurchase != value)
                {
                    paymentCashInRefundPurchase = value;
                    OnPaymentCashInRefundPurchase();
                }
            }
        }
        /// <summary>
        /// OnPaymentCashInRefundPurchase
        /// </summary>
        protected virtual void OnPaymentCashInRefundPurchase()
        {
        }

        /// <summary>
        /// Выручка по безналичным платежам (методы внесения 2)
        /// </summary>
        public double PaymentType2Sale
        {
            get { return paymentType2Sale; }
            set
            {
                // Type 2 figures are not linked to the cash ones. The payment columns are never
                // summed or compared with SumSale in this class.
                if (paymentType2Sale != value)
                {
                    paymentType2Sale = value;
                    OnPaymentType2Sale();
                }
            }
        }
        /// <summary>
        /// OnPaymentType2Sale
        /// </summary>
        protected virtual void OnPaymentType2Sale()
        {
        }

        /// <summary>
        /// Выручка по безналичным платежам (Возвраты продаж) (методы внесения 2)
        /// </summary>
        public double PaymentType2RefundSale
        {
            get { return paymentType2RefundSale; }
            set
            {
                // All fields start at zero, so assigning 0 to a fresh report leaves the hook
                // uncalled, and the first nonzero value is the first one reported.
                if (paymentType2RefundSale != value)
                {
                    paymentType2RefundSale = value;
                    OnPaymentType2RefundSale();
                }
            }
        }
        /// <summary>
        /// OnPaymentType2RefundSale
        /// </summary>
        protected virtual void OnPaymentType2RefundSale()
        {
        }

        /// <summary>
        /// Выручка по безналичным платежам (Отмены продаж) (методы внесения 2)
        /// </summary>
        public double PaymentType2CancellationSale
        {
            get { return paymentType2CancellationSale; }
            set
            {
                // Writes made by SetField through reflection use this same setter, so the hook
                // also fires for values assigned by name.
                if (paymentType2CancellationSale != value)
                {
                    paymentType2CancellationSale = value;
                    OnPaymentType2CancellationSale();
                }
            }
        }
        /// <summary>
        /// OnPaymentType2CancellationSale
        /// </summary>
        protected virtual void OnPaymentType2CancellationSale()
        {
        }

        /// <summary>
        /// Выручка по безналичным платежам (покупки) (методы внесения 2)
        /// </summary>
        public double PaymentType2Purchase
        {
            get { return paymentType2Purchase; }
            set
            {
                // Amounts such as 19.99 are held as the nearest binary double, so exact
                // comparisons against decimal figures computed elsewhere can fail by a tiny
                // margin.
                if (paymentType2Purchase != value)
                {
                    paymentType2Purchase = value;
                    OnPaymentType2Purchase();
                }
            }
        }
        /// <summary>
        /// OnPaymentType2Purchase
        /// </summary>
        protected virtual void OnPaymentType2Purchase()
        {
        }

        /// <summary>
        /// Выручка по безналичным платежам (Возвраты покупок) (методы внесения 2)
        /// </summary>
        public double PaymentType2RefundPurchase
        {
            get { return paymentType2RefundPurchase; }
            set
            {
                // GetField("PaymentType2RefundPurchase") returns this value through the getter
                // above, boxed as a double.
                if (paymentType2RefundPurchase != value)
                {
                    paymentType2RefundPurchase = value;
                    OnPaymentType2RefundPurchase();
                }
            }
        }
        /// <summary>
        /// OnPaymentType2RefundPurchase
        /// </summary>
        protected virtual void OnPaymentType2RefundPurchase()
        {
        }

        /// <summary>
        /// Выручка по безналичным платежам (продажи) (методы внесения 3)
        /// </summary>
        public double PaymentType3Sale
        {
            get { return paymentType3Sale; }
            set
            {
                // Type 3 columns follow the type 2 layout exactly: sale, sale refund, sale
                // cancellation, purchase and purchase refund, each with its own hook.
                if (paymentType3Sale != value)
                {
                    paymentType3Sale = value;
                    OnPaymentType3Sale();
                }
            }
        }
        /// <summary>
        /// OnPaymentType3Sale
        /// </summary>
        protected virtual void OnPaymentType3Sale()
        {
        }

        /// <summary>
        /// Выручка по безналичным платежам (Возвраты продаж) (методы внесения 3)
        /// </summary>
        public double PaymentType3RefundSale
        {
            get { return paymentType3RefundSale; }
            set
            {
                // Infinity equals infinity, so assigning double.PositiveInfinity twice calls the
                // hook only once, unlike NaN, which fires it every time.
                if (paymentType3RefundSale != value)
                {
                    paymentType3RefundSale = value;
                    OnPaymentType3RefundSale();
                }
            }
        }
        /// <summary>
        /// OnPaymentType3RefundSale
        /// </summary>
        protected virtual void OnPaymentType3RefundSale()
        {
        }

        /// <summary>
        /// Выручка по безналичным платежам (Отмены продаж) (методы внесения 3)
        /// </summary>
        public double PaymentType3CancellationSale
        {
            get { return paymentType3CancellationSale; }
            set
            {
                // Setting this changes only this field; no other total in the report is recomputed
                // or checked against it.
                if (paymentType3CancellationSale != value)
                {
                    paymentType3CancellationSale = value;
                    OnPaymentType3CancellationSale();
                }
            }
        }
        /// <summary>
        /// OnPaymentType3CancellationSale
        /// </summary>
        protected virtual void OnPaymentType3CancellationSale()
        {
        }

        /// <summary>
        /// Выручка по безналичным платежам (покупки) (методы внесения 3)
        /// </summary>
        public double PaymentType3Purchase
        {
            get { return paymentType3Purchase; }
            set
            {
                // The constructor assigns nothing, so a fresh report has raised no hook calls
                // until its totals are first set to nonzero values.
                if (paymentType3Purchase != value)
                {
                    paymentType3Purchase = value;
                    OnPaymentType3Purchase();
                }
            }
        }
        /// <summary>
        /// OnPaymentType3Purchase
        /// </summary>
        protected virtual void OnPaymentType3Purchase()
        {
        }

        /// <summary>
        /// Выручка по безналичным платежам (Возвраты покупок) (методы внесения 3)
        /// </summary>
        public double PaymentType3RefundPurchase
        {
            get { return paymentType3RefundPurchase; }
            set
            {
                // Positive and negative amounts are both accepted, and the sign used for refunds
                // is left to the caller.
                if (paymentType3RefundPurchase != value)
                {
                    paymentType3RefundPurchase = value;
                    OnPaymentType3RefundPurchase();
                }
            }
        }
        /// <summary>
        /// OnPaymentType3RefundPurchase
        /// </summary>
        protected virtual void OnPaymentType3RefundPurchase()
        {
        }

        /// <summary>
        /// Выручка по безналичным платежам (продажи) (методы внесения 4)
        /// </summary>
        public double PaymentType4Sale
        {
            get { return paymentType4Sale; }
            set
            {
                // Type 4 is the last payment column. GetProperties lists any public instance
                // property declared on ZReport, so an added column would appear there with no
                // other change.
                if (paymentType4Sale != value)
                {
                    paymentType4Sale = value;
                    OnPaymentType4Sale();
                }
            }
        }
        /// <summary>
        /// OnPaymentType4Sale
        /// </summary>
        protected virtual void OnPaymentType4Sale()
        {
        }

        /// <summary>
        /// Выручка по безналичным платежам (Возвраты продаж) (методы внесения 4)
        /// </summary>
        public double PaymentType4RefundSale
        {
            get { return paymentType4RefundSale; }
            set
            {
                // GetField("paymenttype4refundsale") finds this property too, because the lookup
                // ignores case.
                if (paymentType4RefundSale != value)
                {
                    paymentType4RefundSale = value;
                    OnPaymentType4RefundSale();
                }
            }
        }
        /// <summary>
        /// OnPaymentType4RefundSale
        /// </summary>
        protected virtual void OnPaymentType4RefundSale()
        {
        }

        /// <summary>
        /// Выручка по безналичным платежам (Отмены продаж) (методы внесения 4)
        /// </summary>
        public double PaymentType4CancellationSale
        {
            get { return paymentType4CancellationSale; }
            set
            {
                // The comparison uses the double operator, so 5 and 5.0 are the same value and
                // reassigning either leaves the hook uncalled.
                if (paymentType4CancellationSale != value)
                {
                    paymentType4CancellationSale = value;
                    OnPaymentType4CancellationSale();
                }
            }
        }
        /// <summary>
        /// OnPaymentType4CancellationSale
        /// </summary>
        protected virtual void OnPaymentType4CancellationSale()
        {
        }

        /// <summary>
        /// Выручка по безналичным платежам (покупки) (методы внесения 4)
        /// </summary>
        public double PaymentType4Purchase
        {
            get { return paymentType4Purchase; }
            set
            {
                // The getter returns the stored field unchanged; no rounding to currency units is
                // done on the way in or out.
                if (paymentType4Purchase != value)
                {
                    paymentType4Purchase = value;
                    OnPaymentType4Purchase();
                }
            }
        }
        /// <summary>
        /// OnPaymentType4Purchase
        /// </summary>
        protected virtual void OnPaymentType4Purchase()
        {
        }

        /// <summary>
        /// Выручка по безналичным платежам (Возвраты покупок) (методы внесения 4)
        /// </summary>
        public double PaymentType4RefundPurchase
        {
            get { return paymentType4RefundPurchase; }
            set
            {
                // Last of the 20 payment properties. Like the rest, it is independent of
                // SumRefundPurchase and QtyRefundPurchase.
                if (paymentType4RefundPurchase != value)
                {
                    paymentType4RefundPurchase = value;
                    OnPaymentType4RefundPurchase();
                }
            }
        }
        /// <summary>
        /// OnPaymentType4RefundPurchase
        /// </summary>
        protected virtual void OnPaymentType4RefundPurchase()
        {
        }

        /// <summary>
        /// Сумма внесений.
        /// </summary>
        public double SumDeposit
        {
            get { return sumDeposit; }
            set
            {
                // Deposit and payout sums sit apart from the sales figures. Each is paired with a
                // count in QtyDeposit or QtyPayout that is set on its own.
                if (sumDeposit != value)
                {
                    sumDeposit = value;
                    OnSumDeposit();
                }
            }
        }
        /// <summary>
        /// OnSumDeposit
        /// </summary>
        protected virtual void OnSumDeposit()
        {
        }

        /// <summary>
        /// Сумма выплат.
        /// </summary>
        public double SumPayout
        {
            get { return sumPayout; }
            set
            {
                // Nothing ties this sum to QtyPayout, so a nonzero sum alongside a zero count is
                // accepted.
                if (sumPayout != value)
                {
                    sumPayout = value;
                    OnSumPayout();
                }
            }
        }
        /// <summary>
        /// OnSumPayout
        /// </summary>
        protected virtual void OnSumPayout()
        {
        }

        /// <summary>
        /// Количество продаж (всего).
        /// </summary>
        public int QtySale
        {
            get { return qtySale; }
            set
            {
                // Counts are int and compared exactly, so unlike the double sums there is no
                // rounding or NaN case. Negative counts are still stored.
                if (qtySale != value)
                {
                    qtySale = value;
                    OnQtySale();
                }
            }
        }
        /// <summary>
        /// OnQtySale
        /// </summary>
        protected virtual void OnQtySale()
        {
        }

        /// <summary>
        /// Количество возвратов продаж (всего).
        /// </summary>
        public int QtyRefundSale
        {
            get { return qtyRefundSale; }
            set
            {
                // Through SetField the value is converted with Int32 as the target before this
                // setter runs, so the equality test sees an int.
                if (qtyRefundSale != value)
                {
                    qtyRefundSale = value;
                    OnQtyRefundSale();
                }
            }
        }
        /// <summary>
        /// OnQtyRefundSale
        /// </summary>
        protected virtual void OnQtyRefundSale()
        {
        }

        /// <summary>
        /// Количество отмен продаж (всего).
        /// </summary>
        public int QtyCancellationSale
        {
            get { return qtyCancellationSale; }
            set
            {
                // The int is stored as given with no range handling, so any arithmetic a caller
                // does before assigning must stay within Int32.
                if (qtyCancellationSale != value)
                {
                    qtyCancellationSale = value;
                    OnQtyCancellationSale();
                }
            }
        }
        /// <summary>
        /// OnQtyCancellationSale
        /// </summary>
        protected virtual void OnQtyCancellationSale()
        {
        }

        /// <summary>
        /// Количество покупок (всего).
        /// </summary>
        public int QtyPurchase
        {
            get { return qtyPurchase; }
            set
            {
                // QtyPurchase and SumPurchase are set independently. Dividing the double sum by a
                // zero count gives infinity or, for a zero sum, NaN, rather than an exception.
                if (qtyPurchase != value)
                {
                    qtyPurchase = value;
                    OnQtyPurchase();
                }
            }
        }
        /// <summary>
        /// OnQtyPurchase
        /// </summary>
        protected virtual void OnQtyPurchase()
        {
        }

        /// <summary>
        /// Количество возвратов покупок (всего).
        /// </summary>
        public int QtyRefundPurchase
        {
            get { return qtyRefundPurchase; }
            set
            {
                // Reassigning the current count does nothing; only a different number updates the
                // field and calls OnQtyRefundPurchase.
                if (qtyRefundPurchase != value)
                {
                    qtyRefundPurchase = value;
                    OnQtyRefundPurchase();
                }
            }
        }
        /// <summary>
        /// OnQtyRefundPurchase
        /// </summary>
        protected virtual void OnQtyRefundPurchase()
        {
        }

        /// <summary>
        /// Количество сторнированных продаж (всего).
        /// </summary>
        public int QtyReversalSale
        {
            get { return qtyReversalSale; }
            set
            {
                // Counts reversals separately from QtySale, and the sale count is not lowered when
                // this one rises.
                if (qtyReversalSale != value)
                {
                    qtyReversalSale = value;
                    OnQtyReversalSale();
                }
            }
        }
        /// <summary>
        /// OnQtyReversalSale
        /// </summary>
        protected virtual void OnQtyReversalSale()
        {
        }

        /// <summary>
        /// Количество внесений.
        /// </summary>
        public int QtyDeposit
        {
            get { return qtyDeposit; }
            set
            {
                // Starts at zero like every count, so a report with no deposits needs no
                // assignment here.
                if (qtyDeposit != value)
                {
                    qtyDeposit = value;
                    OnQtyDeposit();
                }
            }
        }
        /// <summary>
        /// OnQtyDeposit
        /// </summary>
        protected virtual void OnQtyDeposit()
        {
        }

        /// <summary>
        /// Количество выплат.
        /// </summary>
        public int QtyPayout
        {
            get { return qtyPayout; }
            set
            {
                // As with the other counts, the hook runs after the store, so an override
                // comparing QtyPayout with SumPayout sees the new count.
                if (qtyPayout != value)
                {
                    qtyPayout = value;
                    OnQtyPayout();
                }
            }
        }
        /// <summary>
        /// OnQtyPayout
        /// </summary>
        protected virtual void OnQtyPayout()
        {
        }

        /// <summary>
        /// Выручка.
        /// </summary>
        public double Earnings
        {
            get { return earnings; }
            set
            {
                // Held as given; this class never calculates it from the sale, refund or payment
                // totals.
                if (earnings != value)
                {
                    earnings = value;
                    OnEarnings();
                }
            }
        }
        /// <summary>
        /// OnEarnings
        /// </summary>
        protected virtual void OnEarnings()
        {
        }

        /// <summary>
        /// Внесения (продажи).
        /// </summary>
        public double SumShiftSale
        {
            get { return sumShiftSale; }
            set
            {
                // A plain stored total like the others, not linked to SumDeposit or SumSale in
                // this class.
                if (sumShiftSale != value)
                {
                    sumShiftSale = value;
                    OnSumShiftSale();
                }
            }
        }
        /// <summary>
        /// OnSumShiftSale
        /// </summary>
        protected virtual void OnSumShiftSale()
        {
        }

        /// <summary>
        /// Внесения (покупки).
        /// </summary>
        public double SumShiftPurchase
        {
            get { return sumShiftPurchase; }
            set
            {
                // Last field-backed property. GetProperties and GetField find it like the rest,
                // through reflection on ZReport.
                if (sumShiftPurchase != value)
                {
                    sumShiftPurchase = value;
                    OnSumShiftPurchase();
                }
            }
        }
        /// <summary>
        /// OnSumShiftPurchase
        /// </summary>
        protected virtual void OnSumShiftPurchase()
        {
        }

        /// <summary>
        /// Коллекция специализированных данных объекта. Зарезервировано для будущего.
        /// </summary>
        public FieldValueCollection Fields
        {
            // ZReport keeps no free fields: a new empty collection is returned on every read.
            get { return new FieldValueCollection(); }
        }
        /// <summary>
        /// GetProperty
        /// </summary>
        public PropertyInfo GetProperty(string propertyName, FieldInfoCollection declaredFields)
        {
            // Looks up on ZReport itself, not on the runtime type, so properties added by a
            // subclass are not found. IgnoreCase makes sumsale and SUMSALE both resolve to
            // SumSale.
            return typeof(ZReport).GetProperty(propertyName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.IgnoreCase);
        }

        /// <summary>
        /// GetProperties
        /// </summary>
        public PropertyInfo[] GetProperties(FieldInfoCollection declaredFields)
        {
            // Public instance properties only: the 39 totals plus Fields, 40 in all, in whatever
            // order reflection returns them.
            return typeof(ZReport).GetProperties(BindingFlags.Public | BindingFlags.Instance);
        }

        /// <summary>
        /// GetField
        /// </summary>
        public object GetField(string fieldName)
        {
            // Uses the same case-insensitive lookup as GetProperty. A name that matches no
            // property throws ArgumentException with fieldName as the parameter name rather than
            // returning null.
            PropertyInfo pi = typeof(ZReport).GetProperty(fieldName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.IgnoreCase);
            if (pi != null)
            {
                // Totals come back boxed, and reading Fields this way yields a new empty
                // collection each time.
                return pi.GetValue(this, null);
            }

            throw new ArgumentException("Unknown field: " + fieldName, "fieldName");
        }

        /// <summary>
        /// SetField
        /// </summary>
        public void SetField(string fieldName, object value)
        {
            PropertyInfo pi = typeof(ZReport).GetProperty(fieldName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.IgnoreCase);
            if (pi != null)
            {
                // The value is converted to the property's type before the setter runs, so the
                // equality test and hook apply as for a direct assignment. Naming Fields here
                // throws, since that property has no setter.
                pi.SetValue(this, Convertion.Convert(value, pi.PropertyType), null);
                return;
            }

            // Unknown names throw rather than being ignored, so a misspelt total is reported to
            // the caller.
            throw new ArgumentException("Unknown field: " + fieldName, "fieldName");
        }

        /// <summary>
        /// Adds no entries to info, so a serialized ZReport carries none of its totals.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
        }
    }
}
