using System;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace MelleVia.KIZ.IO
{
    /// <summary>
    /// Упрощенный конвертер дат. "2021-12-14T16:00:00Z" example.
    /// </summary>
    public class SimpleDateTimeConvertor : DateTimeConverterBase
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // JSON null gives a null Value, so TryParse gets null and fails; parsing follows the
            // current culture.
            if (DateTime.TryParse(reader.Value?.ToString(), out var date))
                return date;

            // Any text that does not parse becomes null instead of raising an error, or the empty
            // date for a DateTime property, which cannot hold null.
            return objectType == typeof(DateTime) ? (object)default(DateTime) : null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Read-only converter; serializing a property that uses it always throws.
            throw new NotSupportedException();
        }
    }
}
