/*
 * Bridges COM late-bound dispatch calls to .NET reflection. GetFlags and GetDispFlags turn COM
 * invoke kinds into BindingFlags. GetIDsOfNames and getds assign or look up dispatch ids for
 * member names, and getName maps an id back to a name by searching a type's functions and then its
 * implemented interfaces. Invoke unpacks a DISPPARAMS block into a managed argument array and
 * calls the member by name through a reflection proxy; SetRefParam then copies changed arguments
 * back into the caller's variants. GetAllInherites separately finds and caches types assignable to
 * a given type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;
using DISPPARAMS = System.Runtime.InteropServices.ComTypes.DISPPARAMS;
using INVOKEKIND = System.Runtime.InteropServices.ComTypes.INVOKEKIND;
using FUNCDESC = System.Runtime.InteropServices.FUNCDESC;
using TYPEATTR = System.Runtime.InteropServices.TYPEATTR;

namespace Alnotor.Reflect
{
    /// <summary>
    /// Contains helpful methods for a task of finding a type of interface
    /// </summary>
    public static class ReflectionHelper
    {

        #region GetAllInherites

        /// <summary>
        /// Filled lazily by GetAllInherites, one entry per queried type; entries are never removed.
        /// </summary>
        private readonly static Dictionary<Type, Type[]> _allInheritesCache = new Dictionary<Type, Type[]>();

        /// <summary>
        /// Gets all inherites from the specified type
        /// </summary>
        /// <param name="type">The type object</param>
        /// <param name="notAbstract">A value indicating whether to filter non-abstract types only</param>
        /// <returns>An array of all types</returns>
        public static Type[] GetAllInherites(this Type type, bool notAbstract = true)
        {
            if (!_allInheritesCache.ContainsKey(type))
            {
                // Scans every type of every assembly loaded in the current domain; the queried
                // type itself passes the IsAssignableFrom test, as do types implementing it when
                // it is an interface.
                var allInheriteTypes = AppDomain.CurrentDomain.GetAssemblies()
                    .SelectMany(domainAssembly => domainAssembly.GetTypes(), (domainAssembly, assemblyType) => new { domainAssembly, assemblyType }) // All types cartesian
                    .Where(a => type.IsAssignableFrom(a.assemblyType)) // Leave only inherites
                    .Where(a => !notAbstract || !a.assemblyType.IsAbstract) // Non-abstract types only
                    .Select(a => a.assemblyType) // assemblyType only
                    .ToArray(); // To the array

                _allInheritesCache[type] = allInheriteTypes;
            }

            return _allInheritesCache[type];
        }

        #endregion

		/// <summary>
		/// Each invoke kind bit adds Instance and Public plus its access flag, and several bits
		/// combine; input with none of the three bits returns BindingFlags.Default.
		/// </summary>
		public static BindingFlags GetFlags(INVOKEKIND wFlags)
		{
			var result = BindingFlags.Default;
			if (wFlags.HasFlag(INVOKEKIND.INVOKE_PROPERTYGET))
				result = result | BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty;
			if (wFlags.HasFlag(INVOKEKIND.INVOKE_FUNC))
				result = result | BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod;
			if (wFlags.HasFlag(INVOKEKIND.INVOKE_PROPERTYPUT))
				result = result | BindingFlags.Instance | BindingFlags.Public | BindingFlags.PutDispProperty;
			return result;
		}

		/// <summary>
		/// Same mapping as GetFlags, with PropertyPutRef also translated to PutRefDispProperty.
		/// </summary>
		public static BindingFlags GetDispFlags(DispatchFlags wFlags)
		{
			var result = BindingFlags.Default;
			if (wFlags.HasFlag(DispatchFlags.PropertyGet))
				result = result | BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty;
			if (wFlags.HasFlag(DispatchFlags.Method))
				result = result | BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod;
			if (wFlags.HasFlag(DispatchFlags.PropertyPut))
				result = result | BindingFlags.Instance | BindingFlags.Public | BindingFlags.PutDispProperty;
			if (wFlags.HasFlag(DispatchFlags.PropertyPutRef))
				result = result | BindingFlags.Instance | BindingFlags.Public | BindingFlags.PutRefDispProperty;
			return result;
		}

		/// <summary>
		/// Resolves cNames names against the shared id-to-name map and returns the updated highest
		/// id for the caller to keep for the next call. A nonzero rgDispId entry is taken as given
		/// and recorded if the id is unused; a zero entry is looked up by name and, if absent, gets
		/// a new id. Example: lastDispId 100, empty map, names ["Foo"], rgDispId [0] gives map
		/// {101: "Foo"}, rgDispId [101], and returns 101.
		/// </summary>
		public static int GetIDsOfNames(Dictionary<int, string> dispIdNameMap, int lastDispId, string[] names, int cNames, int[] rgDispId)
		{
			for (var i = 0; i < cNames; i++)
			{
				if (rgDispId[i] != 0)
				{
					if (!dispIdNameMap.ContainsKey(rgDispId[i]))
						dispIdNameMap.Add(rgDispId[i], names[i]);
				}
				else
				{
					var match = false;
					var match1 = new KeyValuePair<int, string>();
					// The loop does not stop at the first hit, so if several ids share the name
					// the last one enumerated wins.
					foreach (var keyValuePair in dispIdNameMap)
						if (keyValuePair.Value == names[i])
						{
							match1 = keyValuePair;
							match = true;
						}
					if (!match)
					{
						dispIdNameMap.Add(++lastDispId, names[i]);
						rgDispId[i] = lastDispId;
					}
					else
						rgDispId[i] = match1.Key;
				}
			}
			return lastDispId;
		}

		public static ITypeInfo GetTypeInfo(Type type)
		{
			// The raw pointer is wrapped as a managed ITypeInfo, then the pointer's own reference
			// is released because the wrapper holds its own.
			var ip = Marshal.GetITypeInfoForType(type);
			var typeInfo = Marshal.GetTypedObjectForIUnknown(ip, typeof(ITypeInfo)) as ITypeInfo;
			Marshal.Release(ip);
			return typeInfo;
		}

		/// <summary>
		/// Writes arguments changed by the invoked member back into the caller's native variants,
		/// using the slot mapping that Invoke used. Only values that differ from the original by
		/// Equals are written, and a failed write is ignored so later arguments are still copied.
		/// </summary>
		private static void SetRefParam(object[] args, int[] pNamedArgs, object[] pvars, DISPPARAMS pDispParams)
		{
			if (pvars == null || pvars.Length == 0) return;
			bool[] copied = new bool[pDispParams.cArgs];
			int i = 0;
			for (; i < pDispParams.cNamedArgs; i++)
			{
				var j = pNamedArgs[i];
				if (j < 0) j = i;
				if (!Equals(pvars[i], args[j]))
					try
					{
						// Variants sit back to back in rgvarg, so slot i lies at i times the
						// variant size.
						Variant.SetValue(Variant.GetVariant(IntPtr.Add(pDispParams.rgvarg, i * Marshal.SizeOf(typeof(Variant)))), args[j]);
					}
					catch { }
				copied[j] = true;
			}
			var k = 0;
			for (; i < pDispParams.cArgs; i++)
			{
				while (copied[k]) k++;
				var index = pDispParams.cArgs - 1 - i;
				if (!Equals(pvars[index], args[k]))
					try
					{
						Variant.SetValue(Variant.GetVariant(IntPtr.Add(pDispParams.rgvarg, index * Marshal.SizeOf(typeof(Variant)))), args[k]);
					}
					catch { }
				k++;
			}
		}

		/// <summary>
		/// Invoke the method.
		/// </summary>
		public static void Invoke(object obj, string name, BindingFlags wFlags, ref DISPPARAMS pDispParams, object[] result)
		{
			// Named arguments go to the position given by their dispatch id, with a negative id
			// falling back to the named slot's own index; positional arguments then fill the free
			// positions in order.
			var args = new object[pDispParams.cArgs];
			var copied = new bool[pDispParams.cArgs];
			var pvars = pDispParams.rgvarg == IntPtr.Zero ? new object[0] : Marshal.GetObjectsForNativeVariants(pDispParams.rgvarg, pDispParams.cArgs);
			var pNamedArgs = new int[0];
			if (pDispParams.rgdispidNamedArgs != IntPtr.Zero)
			{
				pNamedArgs = new int[pDispParams.cNamedArgs];
				Marshal.Copy(pDispParams.rgdispidNamedArgs, pNamedArgs, 0, pDispParams.cNamedArgs);
			}
			int i = 0;
			for (; i < pDispParams.cNamedArgs; i++)
			{
				var j = pNamedArgs[i];
				if (j < 0) j = i;
				args[j] = pvars[i];
				copied[j] = true;
			}
			var k = 0;
			for (; i < pDispParams.cArgs; i++)
			{
				while (copied[k]) k++;
				// Positional arguments are read from the end of the variant array; with two
				// positional and no named arguments, args[0] gets pvars[1] and args[1] gets
				// pvars[0].
				var value = pvars[pDispParams.cArgs - 1 - i];
				args[k] = value;
				k++;
			}
			// The call goes through the proxy ReflectionAliases returns for the object's runtime
			// type; exceptions from the member are not caught here.
			var res = ReflectionAliases.GetProxy(obj.GetType()).InvokeMember(name, wFlags, null, obj, args, new ParameterModifier[0], Thread.CurrentThread.CurrentCulture, new string[0]);
			if (result != null)
				result[0] = res;
			// Runs after the call so by-reference results left in args reach the caller's
			// variants.
			SetRefParam(args, pNamedArgs, pvars, pDispParams);
		}

		/// <summary>
		/// Gets the dispid.
		/// </summary>
		public static void getds(string[] name, ITypeInfo typeinfo, TYPEATTR attr, int cNames, ref int[] rgDispId, out bool compl)
		{
			// Fills each rgDispId entry still at -1 with the memid of the function whose
			// documented name equals the matching name, first in this type's functions, then
			// depth-first in its implemented interfaces. compl turns true once the count of
			// resolved entries reaches rgDispId.Length, which stops all further searching; a name
			// found nowhere keeps -1 and leaves compl false.
			compl = false;
			for (var i = 0; i < attr.cFuncs; i++)
			{
				IntPtr pBuffer;
				typeinfo.GetFuncDesc(i, out pBuffer);
				var structure = (FUNCDESC)Marshal.PtrToStructure(pBuffer, typeof(FUNCDESC));
				// The descriptor was copied into a managed struct before release, so its fields
				// stay readable.
				typeinfo.ReleaseFuncDesc(pBuffer);
				string strname, docstr, helpfile;
				int helpid;
				typeinfo.GetDocumentation(structure.memid, out strname, out docstr, out helpid, out helpfile);
				var k = 0;
				for (var j = 0; j < cNames; j++)
				{
					if (rgDispId[j] != -1) k++;
					else if (strname == name[j])
					{
						k++;
						rgDispId[j] = structure.memid;
					}
				}
				if (k == rgDispId.Length) compl = true;
				if (compl) return;
			}
			for (var m = 0; m < attr.cImplTypes; m++)
			{
				int a;
				typeinfo.GetRefTypeOfImplType(m, out a);
				ITypeInfo next;
				typeinfo.GetRefTypeInfo(a, out next);
				IntPtr b;
				next.GetTypeAttr(out b);
				var attr2 = (TYPEATTR)Marshal.PtrToStructure(b, typeof(TYPEATTR));
				next.ReleaseTypeAttr(b);
				getds(name, next, attr2, cNames, ref rgDispId, out compl);
				if (compl) break;
			}

		}

		public static string getName(int dispid, ITypeInfo typeinfo, TYPEATTR attr, int flags, int argsCount)
		{
			for (var i = 0; i < attr.cFuncs; i++)
			{
				IntPtr pBuffer;
				typeinfo.GetFuncDesc(i, out pBuffer);
				var structure = (FUNCDESC)Marshal.PtrToStructure(pBuffer, typeof(FUNCDESC));
				typeinfo.ReleaseFuncDesc(pBuffer);

				// A function matches only if its id, an invoke kind bit shared with flags and its
				// parameter count all agree, so a getter and setter sharing an id are told apart.
				if (structure.memid == dispid && (flags & (int)structure.invkind) != 0 && argsCount == structure.cParams)
				{
					string strname, docstr, helpfile;
					int helpid;
					typeinfo.GetDocumentation(structure.memid, out strname, out docstr, out helpid, out helpfile);
					return strname;
				}
			}
			// Implemented interfaces are searched depth-first in order and the first name found is
			// returned; null means no match anywhere.
			for (var m = 0; m < attr.cImplTypes; m++)
			{
				int a;
				typeinfo.GetRefTypeOfImplType(m, out a);
				ITypeInfo next;
				typeinfo.GetRefTypeInfo(a, out next);
				IntPtr b;
				next.GetTypeAttr(out b);
				var attr2 = (TYPEATTR)Marshal.PtrToStructure(b, typeof(TYPEATTR));
				next.ReleaseTypeAttr(b);
				var name = getName(dispid, next, attr2, flags, argsCount);
				if (name != null) return name;
			}
			return null;
		}
	}
}
