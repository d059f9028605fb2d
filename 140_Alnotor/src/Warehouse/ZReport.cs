using System;
using System.Reflection;
using Alnotor.Diagnostics;
using Alnotor.Warehouse;
using Alnotor.DataCollection;


namespace Alnotor.Warehouse
{
	/// <summary>
	/// Кассовый Z отчет
	/// </summary>
	public class ZReport: IExpandable
	{
		/// <summary>
		/// A Z report closing a cash-register shift. It keeps cost sums, per-payment-type amounts
		/// and operation counts, each split by settlement sign: sale, sale refund, correction,
		/// purchase and purchase refund.
		/// </summary>
		double sumSale; //себестоимость продаж (признак расчета "приход")
		double sumRefundSale;//себестоимость продаж (признак расчета "возврат прихода")
		double sumCancellationSale;//себестоимость приходов (признак расчета "коррекция")
		double sumPurchase; //себестоимость закупок (признак расчета "расход")
		double sumRefundPurchase; //себестоимость закупок (признак расчета "возврат расхода")
		double sumReversalSale;//коррекция продаж (признак расчета "коррекция")
		/// <summary>
		/// The payment fields come in blocks of five, one block per payment type: cash, then types
		/// 2, 3 and 4. Each block lists the same five signs in the same order.
		/// </summary>
		double paymentCashInSale; //наличные продажи (приход)
		double paymentCashInRefundSale; //наличные продажи (возврат прихода)
		double paymentCashInCancellationSale; //наличные продажи (коррекция)
		double paymentCashInPurchase; //наличные закупки (расход)
		double paymentCashInRefundPurchase; //наличные продажи (возврат расхода)
		double paymentType2Sale; //безналичные продажи (приход)
		double paymentType2RefundSale; //безналичные продажи (возврат прихода)
		double paymentType2CancellationSale; //безналичные продажи (коррекция)
		double paymentType2Purchase; //безналичные закупки (расход)
		double paymentType2RefundPurchase; //безналичные продажи (возврат расхода)
		double paymentType3Sale; //безналичные продажи (приход) тип 2
		double paymentType3RefundSale; //безналичные продажи (возврат прихода)
		double paymentType3CancellationSale; //безналичные продажи (коррекция)
		double paymentType3Purchase; //безналичные закупки (расход)
		double paymentType3RefundPurchase; //безналичные закупки (возврат расхода)
		double paymentType4Sale; //безналичные продажи (приход) тип 4
		double paymentType4RefundSale; //безналичные продажи (возврат прихода)
		double paymentType4CancellationSale; //безналичные продажи (коррекция)
		double paymentType4Purchase; //безналичные закупки (расход)
		double paymentType4RefundPurchase; //безналичные закупки (возврат расхода)
		/// <summary>
		/// Deposits and payouts are kept apart from sales and purchases, as one sum and one count
		/// each.
		/// </summary>
		double sumDeposit; //сумма внесений
		double sumPayout; //сумма выплат
		/// <summary>
		/// The counts are integers while all amounts are doubles. A count and its sum are separate
		/// values that this class never reconciles.
		/// </summary>
		int qtySale; //количество продаж (признак расчета = приход)
		int qtyRefundSale; //количество продаж (признак расчета = возврат прихода)
		int qtyCancellationSale; //количество продаж (признак расчета = коррекция)
		int qtyPurchase; //количество закупок (признак расчета = расход)
		int qtyRefundPurchase; //количество закупок (признак расчета = возврат расхода)
		int qtyReversalSale; //количество коррекций продаж (признак расчета = коррекция)
		int qtyDeposit; //количество внесений
		int qtyPayout; //количество выплат
		/// <summary>
		/// Stored as given. Nothing in this class derives it from the other sums.
		/// </summary>
		double earnings; //доход
		/// <summary>
		/// Shift totals are stored independently of the per-payment-type amounts. This class
		/// performs no check that they add up.
		/// </summary>
		double sumShiftSale;//Itog_v_smene
		double sumShiftPurchase;//Itog_v_smene

