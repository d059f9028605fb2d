/*
 * Dispatches named connector calls to command classes found by reflection in this assembly. At
 * construction, each type that ReflectionHelper marks as an invoke method is indexed under its
 * method name. Invoke then creates a fresh instance of the mapped type for each call, hands it the
 * connector and returns its result. About writes the assembly version to the log, followed by a
 * readable catalogue of the registered names with their argument and result properties.
 */
using Alnotor.Connectivity.Marcyronia.Invoke;
using Alnotor.Warehouse;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace Alnotor.Connectivity.Marcyronia.Managers
{
	internal class InvokeManager
	{
		#region fields

		private MarcyroniaConnector _marcyroniaConnector;
		/// <summary>
		/// Static, so it is shared by all instances, and every constructor assigns it again with
		/// the executing assembly.
		/// </summary>
		private static Assembly _assemblyCaller;
		/// <summary>
		/// Maps a method name to the type that implements it. It is filled once by
		/// RegestrationMethods during construction.
		/// </summary>
		private Dictionary<string, Type> _methods = new Dictionary<string, Type>();

		#endregion


		#region constructors

		public InvokeManager(MarcyroniaConnector marcyroniaConnector)
        {
            _marcyroniaConnector = marcyroniaConnector;

            _assemblyCaller = System.Reflection.Assembly.GetExecutingAssembly();
            // Must run after _assemblyCaller is set, because the scan enumerates that assembly's
            // types.
            RegestrationMethods();
        }

        #endregion

        #region public members

        public InvokeResult Invoke(string methodName, object args)
        {
            // A null or empty name is rejected with the same exception type as an unknown name,
            // differing only in the message.
            if (string.IsNullOrEmpty(methodName))
            {
                throw new NotSupportedException($"Метод '{methodName}' не указан.");
            }

            if (_methods.ContainsKey(methodName))
            {
                // A new instance is made for every call, so no command state carries over between
                // calls. The type needs a public parameterless constructor and must derive from
                // InvokeCommon, or the cast throws.
                var method = (InvokeCommon)Activator.CreateInstance(_methods[methodName]);
                // Assigned before Invoke so the command can reach the connector while it runs.
                method.MarcyroniaConnector = _marcyroniaConnector;

                return method.Invoke(args);
            }

            throw new NotSupportedException($"Метод '{methodName}' не поддерживается.");
        }

        #endregion

        #region private members

        public void About()
        {
            LogHelper.WriteInformation(ReflectionHelper.GetAssemblyVersion(_assemblyCaller));
            GetMethodsInformation();
        }

        private void GetMethodsInformation()
        {
            var stringBuilder = new StringBuilder();

            stringBuilder.AppendLine("Зарегистрированные методы коннектора:");
            foreach (var methodKeyValue in _methods)
            {
                stringBuilder.AppendLine("");
                stringBuilder.AppendLine($"Метод - {methodKeyValue.Key}");

                // Each argument line shows the name, type name, description and whether the
                // property is required. Result lines below omit the required flag.
                var properties = ReflectionHelper.GetProperties(methodKeyValue.Value, InvokePropertyType.Argument);
                if (properties != null
                    &&
                    properties.Count > 0)
                {
                    stringBuilder.AppendLine("Аргументы метода:");
                    foreach (var property in properties)
                    {
                        stringBuilder.AppendLine($"{ReflectionHelper.GetPropertyName(property)} - {property.PropertyType.Name} - {ReflectionHelper.GetPropertyDiscription(property)} - {(ReflectionHelper.IsPropertyRequired(property) ? "Обязательный параметр" : "Необязательный параметр")}");
                    }
                }

                var resultProperties = ReflectionHelper.GetProperties(methodKeyValue.Value, InvokePropertyType.Result);
                if (resultProperties != null
                    &&
                    resultProperties.Count > 0)
                {
                    stringBuilder.AppendLine("Возвращаемый результат:");
                    foreach (var property in resultProperties)
                    {
                        stringBuilder.AppendLine($"{ReflectionHelper.GetPropertyName(property)} - {property.PropertyType.Name} - {ReflectionHelper.GetPropertyDiscription(property)}");
                    }
                }
            }

            if (stringBuilder.Length > 0)
            {
                LogHelper.WriteInformation(stringBuilder.ToString());
            }
            else
            {
                LogHelper.WriteInformation("Нет зарегистрированных методов вызова");
            }
        }

        private void RegestrationMethods()
        {
            foreach (var type in _assemblyCaller.GetTypes())
            {
                if (ReflectionHelper.IsInvokeMethod(type))
                {
                    var methodName = ReflectionHelper.GetMethodName(type);
                    // When two types report the same name, the one enumerated first by GetTypes is
                    // kept and the rest are skipped without notice.
                    if (!_methods.ContainsKey(methodName))
                    {
                        _methods.Add(methodName, type);
                    }
                }
            }
        }

		#endregion
	}
}
