using System;
using System.Linq;

namespace MelleVia.Zebra.Commands
{
    /// <summary>
    /// Параметр команды: имя, тип значения и значение, которое передается в строке команды.
    /// </summary>
    public class BaseParam
    {
        public BaseParam(string name, Type valueType, bool quoted = false)
        {
            Name = name;
            ValueType = valueType;
            Quoted = quoted;
        }

        public string Name { get; private set; }

        public Type ValueType { get; private set; }

        /// <summary>Значение передается в кавычках (текст с пробелами).</summary>
        public bool Quoted { get; private set; }

        /// <summary>Значение; null - параметр не передается.</summary>
        public object Value { get; set; }

        /// <summary>
        /// Параметр в строке команды: "Name=value"; пустая строка, если значение не задано.
        /// </summary>
        public string ToCommandString()
        {
            if (Value == null) return "";
            return Name + "=" + ConvertValueToString(Value, ValueType);
        }

        protected virtual string ConvertValueToString(object value, Type type)
        {
            if (value is bool) return (bool)value ? "1" : "0";
            if (value is byte[]) return string.Concat(((byte[])value).Select(b => b.ToString("X2")));
            if (value is BaseCommand) return "{" + ((BaseCommand)value).ToCommandString() + "}";
            string text = Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
            return Quoted ? "\"" + text + "\"" : text;
        }
    }
}