		/// <summary>-</summary>
		public ZReport()
		{
		}


		/// <summary>
		/// Себестоимость продаж (SS всех продаж)
		/// </summary>
		public double SumSale
		{
			get { return sumSale; }
			set {
				// Every setter compares exactly and calls its hook only when the value changes.
				// Setting SumSale to 100.0 twice calls OnSumSale once. Note that 0.1 + 0.2 is not
				// equal to 0.3 as a double, so a recomputed sum can still count as a change.
				if (sumSale != value) {
					sumSale = value;
					OnSumSale();
				}
			}
		}
		/// <summary>-</summary>
		protected virtual void OnSumSale(){}

		/// <summary>
		/// Себестоимость возвратов прихода (SD всех возвратов прихода)
		/// </summary>
		public double SumRefundSale
		{
			get { return sumRefundSale; }
			set {
				if (sumRefundSale != value) {
					sumRefundSale = value;
					OnSumRefundSale();
				}
			}
		}
		/// <summary>-</summary>
		protected virtual void OnSumRefundSale(){}

		/// <summary>
		/// Себестоимость коррекций прихода (SC всех коррекций)
		/// </summary>
		public double SumCancellationSale
		{
			get { return sumCancellationSale; }
			set {
				if (sumCancellationSale != value) {
					sumCancellationSale = value;
					OnSumCancellationSale();
				}
			}
		}
		/// <summary>-</summary>
		protected virtual void OnSumCancellationSale(){}

		/// <summary>
		/// Себестоимость расходов/закупок (SР всех расходов/закупок)
		/// </summary>
		public double SumPurchase
		{
			get { return sumPurchase; }
			set {
				if (sumPurchase != value) {
					sumPurchase = value;
					OnSumPurchase();
				}
			}
		}
		/// <summary>-</summary>
		protected virtual void OnSumPurchase(){}

		/// <summary>
		/// Себестоимость возвратов расхода/возвратов закупок (SР всех возвратов расходов)
		/// </summary>
		public double SumRefundPurchase
		{
			get { return sumRefundPurchase; }
			set {
				if (sumRefundPurchase != value) {
					sumRefundPurchase = value;
					OnSumRefundPurchase();
				}
			}
		}
		/// <summary>-</summary>
		protected virtual void OnSumRefundPurchase(){}

		/// <summary>
		/// Себестоимость коррекций продаж (SS всех коррекций)
		/// </summary>
		public double SumReversalSale
		{
			get { return sumReversalSale; }
			set {
				if (sumReversalSale != value) {
					sumReversalSale = value;
					OnSumReversalSale();
				}
			}
		}
		/// <summary>-</summary>
		protected virtual void OnSumReversalSale(){}

		/// <summary>
		/// Наличные продажи (сумма посчитанная в соответствии с налоговой ставкой)
		/// </summary>
		public double PaymentCashInSale
		{
			get { return paymentCashInSale; }
			set {
				if (paymentCashInSale != value) {
					paymentCashInSale = value;
					OnPaymentCashInSale();
				}
			}
		}
		/// <summary>-</summary>
		protected virtual void OnPaymentCashInSale(){}


		/// <summary>
		/// Наличные возвраты продажи (сумма посчитанная в соответствии с налоговой ставкой)
		/// </summary>
		public double PaymentCashInRefundSale
		{
			get { return paymentCashInRefundSale; }
			set {
				if (paymentCashInRefundSale != value) {
					paymentCashInRefundSale = value;
					OnPaymentCashInRefundSale();
				}
			}
		}
		/// <summary>-</summary>
		protected virtual void OnPaymentCashInRefundSale(){}


