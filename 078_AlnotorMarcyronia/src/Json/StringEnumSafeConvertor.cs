/*
 * Reads and writes enum T by member name. Text that does not parse, such as an unknown name, reads
 * as default(T) instead of failing. Non-string tokens are returned unchanged.
 */
using System;
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.Json
{
    using System;
    using Newtonsoft.Json;

    public class StringEnumSafeConvertor<T> : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return true;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            object resvalue;

            if (reader.ValueType == typeof(string))
            {
                if (reader.Value == null)
                {
                    return null;
                }

                string v = reader.Value as string;

                try
                {
                    // Enum.Parse is case-sensitive here and also accepts numeric text, even for
                    // numbers with no defined member.
                    resvalue = (T)Enum.Parse(typeof(T), v);
                }
                catch
                {
                    resvalue = default(T); // Если этого значения нет в енуме
                }
            }
            else
            {
                // Numbers and other non-string tokens are not converted to T.
                return reader.Value;
            }

            return resvalue;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
            {
                return;
            }

            var t = value.GetType();
            var u = Nullable.GetUnderlyingType(t);

            if (u != null && u.IsEnum)
            {
                t = u;
                value = Convert.ChangeType(value, u);
            }

            if (t.IsEnum)
            {
                // Writes the member name. An undefined value prints as its number.
                writer.WriteValue(value.ToString());
            }
            else
            {
                writer.WriteValue(value);
            }
        }
    }
}
