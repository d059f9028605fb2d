using System;
using System.Collections.Generic;
using System.Reflection;

namespace Alnotor.Parsing
{
    /// <summary>
    /// МНаходит типы по их полным именам в глобальном пространстве имен
    /// </summary>
    public class GlobalScope : IGlobalScope
    {
        /// <summary>
        /// The assembly list is static, so it is shared by every instance in the process.
        /// </summary>
        private static List<Assembly> usings = new List<Assembly>();

        /// <summary>
        /// Допольнительные пространства имен, данные нам для поиска тех или иных типов
        /// </summary>
        public static IList<Assembly> Usings
        {
            get { return GlobalScope.usings; }
        }

        /// <summary>
        /// The cache is static and unsynchronized. Failed lookups are cached as null too, so an
        /// assembly added to Usings later is never consulted for a name that already missed.
        /// </summary>
        private static Dictionary<string, Type> cache = new Dictionary<string, Type>();

        /// <summary>
        /// Asked for the assembly of a type name that neither Type.GetType nor Usings found
        /// (args.Name is the type name); a handler returns the assembly or null.
        /// </summary>
        public static event ResolveEventHandler AssemblyForTypeResolve;
        
        /// <summary>
        /// Ищет тип по полному имени
        /// </summary>
        /// <param name="name">полное имя</param>
        /// <returns>тип или null</returns>
        public Type TryGetType(string name)
        {
            Type type;
            if (cache.TryGetValue(name, out type))
                return type;

            // With a name that is not assembly-qualified, Type.GetType searches only the calling
            // assembly and mscorlib. Types anywhere else are found through Usings.
            type = Type.GetType(name, false);

            if (type == null)
                foreach (Assembly usingAssembly in GlobalScope.usings)
                {
                    type = usingAssembly.GetType(name, false);
                    if (type != null)
                        break;
                }

            if (type == null && AssemblyForTypeResolve != null)
                foreach (ResolveEventHandler handler in AssemblyForTypeResolve.GetInvocationList())
                {
                    Assembly assembly = handler(null, new ResolveEventArgs(name));
                    type = assembly == null ? null : assembly.GetType(name, false);
                    if (type != null)
                        break;
                }

            cache.Add(name, type);
            return type;
        }

        /// <summary>
        /// Вызвать функцию с заданным именем
        /// </summary>
        /// <param name="name">имя функции (только само имя без путей и args)</param>
        /// <param name="args">параметры</param>
        /// <returns>результат функции</returns>
        public object InvokeFunction(string name, object[] args)
        {
            // Every global function call fails, because no function is registered at this level.
            throw new MissingMethodException("unknown function 'global::" + name + "'");
        }
    }
}