		/// <summary>
		/// Наличные коррекции продажи (сумма посчитанная в соответствии с налоговой ставкой)
		/// </summary>
		public double PaymentCashInCancellationSale
		{
			get { return paymentCashInCancellationSale; }
			set {
				if (paymentCashInCancellationSale != value) {
					paymentCashInCancellationSale = value;
					OnPaymentCashInCancellationSale();
				}
			}
		}
		/// <summary>-</summary>
		protected virtual void OnPaymentCashInCancellationSale(){}


		/// <summary>
		/// Наличные закупки (сумма посчитанная в соответствии с налоговой ставкой)
		/// </summary>
		public double PaymentCashInPurchase
		{
			get { return paymentCashInPurchase; }
			set {
				if (paymentCashInPurchase != value) {
					paymentCashInPurchase = value;
					OnPaymentCashInPurchase();
				}
			}
		}
		/// <summary>-</summary>
		protected virtual void OnPaymentCashInPurchase(){}


		/// <summary>
		/// Наличные возвраты закупки (сумма посчитанная в соответствии с налоговой ставкой)
		/// </summary>
		public double PaymentCashInRefundPurchase
		{
			get { return paymentCashInRefundPurchase; }
			set {
				if (paymentCashInRefundPurchase != value) {
					paymentCashInRefundPurchase = value;
					OnPaymentCashInRefundPurchase();
				}
			}
		}
		/// <summary>-</summary>
		protected virtual void OnPaymentCashInRefundPurchase(){}


		/// <summary>
		/// Безналичные продажи (сумма посчитанная в соответствии с налоговой ставкой)
		/// </summary>
		public double PaymentType2Sale
		{
			get { return paymentType2Sale; }
			set {
				if (paymentType2Sale != value) {
					paymentType2Sale = value;
					OnPaymentType2Sale();
				}
			}
		}
		/// <summary>-</summary>
		protected virtual void OnPaymentType2Sale(){}


		/// <summary>
		/// Безналичные возвраты продажи (сумма посчитанная в соответствии с налоговой ставкой)
		/// </summary>
		public double PaymentType2RefundSale
		{
			get { return paymentType2RefundSale; }
			set {
				if (paymentType2RefundSale != value) {
					paymentType2RefundSale = value;
					OnPaymentType2RefundSale();
				}
			}
		}
		/// <summary>-</summary>
		protected virtual void OnPaymentType2RefundSale(){}


		/// <summary>
		/// Безналичные коррекции продажи (сумма посчитанная в соответствии с налоговой ставкой)
		/// </summary>
		public double PaymentType2CancellationSale
		{
			get { return paymentType2CancellationSale; }
			set {
				if (paymentType2CancellationSale != value) {
					paymentType2CancellationSale = value;
					OnPaymentType2CancellationSale();
				}
			}
		}
		/// <summary>-</summary>
		protected virtual void OnPaymentType2CancellationSale(){}


		/// <summary>
		/// Безналичные закупки (сумма посчитанная в соответствии с налоговой ставкой)
		/// </summary>
		public double PaymentType2Purchase
		{
			get { return paymentType2Purchase; }
			set {
				if (paymentType2Purchase != value) {
					paymentType2Purchase = value;
					OnPaymentType2Purchase();
				}
			}
		}
		/// <summary>-</summary>
		protected virtual void OnPaymentType2Purchase(){}


		/// <summary>
		/// Безналичные возвраты закупки (сумма посчитанная в соответствии с налоговой ставкой)
		/// </summary>
		public double PaymentType2RefundPurchase
		{
			get { return paymentType2RefundPurchase; }
			set {
				if (paymentType2RefundPurchase != value) {
					paymentType2RefundPurchase = value;
					OnPaymentType2RefundPurchase();
				}
			}
		}
		/// <summary>-</summary>
		protected virtual void OnPaymentType2RefundPurchase(){}


		/// <summary>
		/// Безналичные продажи (сумма посчитанная в соответствии с налоговой ставкой)
		/// </summary>
		public double PaymentType3Sale
		{
			get { return paymentType3Sale; }
			set {
				if (paymentType3Sale != value) {
					paymentType3Sale = value;
					OnPaymentType3Sale();
				}
			}
		}
		/// <summary>-</summary>
		protected virtual void OnPaymentType3Sale(){}


