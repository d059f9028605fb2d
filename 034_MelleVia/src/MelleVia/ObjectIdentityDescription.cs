/*
 * An attribute that carries a description text, plus extension methods that look it up on an
 * ObjectIdentityRootType or ObjectIdentitySubType value. Each lookup uses reflection to find the
 * enum member named by the value's ToString, reads the first ObjectIdentityDescription on that
 * member, and falls back to a fixed "unknown" text when there is none.
 */
using System;
using System.Reflection;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;

namespace MelleVia
{
    public class ObjectIdentityDescription : Attribute
    {
        private string _description;

        public ObjectIdentityDescription(string desc)
        {
            _description = desc;
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
    }

    public static class Extensions
    {
        /// <summary>
        /// A value with no named member, such as an undefined number, makes ToString return digits.
        /// GetMember then finds nothing and the method returns null. Only the first attribute is
        /// used, and inherited ones are not searched.
        /// </summary>
        private static ObjectIdentityDescription GetObjectIdentityTypeDescriptionAttribute<T>(T rootType)
        {
            var memInfo = typeof(T).GetMember(rootType.ToString());
            if (memInfo == null || memInfo.Length == 0)
                return null;
            
            var attributes = memInfo[0].GetCustomAttributes(typeof(ObjectIdentityDescription), false);
            if (attributes == null || attributes.Length == 0)
                return null;

            return (ObjectIdentityDescription)attributes[0];
        }

        public static string GetDescription(this ObjectIdentityRootType rootType)
        {
            var objInfo = GetObjectIdentityTypeDescriptionAttribute(rootType);

            // Members without the attribute, and values with no member, share this fallback text.
            if (objInfo == null)
                return "Неизвестно";

            return objInfo.Description;
        }

        public static string GetDescription(this ObjectIdentitySubType subType)
        {
            var objInfo = GetObjectIdentityTypeDescriptionAttribute(subType);

            if (objInfo == null)
                return "Неизвестно";

            return objInfo.Description;
        }
    }
}
