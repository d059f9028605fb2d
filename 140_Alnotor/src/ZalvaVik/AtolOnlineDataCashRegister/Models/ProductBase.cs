// A receipt's position by the fiscal data format (1.05 or 1.2), in no part: written from the register and Receipt, its
// callers. The values are those Product works out from the position; payment_object is written by the API's
// PaymentSubjectTypeConverter (a name for 1.05, a number for 1.2), the unit as the format wants it.
using ZalvaVik.AtolOnlineDataCashRegister.Enums;
using Alnotor.Warehouse.Compact;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ZalvaVik.AtolOnlineDataCashRegister.Models
{
    [JsonObject(MemberSerialization.OptIn)]
    public abstract class ProductBase
    {
        protected ProductBase(CashRegPositionArgs args)
        {
            var product = new Product(args);
            Name = product.Name;
            Price = product.Price;
            Quantity = product.Quantity;
            Sum = product.Sum;
            PaymentMethod = product.PaymentMethod;
            PaymentObject = product.PaymentObject;
            Tax = product.Tax;
        }

        [JsonProperty("name", Required = Required.Always)]
        public string Name { get; private set; }
        [JsonProperty("price", Required = Required.Always)]
        public decimal Price { get; private set; }
        [JsonProperty("quantity", Required = Required.Always)]
        public decimal Quantity { get; private set; }
        [JsonProperty("sum", Required = Required.Always)]
        public decimal Sum { get; private set; }
        [JsonProperty("payment_method")]
        [JsonConverter(typeof(StringEnumConverter))]
        public PaymentMethodType PaymentMethod { get; private set; }
        [JsonProperty("payment_object")]
        public PaymentSubjectType PaymentObject { get; private set; }
        [JsonProperty("vat", Required = Required.Always)]
        public VatRateInfo Tax { get; private set; }
    }

    public sealed class ProductVersion105 : ProductBase
    {
        public ProductVersion105(CashRegPositionArgs args) : base(args) { MeasurementUnit = args.Packing; }

        [JsonProperty("measurement_unit", NullValueHandling = NullValueHandling.Ignore)]
        public string MeasurementUnit { get; private set; }
    }

    public sealed class ProductVersion120 : ProductBase
    {
        public ProductVersion120(CashRegPositionArgs args) : base(args) { }

        [JsonProperty("measure")]
        public MeasureUnits Measure { get; private set; } = MeasureUnits.Piece;
    }
}
