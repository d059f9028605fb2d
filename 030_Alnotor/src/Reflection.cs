using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace Alnotor
{
    /// <summary>
    /// Reflection helpers of the script engine: member lookup by name with the arguments at hand,
    /// calls that convert the arguments to the parameter types, and C# names of types for
    /// messages.
    /// </summary>
    public static class Reflection
    {
        /// <summary>
        /// Result of an evaluation that produced no value, such as an assignment; it differs from
        /// null, which is a value.
        /// </summary>
        public static readonly object Void = new VoidValue();

        private static Alnotor.Parsing.IReflectionProvider provider;

        /// <summary>
        /// Sets the aliases (script names of types' members) that method and property lookup go through.
        /// </summary>
        public static void Initialize(Alnotor.Parsing.IReflectionProvider reflectionProvider)
        {
            provider = reflectionProvider;
        }

        private static readonly Dictionary<Type, string> csharpNames = new Dictionary<Type, string>
        {
            { typeof(bool), "bool" }, { typeof(byte), "byte" }, { typeof(sbyte), "sbyte" },
            { typeof(char), "char" }, { typeof(short), "short" }, { typeof(ushort), "ushort" },
            { typeof(int), "int" }, { typeof(uint), "uint" }, { typeof(long), "long" },
            { typeof(ulong), "ulong" }, { typeof(float), "float" }, { typeof(double), "double" },
            { typeof(decimal), "decimal" }, { typeof(string), "string" }, { typeof(object), "object" },
            { typeof(void), "void" },
        };

        /// <summary>
        /// Gets the C# name of a value's type, such as "int" or "System.DateTime"; "null" for null.
        /// </summary>
        public static string GetCSharpTypeName(object value)
        {
            if (value == null)
                return "null";
            return GetCSharpTypeName(value.GetType());
        }

        /// <summary>
        /// Gets the C# name of a type: keywords for the built-in types, "T[]" for arrays and
        /// "Name&lt;A, B&gt;" for generic types.
        /// </summary>
        public static string GetCSharpTypeName(Type type)
        {
            string name;
            if (csharpNames.TryGetValue(type, out name))
                return name;
            if (type.IsArray)
                return GetCSharpTypeName(type.GetElementType()) + "[" + new string(',', type.GetArrayRank() - 1) + "]";
            if (type.IsGenericType)
            {
                string typeName = type.FullName ?? type.Name;
                int tick = typeName.IndexOf('`');
                if (tick >= 0)
                    typeName = typeName.Substring(0, tick);
                Type[] arguments = type.GetGenericArguments();
                string[] argumentNames = new string[arguments.Length];
                for (int i = 0; i < arguments.Length; i++)
                    argumentNames[i] = GetCSharpTypeName(arguments[i]);
                return typeName + "<" + string.Join(", ", argumentNames) + ">";
            }
            return type.FullName ?? type.Name;
        }

        /// <summary>
        /// Finds the public method of a name, static or instance, that takes the given arguments.
        /// Among several, the one whose parameter types the arguments match exactly the most is
        /// taken; arguments that only convert count less.
        /// </summary>
        /// <param name="type">type to look in</param>
        /// <param name="name">method name</param>
        /// <param name="throwIfMissing">true to throw MissingMethodException instead of returning null</param>
        /// <param name="args">the arguments of the call</param>
        public static MethodInfo GetMethod(Type type, string name, bool throwIfMissing, object[] args)
        {
            if (provider != null) name = provider.GetMethodName(type, name, args);
            MethodInfo best = null;
            int bestScore = -1;
            foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy))
            {
                if (method.Name != name || method.IsGenericMethodDefinition)
                    continue;
                int score = GetMatchScore(method.GetParameters(), args);
                if (score > bestScore)
                {
                    best = method;
                    bestScore = score;
                }
            }

            if (best == null && throwIfMissing)
                throw new MissingMethodException("'" + GetCSharpTypeName(type) + "." + name + "' with " + args.Length + " argument(s) is missing.");
            return best;
        }

        /// <summary>
        /// -1 when the arguments do not fit; otherwise two points for each argument of the exact
        /// parameter type and one for each that is assignable or convertible.
        /// </summary>
        private static int GetMatchScore(ParameterInfo[] parameters, object[] args)
        {
            if (parameters.Length != args.Length)
                return -1;
            int score = 0;
            for (int i = 0; i < args.Length; i++)
            {
                Type parameterType = parameters[i].ParameterType;
                object arg = args[i];
                if (arg == null)
                {
                    if (parameterType.IsValueType && Nullable.GetUnderlyingType(parameterType) == null)
                        return -1;
                    score += 1;
                }
                else if (arg.GetType() == parameterType)
                    score += 2;
                else if (parameterType.IsInstanceOfType(arg))
                    score += 1;
                else if (arg is IConvertible && typeof(IConvertible).IsAssignableFrom(parameterType))
                    score += 0;
                else
                    return -1;
            }
            return score;
        }

        /// <summary>
        /// Calls a method, converting each argument that is not of its parameter's type.
        /// </summary>
        public static object InvokeMethod(object obj, MethodInfo method, object[] args)
        {
            ParameterInfo[] parameters = method.GetParameters();
            object[] converted = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
                converted[i] = ConvertTo(args[i], parameters[i].ParameterType);

            try
            {
                return method.Invoke(method.IsStatic ? null : obj, converted);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException ?? e;
            }
        }

        /// <summary>
        /// Calls the public method of a name that takes the given arguments.
        /// </summary>
        public static object InvokeMethod(object obj, string name, object[] args)
        {
            if (obj == null)
                throw new NullReferenceException();
            return InvokeMethod(obj, GetMethod(obj.GetType(), name, true, args), args);
        }

        /// <summary>
        /// Gets the public property of a name, or null.
        /// </summary>
        public static PropertyInfo GetProperty(Type type, string name)
        {
            if (provider != null) name = provider.GetPropertyName(type, name);
            return type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy);
        }

        /// <summary>
        /// Reads a public property or field of an object.
        /// </summary>
        public static object GetPropertyValue(object obj, string propertyName)
        {
            if (obj == null)
                throw new NullReferenceException();

            Type type = obj.GetType();
            PropertyInfo property = type.GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance);
            if (property != null)
                return property.GetValue(obj, null);

            FieldInfo field = type.GetField(propertyName, BindingFlags.Public | BindingFlags.Instance);
            if (field != null)
                return field.GetValue(obj);

            throw new MissingMemberException("'" + GetCSharpTypeName(type) + "." + propertyName + "' is missing.");
        }

        /// <summary>
        /// Writes a public property or field of an object, converting the value to its type.
        /// </summary>
        public static void SetPropertyValue(object obj, string propertyName, object value)
        {
            if (obj == null)
                throw new NullReferenceException();

            Type type = obj.GetType();
            PropertyInfo property = type.GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance);
            if (property != null)
            {
                property.SetValue(obj, ConvertTo(value, property.PropertyType), null);
                return;
            }

            FieldInfo field = type.GetField(propertyName, BindingFlags.Public | BindingFlags.Instance);
            if (field != null)
            {
                field.SetValue(obj, ConvertTo(value, field.FieldType));
                return;
            }

            throw new MissingMemberException("'" + GetCSharpTypeName(type) + "." + propertyName + "' is missing.");
        }

        /// <summary>
        /// Reads a public static property or field of a type.
        /// </summary>
        public static object GetStaticPropertyValue(Type type, string propertyName)
        {
            PropertyInfo property = type.GetProperty(propertyName, BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
            if (property != null)
                return property.GetValue(null, null);

            FieldInfo field = type.GetField(propertyName, BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
            if (field != null)
                return field.GetValue(null);

            throw new MissingMemberException("'" + GetCSharpTypeName(type) + "." + propertyName + "' is missing.");
        }

        /// <summary>
        /// Converts a value to a type when it is not already of it: enums from names or numbers,
        /// other convertible values through Convert.ChangeType with the invariant culture.
        /// </summary>
        private static object ConvertTo(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
                return value;

            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (target.IsEnum)
            {
                if (value is string)
                    return Enum.Parse(target, (string)value, true);
                return Enum.ToObject(target, value);
            }
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(target))
                return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
            return value;
        }

        private class VoidValue
        {
            public override string ToString()
            {
                return "void";
            }
        }
    }
}