		/// <summary>
		/// Безналичные возвраты продажи (сумма посчитанная в соответствии с налоговой ставкой)
		/// </summary>
		public double PaymentType3RefundSale
		{
			get { return paymentType3RefundSale; }
			set {
				if (paymentType3RefundSale != value) {
					paymentType3RefundSale = value;
					OnPaymentType3RefundSale();
				}
			}
		}
		/// <summary>-</summary>
		protected virtual void OnPaymentType3RefundSale(){}


		/// <summary>
		/// Безналичные коррекции продажи (сумма посчитанная в соответствии с налоговой ставкой)
		/// </summary>
		public double PaymentType3CancellationSale
		{
			get { return paymentType3CancellationSale; }
			set {
				if (paymentType3CancellationSale != value) {
					paymentType3CancellationSale = value;
					OnPaymentType3CancellationSale();
				}
			}
		}
		/// <summary>-</summary>
		protected virtual void OnPaymentType3CancellationSale(){}


		/// <summary>
		/// Безналичные закупки (сумма посчитанная в соответствии с налоговой ставкой)
		/// </summary>
		public double PaymentType3Purchase
		{
			get { return paymentType3Purchase; }
			set {
				if (paymentType3Purchase != value) {
					paymentType3Purchase = value;
					OnPaymentType3Purchase();
				}
			}
		}
		/// <summary>-</summary>
		protected virtual void OnPaymentType3Purchase(){}


		/// <summary>
		/// Безналичные возвраты закупки (сумма посчитанная в соответствии с налоговой ставкой)
		/// </summary>
		public double PaymentType3RefundPurchase
		{
			get { return paymentType3RefundPurchase; }
			set {
				if (paymentType3RefundPurchase != value) {
					paymentType3RefundPurchase = value;
					OnPaymentType3RefundPurchase();
				}
			}
		}
		/// <summary>-</summary>
		protected virtual void OnPaymentType3RefundPurchase(){}


		/// <summary>
		/// Безналичные продажи (сумма посчитанная в соответствии с налоговой ставкой)
		/// </summary>
		public double PaymentType4Sale
		{
			get { return paymentType4Sale; }
			set {
				if (paymentType4Sale != value) {
					paymentType4Sale = value;
					OnPaymentType4Sale();
				}
			}
		}
		/// <summary>-</summary>
		protected virtual void OnPaymentType4Sale(){}


		/// <summary>
		/// Безналичные возвраты продажи (сумма посчитанная в соответствии с налоговой ставкой)
		/// </summary>
		public double PaymentType4RefundSale
		{
			get { return paymentType4RefundSale; }
			set {
				if (paymentType4RefundSale != value) {
					paymentType4RefundSale = value;
					OnPaymentType4RefundSale();
				}
			}
		}
		/// <summary>-</summary>
		protected virtual void OnPaymentType4RefundSale(){}


		/// <summary>
		/// Безналичные коррекции продажи (сумма посчитанная в соответствии с налоговой ставкой)
		/// </summary>
		public double PaymentType4CancellationSale
		{
			get { return paymentType4CancellationSale; }
			set {
				if (paymentType4CancellationSale != value) {
					paymentType4CancellationSale = value;
					OnPaymentType4CancellationSale();
				}
			}
		}
		/// <summary>-</summary>
		protected virtual void OnPaymentType4CancellationSale(){}


		/// <summary>
		/// Безналичные закупки (сумма посчитанная в соответствии с налоговой ставкой)
		/// </summary>
		public double PaymentType4Purchase
		{
			get { return paymentType4Purchase; }
			set {
				if (paymentType4Purchase != value) {
					paymentType4Purchase = value;
					OnPaymentType4Purchase();
				}
			}
		}
		/// <summary>-</summary>
		protected virtual void OnPaymentType4Purchase(){}


