/*
 * Maps enum members to and from their integer values in JSON, for the enum type given to the
 * constructor. Writing emits an enum (or a nullable enum) as its number and any other value
 * unchanged. Reading accepts a number or a numeric string and looks the number up among the enum's
 * values. The two subclasses bind the converter to two different CustomsDecisionCode enums.
 */
using System;
using Alnotor.Marcyronia.General.GeneralModel;
using Alnotor.Marcyronia.ISMP.ISMPModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace Alnotor.Marcyronia.Json
{
    public abstract class ISMPCustomEnumIntConverter : JsonConverter
    {
        /// <summary>
        /// The enum searched on read; writing ignores it.
        /// </summary>
        private Type _enumType;

        public ISMPCustomEnumIntConverter(Type enumType)
        {
            _enumType = enumType;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // A null value writes nothing.
            if (value == null)
                return;

            var t = value.GetType();
            var u = Nullable.GetUnderlyingType(t);
            
            if (u != null && u.IsEnum)
            {
                t = u;
                value = Convert.ChangeType(value, u);
            }

            if (t.IsEnum)
            {
                // The unboxing cast works only for enums whose underlying type is int.
                writer.WriteValue((int)value);
            }
            else
                writer.WriteValue(value);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.ValueType == typeof(String))
            {
                if (reader.Value == null)
                    return null;

                // Non-numeric text throws FormatException here. For example, "3" is parsed to 3
                // and returns the member whose value is 3.
                var intVal = Int32.Parse(reader.Value as string);

                foreach (var val in Enum.GetValues(_enumType))
                {
                    if ((int)val == intVal)
                        return val;
                }

                // A numeric string with no matching member reads as null.
                return null;
            }
            else if (reader.ValueType == typeof(Int32) || reader.ValueType == typeof(Int64))
            {
                // A number with no matching member skips the return and falls to the raw long
                // below.
                var v = (long)reader.Value;
                //Check if this is in enum
                foreach (var val in Enum.GetValues(_enumType))
                {
                    if ((int)val == v)
                    {
                        return val;
                    }
                }
            }

            return reader.Value;
        }

        public override bool CanRead
        {
            get { return true; }
        }

        public override bool CanConvert(Type objectType)
        {
            return true;
        }
    }

    public class ISMPCustomsCodeEnumIntConvertor : ISMPCustomEnumIntConverter
    {
        public ISMPCustomsCodeEnumIntConvertor() : base(typeof(CustomsDecisionCode))
        {

        }
    }

    public class GeneralCustomsCodeEnumIntConvertor : ISMPCustomEnumIntConverter
    {
        public GeneralCustomsCodeEnumIntConvertor() : base(typeof(General.GeneralModel.CustomsDecisionCode))
        {

        }
    }
 }
