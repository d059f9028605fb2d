/*
 * Converts dates between JSON and DateTime in one wire format per converter, chosen by OutputType:
 * a formatted string, a yyyy-MM-dd short date, or Unix time. Writing formats DateTime values and
 * passes any other value through unchanged. Reading turns integer tokens into DateTime, and in
 * short-date mode also parses date strings. The subclasses only fix the mode.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace Alnotor.Marcyronia.Json
{
    public abstract class ISMPCustomDateTimeConverter : JsonConverter
    {
        private ISMPDateTimeOutputType _outputType;
        public ISMPCustomDateTimeConverter(ISMPDateTimeOutputType outputType)
        {
            OutputType = outputType;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            DateTime dateValue;
            // Built before the type check but written only on the non-date path below.
            var jv = JToken.FromObject(value);
            if (value is DateTime)
                dateValue = (DateTime)value;
            else if (value is DateTime? && (value as DateTime?).HasValue)
                dateValue = ((DateTime?)value).Value;
            else
            {
                jv.WriteTo(writer);
                return;
            }

            // Any mode other than the two string modes writes Unix time.
            if(OutputType == ISMPDateTimeOutputType.String)
            {
                writer.WriteValue(Utils.FormatISMPDateTime(dateValue));
            }
            else if (OutputType == ISMPDateTimeOutputType.StringShortDate)
            {
                writer.WriteValue(Utils.FormatShortDate(dateValue));
            }
            else
            {
                writer.WriteValue(dateValue.ToUnixTime());
            }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Json.NET reports integer tokens as Int64, so a numeric timestamp becomes a DateTime
            // whatever objectType is.
            if (reader.ValueType == typeof(Int64))
            {
                return ((Int64)reader.Value).FromUnixTime();
            }

            // Reached only for non-integer tokens, so reader.Value must already be a DateTime here
            // or the cast throws.
            if (objectType == typeof(Int64))
            {
                return ((DateTime)reader.Value).ToUnixTime();
            }

            // чтение дат в коротком формате yyyy-mm-dd
            if (reader.ValueType == typeof(String) && OutputType == ISMPDateTimeOutputType.StringShortDate)
            {
                // A string that does not match the pattern falls through and comes back as the raw
                // string.
                if (DateTime.TryParseExact(reader.Value as string, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime result))
                {
                    return result;
                }
            }

            // Any other token value is returned as read, for the serializer to coerce.
            return reader.Value;
        }

        public override bool CanRead
        {
            get { return true; }
        }

        public ISMPDateTimeOutputType OutputType
        {
            get
            {
                return _outputType;
            }

            set
            {
                _outputType = value;
            }
        }

        /// <summary>
        /// Accepts every type, so which members it affects depends on where it is attached.
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            return true;
        }
    }

    /// <summary>
    /// A parameterless constructor lets the type be named in a JsonConverter attribute.
    /// </summary>
    public class ISMPCustomDateTimeStringConverter : ISMPCustomDateTimeConverter
    {
        public ISMPCustomDateTimeStringConverter() : base(ISMPDateTimeOutputType.String)
        {

        }
    }

    public class ISMPCustomDateTimeUnixTimeConverter : ISMPCustomDateTimeConverter
    {
        public ISMPCustomDateTimeUnixTimeConverter() : base(ISMPDateTimeOutputType.Unix)
        {

        }
    }

    public class SUZCustomDateTimeShortConverter : ISMPCustomDateTimeConverter
    {
        public SUZCustomDateTimeShortConverter() : base(ISMPDateTimeOutputType.StringShortDate)
        {
        }
    }
 }
