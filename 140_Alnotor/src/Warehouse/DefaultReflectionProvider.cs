using System;
using System.Collections.Generic;
using System.Reflection;
using Alnotor;
using Alnotor.Parsing;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// провайдер интепретатора Expression, который перед выполнением запроса консультируется с системой настроек  ReflectionTypeInfo
    /// </summary>
    public class DefaultReflectionProvider : IReflectionProvider
    {
        public DefaultReflectionProvider()
        {
        }

        /// <summary>
        /// получает настоящее имя параметра
        /// </summary>
        public string GetTypeName(string alias)
        {
            // Null or empty passes through unchanged, and so does an unregistered alias. The
            // caller always gets a name back.
            if (String.IsNullOrEmpty(alias)) return alias;

            ReflectionTypeInfo reflectionTypeInfo = null;
            if (_typeAliasToInfo.TryGetValue(alias, out reflectionTypeInfo))
                 return reflectionTypeInfo.TypeName;
            else return alias;
        }

        /// <summary>
        /// получает настоящее имя метода
        /// </summary>
        public string GetMethodName(System.Type type, string alias, object[] args)
        {
            // The arguments are not used, so overloads cannot have different aliases. Methods and
            // properties share one alias table per type.
            return GetMemberName(type, alias);
        }

        /// <summary>
        /// получает настоящее имя свойства
        /// </summary>
        public string GetPropertyName(System.Type type, string alias)
        {
            return GetMemberName(type, alias);
            
        }

        /// <summary>
        /// добавляет конфигурацию, в которой перечислены алиасы (атрибуты), для существующих типов данных (или глобальных контекстов). 
        /// Так можно, например, перечислить имена свойств, которые делают что-то странное
        /// </summary>
        public void AddTypeInfo(ReflectionTypeInfo typeInfo)
        {
            // Validation happens before either dictionary changes, so a rejected info leaves no
            // partial registration.
            CheckTypeInfo(typeInfo);

            // A later info for the same type name or alias silently replaces the earlier one.
            _typeNameToInfo[typeInfo.TypeName] = typeInfo;

            foreach (string alias in typeInfo.TypeAliases)
                _typeAliasToInfo[alias] = typeInfo;
        }

        Dictionary<string, ReflectionTypeInfo>
            _typeNameToInfo = new Dictionary<string, ReflectionTypeInfo>();

        Dictionary<string, ReflectionTypeInfo>
            _typeAliasToInfo = new Dictionary<string, ReflectionTypeInfo>();

        #region internal implementation

        private void CheckTypeInfo(ReflectionTypeInfo typeInfo)
        {
            if (typeInfo == null) throw new ArgumentNullException("typeInfo");
            if (string.IsNullOrEmpty(typeInfo.TypeName))
                throw new Exception(LR.Get("TypeName is empty"));

            // пытаемся получить тип, для которого устанавливаем алиасы. Если не получится - возможно, это двойной ключ.
            Type type = CompiledExpression.DefaultGlobalScope.TryGetType(typeInfo.TypeName);
            // If the type cannot be resolved, the collision check is skipped and aliases are
            // accepted unchecked.
            if (type != null)
            {
                // если типа нет, мы не сможем наверняка быть уверенными
                // что имя свойства не устанавливается второй раз.
                foreach (ReflectionMemberInfo rmi in typeInfo.MembersAliases)
                {
                    PropertyInfo prop = null;
                    // Lookup errors count as no such property. A real property with the alias name
                    // would be hidden by the alias, so it is rejected.
                    try { prop = Alnotor.Reflection.GetProperty(type, rmi.Alias); }
                    catch { }

                    if (prop != null)
                    throw new Exception(string.Format(LR.Get("Error when adding ReflectionTypeInfo for type '{0}'. " +
                        "The alias '{1}' is set for property '{2}', and the type contains property '{1}'."),
                        typeInfo.TypeName, rmi.Alias, rmi.Name));
                }
            }
        }

        private string GetMemberName(Type type, string alias)
        {
            if (String.IsNullOrEmpty(alias)) return alias;
            if (type == null) throw new ArgumentNullException("type");

            ReflectionTypeInfo reflectionTypeInfo = null;
            // The lookup uses the short Type.Name, not the full name, so types with the same name
            // in different namespaces share an entry. A null type throws only when the alias is
            // non-empty.
            if (_typeNameToInfo.TryGetValue(type.Name, out reflectionTypeInfo))
            {
                ReflectionMemberInfo memberInfo = reflectionTypeInfo.GetMemberInfo(alias);
                if (memberInfo == null) return alias;
                else return memberInfo.Name;
            }
            else return alias;
        }

        #endregion
    }
}
