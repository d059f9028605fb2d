/*
 * Resolves metadata tokens into runtime type and field handles for the first module that its own
 * assembly's GetModules returns. The static constructor stores that module's ModuleHandle in a
 * shared field before any static member runs, so every resolve call reads the same handle. The
 * small helpers wrap reflection calls behind object-typed parameters. NoInlining keeps each helper
 * a separate call.
 */
namespace ModuleSupport
{
    using global::System;
    using global::System.Reflection;
    using global::System.Collections;
    using global::System.Runtime.CompilerServices;

    internal partial class MetadataTokenResolver
    {
        internal static ModuleHandle moduleHandle;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeTypeHandle ResolveTypeHandle(int token)
        {
            return moduleHandle.GetRuntimeTypeHandleFromMetadataToken(token);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeFieldHandle ResolveFieldHandle(int token)
        {
            return moduleHandle.GetRuntimeFieldHandleFromMetadataToken(token);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MetadataTokenResolver()
        {
            GcjXMdBlT4kNDS6nVNi(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static MetadataTokenResolver()
        {
            // The chain goes from the typeof handle to a Type, then to its Assembly, then to the
            // GetModules array, takes element 0, and reads that element's ModuleHandle.
            moduleHandle = GetModuleHandle(((object[])GetModules(GetTypeFromHandle(typeof(MetadataTokenResolver).TypeHandle).Assembly))[0]);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ReturnTrue()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ReturnFalse()
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Type GetTypeFromHandle(RuntimeTypeHandle e)
        {
            return Type.GetTypeFromHandle(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetModules(object e)
        {
            // The Module array comes back typed as object, so callers cast it back, as the static
            // constructor does.
            return ((Assembly)e).GetModules();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ModuleHandle GetModuleHandle(object e)
        {
            return ((Module)e).ModuleHandle;
        }
    }
}
