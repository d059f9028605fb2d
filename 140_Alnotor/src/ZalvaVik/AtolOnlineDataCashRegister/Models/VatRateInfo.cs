// A position's or correction's VAT ("vat": type and sum), in no part: written from Product, Correction and the register,
// its callers. The sum is the tax a sum that holds it carries at the rate.
using System;
using ZalvaVik.AtolOnlineDataCashRegister.Enums;
using Alnotor.Warehouse.Compact;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ZalvaVik.AtolOnlineDataCashRegister.Models
{
    public class VatRateInfo
    {
        public VatRateInfo(CRTaxRate rate, double sum)
        {
            switch (rate)
            {
                case CRTaxRate.Zero: Type = VATRate.VAT0; break;
                case CRTaxRate.Ten: Type = VATRate.VAT10; break;
                case CRTaxRate.Eighteen: Type = VATRate.VAT18; break;
                case CRTaxRate.Twenty: Type = VATRate.VAT20; break;
                case CRTaxRate.TenHundreedTen: Type = VATRate.VAT110; break;
                case CRTaxRate.EighteenHundreedEighteen: Type = VATRate.VAT118; break;
                case CRTaxRate.TwentyHundreedTwenty: Type = VATRate.VAT120; break;
                default: Type = VATRate.NONE; break;
            }
            decimal percent = Type == VATRate.NONE ? 0 : (long)rate % 100;
            AmountOfTax = Math.Round(Convert.ToDecimal(sum) * percent / (100 + percent), 2, MidpointRounding.AwayFromZero);
        }

        [JsonProperty("type", Required = Required.Always)]
        [JsonConverter(typeof(StringEnumConverter))]
        public VATRate Type { get; private set; }

        [JsonProperty("sum")]
        public decimal AmountOfTax { get; private set; }
    }
}
