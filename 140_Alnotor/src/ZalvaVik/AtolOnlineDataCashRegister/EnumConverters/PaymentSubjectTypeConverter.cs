// The payment subject's JSON form by the fiscal data format, in no part: written from AtolOnlineApi, its caller
// (format 1.2 sends the subject's number, 1.05 its name).
using System;
using ZalvaVik.AtolOnlineDataCashRegister.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ZalvaVik.AtolOnlineDataCashRegister.EnumConverters
{
    public class PaymentSubjectTypeConverter : StringEnumConverter
    {
        private readonly Alnotor.Warehouse.AtolOnline.FfdVersion _version;

        public PaymentSubjectTypeConverter(Alnotor.Warehouse.AtolOnline.FfdVersion version) { _version = version; }

        public override bool CanConvert(Type objectType) => objectType == typeof(PaymentSubjectType);

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (_version == Alnotor.Warehouse.AtolOnline.FfdVersion.Version12)
                writer.WriteValue((int)value);
            else
                base.WriteJson(writer, value, serializer);
        }
    }
}