		/// <summary>
		/// Безналичные выплаты закупки (сумма посчитанная в соответствии с налоговой ставкой)
		/// </summary>
		public double PaymentType4RefundPurchase
		{
			get { return paymentType4RefundPurchase; }
			set {
				if (paymentType4RefundPurchase != value) {
					paymentType4RefundPurchase = value;
					OnPaymentType4RefundPurchase();
				}
			}
		}
		/// <summary>-</summary>
		protected virtual void OnPaymentType4RefundPurchase(){}


		/// <summary>
		/// Сумма внесений 
		/// </summary>
		public double SumDeposit
		{
			get { return sumDeposit; }
			set {
				if (sumDeposit != value) {
					sumDeposit = value;
					OnSumDeposit();
				}
			}
		}
		/// <summary>-</summary>
		protected virtual void OnSumDeposit(){}

		/// <summary>
		/// Сумма выплат
		/// </summary>
		public double SumPayout
		{
			get { return sumPayout; }
			set {
				if (sumPayout != value) {
					sumPayout = value;
					OnSumPayout();
				}
			}
		}
		/// <summary>-</summary>
		protected virtual void OnSumPayout(){}


		/// <summary>
		/// Количество продаж (признак расчета = приход)
		/// </summary>
		public int QtySale
		{
			get { return qtySale; }
			set {
				// For the counts the comparison is exact integer equality. Assigning the same
				// count again calls no hook.
				if (qtySale != value) {
					qtySale = value;
					OnQtySale();
				}
			}
		}
		/// <summary>-</summary>
		protected virtual void OnQtySale(){}


		/// <summary>
		/// Количество продаж (признак расчета = возврат прихода)
		/// </summary>
		public int QtyRefundSale
		{
			get { return qtyRefundSale; }
			set {
				if (qtyRefundSale != value) {
					qtyRefundSale = value;
					OnQtyRefundSale();
				}
			}
		}
		/// <summary>-</summary>
		protected virtual void OnQtyRefundSale(){}


		/// <summary>
		/// Количество продаж (признак расчета = коррекция прихода)
		/// </summary>
		public int QtyCancellationSale
		{
			get { return qtyCancellationSale; }
			set {
				if (qtyCancellationSale != value) {
					qtyCancellationSale = value;
					OnQtyCancellationSale();
				}
			}
		}
		/// <summary>-</summary>
		protected virtual void OnQtyCancellationSale(){}


		/// <summary>
		/// Количество закупок (признак расчета = расход)
		/// </summary>
		public int QtyPurchase
		{
			get { return qtyPurchase; }
			set {
				if (qtyPurchase != value) {
					qtyPurchase = value;
					OnQtyPurchase();
				}
			}
		}
		/// <summary>-</summary>
		protected virtual void OnQtyPurchase(){}


		/// <summary>
		/// Количество закупок (признак расчета = возврат расхода)
		/// </summary>
		public int QtyRefundPurchase
		{
			get { return qtyRefundPurchase; }
			set {
				if (qtyRefundPurchase != value) {
					qtyRefundPurchase = value;
					OnQtyRefundPurchase();
				}
			}
		}
		/// <summary>-</summary>
		protected virtual void OnQtyRefundPurchase(){}


		/// <summary>
		/// Количество коррекций продаж (признак расчета = коррекция)
		/// </summary>
		public int QtyReversalSale
		{
			get { return qtyReversalSale; }
			set {
				if (qtyReversalSale != value) {
					qtyReversalSale = value;
					OnQtyReversalSale();
				}
			}
		}
		/// <summary>-</summary>
		protected virtual void OnQtyReversalSale(){}


		/// <summary>
		/// Количество внесений 
		/// </summary>
		public int QtyDeposit
		{
			get { return qtyDeposit; }
			set {
				if (qtyDeposit != value) {
					qtyDeposit = value;
					OnQtyDeposit();
				}
			}
		}
		/// <summary>-</summary>
		protected virtual void OnQtyDeposit(){}

