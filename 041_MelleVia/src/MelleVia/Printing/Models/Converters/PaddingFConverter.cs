/*
 * Lets Newtonsoft.Json store a PaddingF as one JSON string of two invariant-culture numbers,
 * "left, right", instead of an object. WriteJson produces that text and ReadJson splits it back on
 * the comma, so both methods must keep the same separator and culture to round-trip.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;

namespace MelleVia.Printing.Models.Converters
{
    public class PaddingFConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(PaddingF);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Only a JSON string token is accepted; numbers, objects, arrays and null all reach
            // the throw at the end of the method.
            if (reader.TokenType == JsonToken.String)
            {
                var value = reader.Value.ToString();
                // Exactly two parts are required, each trimmed and parsed with the invariant
                // culture: "1.5, 2" gives Left 1.5 and Right 2, while "1,5, 2" splits into three
                // parts and is rejected.
                var parts = value.Split(',');
                if (parts.Length == 2 &&
                    float.TryParse(parts[0].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out var left) &&
                    float.TryParse(parts[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out var right))
                {
                    return new PaddingF(left, right);
                }
                else
                {
                    throw new JsonSerializationException("Invalid PaddingF format: " + value);
                }
            }

            throw new JsonSerializationException($"Unexpected token {reader.TokenType} when parsing PaddingF");
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value is PaddingF paddingF)
            {
                // The invariant culture keeps the decimal separator a dot, so the comma stays the
                // only separator ReadJson splits on; any other value type is refused below.
                writer.WriteValue(paddingF.Left.ToString(CultureInfo.InvariantCulture) + ", " +
                    paddingF.Right.ToString(CultureInfo.InvariantCulture));
            }
            else
            {
                throw new JsonSerializationException("Expected PaddingF object value.");
            }
        }
    }
}
