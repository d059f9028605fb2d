/*
 * Extension method that returns the text of the SimpleDescriptionAttribute on a CashRegisterError
 * enum member, or an empty string when there is none.
 */
using System.Reflection;

using Alnotor.Compact.Common;

namespace Alnotor.Warehouse
{
    public static class CashRegisterErrorStaticHelper
    {
        public static string GetErrorDescription(this CashRegisterError err)
        {
            // The member is looked up by the value's name. A numeric value with no named member
            // formats as digits, which match no member, so the method returns an empty string.
            MemberInfo[] membersInfo = err.GetType().GetMember(err.ToString());
            if (membersInfo == null || membersInfo.Length == 0)
                return "";            

            object[] customAttributes = membersInfo[0].GetCustomAttributes(typeof(SimpleDescriptionAttribute), false);
            if (customAttributes == null || customAttributes.Length == 0)
                return "";

            SimpleDescriptionAttribute attribute = customAttributes[0] as SimpleDescriptionAttribute;

            if (attribute == null)
                return "";

            return attribute.Description;
        }        
    }
}