		/// <summary>
		/// Количество выплат
		/// </summary>
		public int QtyPayout
		{
			get { return qtyPayout; }
			set {
				if (qtyPayout != value) {
					qtyPayout = value;
					OnQtyPayout();
				}
			}
		}
		/// <summary>-</summary>
		protected virtual void OnQtyPayout(){}

		/// <summary>
		/// Доход (всех продаж)
		/// </summary>
		public double Earnings
		{
			get { return earnings; }
			set {
				if (earnings != value) {
					earnings = value;
					OnEarnings();
				}
			}
		}
		/// <summary>-</summary>
		protected virtual void OnEarnings(){}

		/// <summary>
		/// Итог по продажам в смене (из регистра Prodazhi_itogi)
		/// </summary>
		public double SumShiftSale
		{
			get { return sumShiftSale; }
			set {
				if (sumShiftSale != value) {
					sumShiftSale = value;
					OnSumShiftSale();
				}
			}
		}
		/// <summary>-</summary>
		protected virtual void OnSumShiftSale(){}

		/// <summary>
		/// Итог по покупкам в смене (из регистра Zakupki_itogi)
		/// </summary>
		public double SumShiftPurchase
		{
			get { return sumShiftPurchase; }
			set {
				if (sumShiftPurchase != value) {
					sumShiftPurchase = value;
					OnSumShiftPurchase();
				}
			}
		}
		/// <summary>-</summary>
		protected virtual void OnSumShiftPurchase(){}


		/// <summary>
		/// Коллекция свободных полей объекта.
		/// </summary>
		public FieldValueCollection Fields
		{
			// ZReport keeps no free fields: a new empty collection is returned on every read.
			get { return new FieldValueCollection(); }
		}

		/// <summary>
		///  объявленным полям
		/// </summary>
		/// <param name="propertyName">имя поля</param>
		/// <param name="declaredFields">информация о поле</param>
		/// <returns>Информация о поле</returns>
		/// <seealso cref="PropertyInfo"/>
		public PropertyInfo GetProperty(string propertyName, FieldInfoCollection declaredFields)
		{
			return typeof(ZReport).GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}

		/// <summary>
		/// Получить массив объявленных полей
		/// </summary>
		/// <param name="declaredFields">коллекция информации об объявленных полях</param>
		/// <returns>Массив объявленных полей</returns>
		public PropertyInfo[] GetProperties(FieldInfoCollection declaredFields)
		{
			return typeof(ZReport).GetProperties(BindingFlags.Instance | BindingFlags.Public);
		}

		/// <summary>
		/// Значение поля по имени
		/// </summary>
		/// <param name="fieldName">имя поля</param>
		/// <returns>Значение поля по имени</returns>
		public object GetField(string fieldName)
		{
			// Looks up a property of ZReport by exact, case-sensitive name. Non-public instance
			// properties are included, so any declared amount or count can be read by its property
			// name.
			PropertyInfo pi = typeof(ZReport).GetProperty(fieldName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(pi != null)
				return pi.GetValue(this, null);
			throw new ArgumentException("Unknown field: " + fieldName, "fieldName");
		}

		/// <summary>
		/// Присвоить значение полю по имени
		/// </summary>
		/// <param name="fieldName">имя поля</param>
		/// <param name="value">присваимое значение</param>
		public void SetField(string fieldName, object value)
		{
			// When a property is found, the incoming value is converted to the property's type
			// first. For example, the string "5" becomes 5 for QtySale, and the setter's change
			// hook runs as usual.
			PropertyInfo pi = typeof(ZReport).GetProperty(fieldName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (pi != null) 
				pi.SetValue(this, Convertion.Convert(value, pi.PropertyType), null);
			else
				throw new ArgumentException("Unknown field: " + fieldName, "fieldName");
		}
	}
}
