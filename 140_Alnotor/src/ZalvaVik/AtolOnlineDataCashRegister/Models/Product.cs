using System;
using System.ComponentModel;
using ZalvaVik.AtolOnlineDataCashRegister.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Alnotor.Warehouse.Compact;
using Alnotor.Compact.Core;


namespace ZalvaVik.AtolOnlineDataCashRegister.Models
{
	/// <summary>
	/// Receipt item sent as JSON. The price, quantity, sum and vat fields are required for
	/// serialization.
	/// </summary>
	[JsonObject]
	public sealed class Product
	{
		/// <summary>
		/// Название товара.
		/// <para>Максимальная длина - 128 символов.</para>
		/// </summary>
		[JsonProperty("name", Required = Required.Always)]
		public string Name { get; private set; }

		/// <summary>
		/// Цена товара.
		/// <para>Максимальное значение - 42 949 672.95</para>
		/// </summary>
		[JsonProperty("price", Required = Required.Always)]
		public decimal Price { get; private set; }

		/// <summary>
		/// Количество (вес или штучное) товара.
		/// <para>Максимальное целое число – 4 знака, максимальное дробное часть – 3, обязательное наличие разделителя целой и дробной части.
		/// Максимум: 9999.999</para>
		/// </summary>
		[JsonProperty("quantity", Required = Required.Always)]
		public decimal Quantity { get; private set; }

		/// <summary>
		/// Сумма для позиции (цена * количество, с учетом скидок и наценок).
		/// <para>Максимальная стоимость – 10 знаков, максимальная дробная часть – 2, обязательный разделителя целой и дробной частей.
		/// Максимум: 42 949 672.95</para>
		/// </summary>
		[JsonProperty("sum", Required = Required.Always)]
		public decimal Sum { get; private set; }

		/// <summary>
		/// Единица измерения предмета расчета. Может принимать кодировку для общепринятых единиц измерения (шт, кг, м, кв.м и т.д.), можно передать как просто код, так и строковое представление (32 =По времени, 33 =Багаж, 34 =Животные, 35 =Номер в гостинице, 36 =Сутки проживания)
		/// </summary>
		[JsonProperty("measurement_unit", NullValueHandling = NullValueHandling.Ignore)]
		[LocalizedStringLength(16, "The maximum length of a product's unit of measurement string is 16 characters.")]
		public string MeasurementUnit { get; private set; }

		/// <summary>
		/// Код товара. Предмет с указанным кодом должен быть добавлен в конфигурацию устройства
		/// </summary>
		[JsonProperty("nomenclature_code", NullValueHandling = NullValueHandling.Ignore)]
		[LocalizedStringLength(150, "The maximum length of a product's unit of measurement string is 150 characters.")]
		public string NomenclatureCode { get; private set; }

		/// <summary>
		/// Признак способа расчета: 
		/// 0 - 'full' (полный расчет), 
		/// 1 - 'prepay' (предоплата 100%), 
		/// 2 - 'partial_prepay' (частичная предоплата), 
		/// 3 - 'advance' (аванс), 
		/// 4 - 'full_payment' (полный расчет), 
		/// 5 - 'partial_payment' (частичный расчет и кредит), 
		/// 6 - 'credit' (передача в кредит), 
		/// 7 - 'credit_payment' (оплата кредита)
		/// </summary>
		[JsonProperty("payment_method")]
		[JsonConverter(typeof(StringEnumConverter))]
		[DefaultValue(PaymentMethodType.Full)]
		public PaymentMethodType PaymentMethod { get; private set; }

		/// <summary> 
		/// Признак предмета расчета: 
		/// 1 - 'commodity' (товар), 
		/// 2 - 'excise' (подакцизный товар), 
		/// 3 - 'job' (работа), 
		/// 4 - 'service' (услуга), 
		/// 5 - 'gambling_bet' (ставка азартной игры), 
		/// 6 - 'gambling_prize' (выигрыш азартной игры), 
		/// 7 - 'lottery_ticket' (приобретение лотерейного билета),
		/// 8 - 'lottery_prize' (выигрыш лотереи), 
		/// 9 - 'intellectual_activity' (предоставление результатов интеллектуальной деятельности), 
		/// 10 - 'payment' (платеж), 
		/// 11 - 'agent_fee' (агентское вознаграждение), 
		/// 12 - 'another' (иной предмет расчета)
		/// </summary> 
		[JsonProperty("payment_object")]
		[JsonConverter(typeof(StringEnumConverter))]
		[DefaultValue(PaymentSubjectType.Commodity)]
		public PaymentSubjectType PaymentObject { get; private set; }

