/*
 * Passes the runtime's entry-assembly lookup through a static wrapper.
 */
using System.Reflection;

namespace Alnotor.PlatformDependent {
    public static class Assembly  {
        /// <summary>
        /// The return type is fully qualified because this class's own name hides
        /// System.Reflection.Assembly.
        /// </summary>
        public static System.Reflection.Assembly GetEntryAssembly() {
            return System.Reflection.Assembly.GetEntryAssembly();
        }
    }
}
