using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Reflection;


namespace Alnotor.PluginInterop
{
	/// <summary>
	/// Generalized class for serializing and deserializing objects
	/// </summary>
	public static class ObjectSerializer
	{
		static ISerializationBinder _customBinder = new NoAssemblySerializationBinder();

		/// <summary>
		/// Binder to change AssemblyName to search for executable Assembly in different versions of plugins;
		/// it binds only the types that the bridge's messages carry (IsMessageType), any other is not resolved
		/// </summary>
		public class NoAssemblySerializationBinder: DefaultSerializationBinder
		{
			private System.Collections.Generic.Dictionary<string, System.Type> _cacheType = new System.Collections.Generic.Dictionary<string, System.Type>();

			public override System.Type BindToType(string assemblyName, string typeName)
			{
				try
				{
                    System.Type typeResult = base.BindToType(assemblyName, typeName);
					if (typeResult != null)
						return IsMessageType(typeResult) ? typeResult : null;
					if (string.IsNullOrEmpty(typeName))
						return null;
				}
				catch { }

				lock (_cacheType)
				{
					var result = GetTypeInternal(typeName);
					if (!_cacheType.ContainsKey(typeName))
					{
						_cacheType.Add(typeName, result);
					}
					return result != null && IsMessageType(result) ? result : null;
				}
			}

			/// <summary>
			/// The bridge's own types (results, RFID commands), the exception of a failed call, enums, primitives,
			/// strings, and lists and arrays of them
			/// </summary>
			private static bool IsMessageType(Type type)
			{
				if (type.IsArray)
					return IsMessageType(type.GetElementType());
				if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
					return IsMessageType(type.GetGenericArguments()[0]);
				return type.Assembly == typeof(ObjectSerializer).Assembly || typeof(Exception).IsAssignableFrom(type)
					|| type.IsEnum || type.IsPrimitive || type == typeof(string) || type == typeof(object)
					|| type.FullName == "System.Collections.ListDictionaryInternal"; // an exception's Data
			}

			private Type GetTypeInternal(string typeName)
			{
				typeName = RemoveAssemlySpec(typeName);
				if (_cacheType.ContainsKey(typeName))
					return _cacheType[typeName];

				foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
				{
					foreach (Type assemblyType in assembly.GetTypes())
					{
						if (assemblyType.FullName == typeName)
						{
							return assemblyType;
						}
					}
				}
				Log.Write(string.Format(LR.Get("Type not found in plugin interop: {0}"), typeName));
				return null;			
			}


			private string RemoveAssemlySpec(string s)
			{
				while (true)
				{
					int idx1 = s.IndexOf(',');
					if (idx1 < 0)
						break;
					int idx2 = s.IndexOf(']', idx1);
					if (idx2 < 0)
						break;
					s = s.Substring(0, idx1) + s.Substring(idx2);
				}
				return s;
			}
		}

		static JsonSerializerSettings _serializerSettings;
		private static JsonSerializerSettings SerializerSettings
		{
			get
			{
				if (_serializerSettings == null)
				{
					_serializerSettings = new JsonSerializerSettings()
					{
						TypeNameHandling = TypeNameHandling.All,
						SerializationBinder = _customBinder
					};
				}
				return _serializerSettings;
			}
		}

        public static string Serialize(object obj)
        {
            return JsonConvert.SerializeObject(obj, SerializerSettings);
        }

        public static object Deserialize(string s)
        {
            return JsonConvert.DeserializeObject(s, SerializerSettings);
        }
	}
}