		/// <summary>
		/// Объект с информацией о ставке НДС
		/// </summary>
		[JsonProperty("vat", Required = Required.Always)]
		public VatRateInfo Tax { get; private set; }

		public Product(CashRegPositionArgs productInfo)
		{
			// Rounded half away from zero, so a price of 10.005 becomes 10.01 instead of the 10.00
			// that banker's rounding would give.
			Price = Math.Round(Convert.ToDecimal(productInfo.Price), 2, MidpointRounding.AwayFromZero);
			Name = productInfo.Name;
			// Quantity keeps three decimals and price and sum keep two, so 1.2345 becomes 1.235.
			Quantity = Math.Round(Convert.ToDecimal(productInfo.Quantity), 3, MidpointRounding.AwayFromZero);
			// Sum is rounded on its own and is never recomputed from Price times Quantity, so the
			// receipt carries whatever total the position supplied.
			Sum = Math.Round(Convert.ToDecimal(productInfo.Sum), 2, MidpointRounding.AwayFromZero);
			PaymentMethod = ConvertToPaymentMethodType(productInfo.PaymentType);
			PaymentObject = ConvertToPaymentSubjectType(productInfo.PositionType);
			// The VAT object is built from the unrounded source Sum, so its amount can differ from
			// the rounded Sum on this item.
			Tax = new VatRateInfo(productInfo.TaxRate, productInfo.Sum);
			MeasurementUnit = productInfo.Packing;
		}

		/// <summary>
		/// A null or unmapped payment type falls back to Full, so this conversion never throws.
		/// </summary>
		private PaymentMethodType ConvertToPaymentMethodType(PositionPaymentType? positionPaymentType)
		{
			if (positionPaymentType == null)
			{
				return PaymentMethodType.Full;
			}

			switch (positionPaymentType)
			{
				case PositionPaymentType.FullPrepayment:
					return PaymentMethodType.Prepay;
				case PositionPaymentType.Prepayment:
					return PaymentMethodType.PartialPrepay;
				case PositionPaymentType.Advance:
					return PaymentMethodType.Advance;
				// Both Payment and any unknown value map to Full, so Full cannot be turned back
				// into the original position type.
				case PositionPaymentType.Payment:
					return PaymentMethodType.Full;
				case PositionPaymentType.PartialPayment:
					return PaymentMethodType.PartialAndCredit;
				case PositionPaymentType.ProductOnCredit:
					return PaymentMethodType.Credit;
				case PositionPaymentType.CreditPayment:
					return PaymentMethodType.CreditPayment;
				default:
					return PaymentMethodType.Full;
			}
		}

		/// <summary>
		/// A null position type defaults to Commodity, but a non-null value outside the listed
		/// cases throws instead of defaulting.
		/// </summary>
		private PaymentSubjectType ConvertToPaymentSubjectType(PositionType? positionType)
		{
			if (positionType == null)
			{
				return PaymentSubjectType.Commodity;
			}

			switch (positionType)
			{
				case PositionType.Goods:
					return PaymentSubjectType.Commodity;
				case PositionType.ExciseGoods:
					return PaymentSubjectType.Excisable;
				case PositionType.Job:
					return PaymentSubjectType.Job;
				case PositionType.Service:
					return PaymentSubjectType.Service;
				case PositionType.GamblingRate:
					return PaymentSubjectType.GamblingBet;
				case PositionType.GamblingWinnings:
					return PaymentSubjectType.GamblingGain;
				case PositionType.LotteryRate:
					return PaymentSubjectType.LotteryTicket;
				case PositionType.LotteryWinnigs:
					return PaymentSubjectType.LotteryWinnings;
				case PositionType.ResultIntelligence:
					return PaymentSubjectType.RID;
				case PositionType.Payment:
					return PaymentSubjectType.Payment;
				case PositionType.AgencyFee:
					return PaymentSubjectType.AgentComission;
				case PositionType.AnotherType:
					return PaymentSubjectType.Another;
				default:
					throw new ArgumentOutOfRangeException(nameof(positionType), positionType, null);
			}
		}

		/// <summary>
		/// If the input holds exactly one '|', the part after it is used. Any other count,
		/// including none, keeps the first segment, so "a|b|c" yields "a".
		/// </summary>
		private void SetNomenclatureCode(string input)
		{
			if (string.IsNullOrEmpty(input))
			{
				return;
			}

			string[] inputParts = input.Split('|');
			if (inputParts.Length == 2)
			{
				NomenclatureCode = inputParts[1];
			}
			else
			{
				NomenclatureCode = inputParts[0];
			}
		}
	}
}
