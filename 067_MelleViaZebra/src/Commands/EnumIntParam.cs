/*
 * Parameter whose value is written as its integer number, so ACCESS_PERMISSIONS.SECURED_ACCESSIBLE
 * becomes "2"; a null value becomes "".
 */
using System;

namespace MelleVia.Zebra.Commands
{
    /// <summary>
    /// Перечисляемый целочисленный параметр.
    /// </summary>
    public class EnumIntParam : BaseParam
    {
        public EnumIntParam(string name, Type valueType)
            : base(name, valueType, false)
        {
        }

        protected override string ConvertValueToString(object value, Type type)
        {
            if (Value == null) return "";
            try
            {
                // The unboxing cast works for boxed ints and int-based enums; other boxed types
                // throw and fall back to Convert.ToString.
                return ((int) Value).ToString();
            }
            catch
            {
                return Convert.ToString(Value);
            }
        }
    }
}
