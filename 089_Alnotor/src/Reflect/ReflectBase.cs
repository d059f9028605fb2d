/*
 * Base class whose derived objects are exposed to COM script hosts through IDispatch and
 * IDispatchEx, with its ICustomQueryInterface handler handing out the managed implementations of
 * both. Dispids and member names are resolved in stages. The first stage is the per-type
 * ReflectionProxy from ReflectionAliases, whose AliasDict maps dispid to member description. After
 * that come an ITypeInfoHelper, the COM ITypeInfo, and finally ReflectionHelper routines. Invoke
 * and InvokeEx follow one pattern: they find a name through these stages, fall back to "DISPID=n",
 * and pass the name to ReflectionHelper.Invoke. Each instance lazily caches its helper and
 * ITypeInfo, while the proxy is shared by all instances of one runtime type.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using DISPPARAMS = System.Runtime.InteropServices.ComTypes.DISPPARAMS;
using EXCEPINFO = System.Runtime.InteropServices.ComTypes.EXCEPINFO;
using INVOKEKIND = System.Runtime.InteropServices.ComTypes.INVOKEKIND;
using TYPEATTR = System.Runtime.InteropServices.ComTypes.TYPEATTR;
using Alnotor.Resources.StringTranslating;

namespace Alnotor.Reflect
{
    /// <summary>
    /// Базовый класс для рефлекшн-оберток переменных для листенера.
    /// </summary>
    [Intellisense(false)]
    public abstract class ReflectBase : ICustomQueryInterface, IDispatchEx, IDispatch
    {
        /// <summary>
        /// Per-instance cache filled by GetTypeInfo(); while it is null the lookup is repeated on
        /// the next call.
        /// </summary>
        private ITypeInfo _typeInfo;
        /// <summary>
        /// Per-instance cache from ITypeInfoHelper.GetProxy for the runtime type, created on first
        /// use by GetITypeInfoHelper.
        /// </summary>
        private ITypeInfoHelper _iTypeInfoHelper;

        public ReflectBase() { }

        /// <summary>
        /// Получение свойства по имени
        /// </summary>
        /// <param name="name">Имя свойства</param>
        /// <param name="bindingAttr">Флаг доступа к свойству</param>
        /// <returns>Свойство</returns>
        [ComVisible(false)]
        public PropertyInfo GetProperty(string name, BindingFlags bindingAttr)
        {
            // Delegates to the per-type ReflectionProxy through its IReflect implementation, keyed
            // by GetType(), so the derived class is searched, not ReflectBase.
            return ((IReflect)ReflectionAliases.GetProxy(this.GetType())).GetProperty(name, bindingAttr);
        }

        /// <summary>
        /// Перехват запросов к экт.
        /// </summary>
        /// <param name="iid">iid</param>
        /// <param name="ppv">ppv</param>
        /// <returns>CustomQueryInterfaceResult</returns>
        [Intellisense(false)]
        [ComVisible(false)]
        public CustomQueryInterfaceResult GetInterface(ref Guid iid, out IntPtr ppv)
        {
            // ppv must be assigned on every path; it stays zero when NotHandled lets the runtime
            // answer the query itself.
            ppv = IntPtr.Zero;
            // Обработка запросов на интерфейсы, которые определены .NET и не имеют 
            // соответствующей неуправляемой реализации, и запросов конкретных пользовательских 
            // интерфейсов, производных от IUnknown или IDispatch (т.к. не реализованы в управляемом классе)
            if (typeof(IDispatchEx).GUID == iid)
            {
                // Ignore mode keeps GetComInterfaceForObject from calling back into this
                // GetInterface method; without it the same IID request would recurse.
                ppv = Marshal.GetComInterfaceForObject(this, typeof(IDispatchEx), CustomQueryInterfaceMode.Ignore);
                return CustomQueryInterfaceResult.Handled;
            }
            else if (typeof(IDispatch).GUID == iid)
            {
                ppv = Marshal.GetComInterfaceForObject(this, typeof(IDispatch), CustomQueryInterfaceMode.Ignore);
                return CustomQueryInterfaceResult.Handled;
            }
            // Any other IID, IUnknown included, falls through to the runtime's normal
            // QueryInterface handling.
            return CustomQueryInterfaceResult.NotHandled;
        }

        private ReflectionProxy GetProxy()
        {
            // GetType() yields the derived runtime type, so each subclass gets its own proxy,
            // shared by all its instances through the static ReflectionAliases cache.
            return ReflectionAliases.GetProxy(this.GetType());
        }


        [Intellisense(false)]
        [ComVisible(false)]
        public void GetMemberProperties([In] int dispid, [In] DispatchPropFlags fetchFlags, out DispatchPropFlags flags)
        {
            MemberInfoInt description;
            // TryGetValue leaves description null for an unknown dispid, which selects the
            // CannotAll branch below; fetchFlags is not consulted.
            GetProxy().AliasDict.TryGetValue(dispid, out description);

            flags = 0;

            if (description != null)
            {
                // Worked case: a read-only property gives CanGet | CannotPut | CannotPutRef, a
                // readable and writable one CanGet | CanPut | CanPutRef; a method gets CanCall
                // alone.
                if (description.IsProperty)
                {
                    // Указание доступности свойства
                    if (description.CanRead) flags |= DispatchPropFlags.CanGet;
                    else flags |= DispatchPropFlags.CannotGet;
                    if (description.CanWrite) flags |= (DispatchPropFlags.CanPut | DispatchPropFlags.CanPutRef);
                    else flags |= (DispatchPropFlags.CannotPut | DispatchPropFlags.CannotPutRef);
                }
                else flags = DispatchPropFlags.CanCall;
            }
            else flags = DispatchPropFlags.CannotAll;
        }

        [Intellisense(false)]
        [ComVisible(false)]
        public void GetDispID([MarshalAs(UnmanagedType.BStr)] string bstrName, uint grfdex, out int pid)
        {
            Log.Write("GetDispID " + bstrName, Log.LogType.Information);
            // grfdex is ignored; the name goes through GetIDsOfNames as a one-element array with
            // cNames 1, and the slot's value is returned, 0 if no stage writes to it.
            int[] pids = new int[1];
            // GetIDsOfNames does not read riid, so the class GUID here has no effect on the
            // result.
            Guid riid = GetType().GUID;

            GetIDsOfNames(ref riid, new string[] { bstrName }, 1, 1, pids);

            pid = pids[0];
        }

        [Intellisense(false)]
        [ComVisible(false)]
        public void InvokeEx([In] int dispid, [In] int lcid, [In] DispatchFlags flags,
            [In] ref DISPPARAMS args, [Out, MarshalAs(UnmanagedType.LPArray)] object[] pVarResult, [In, Out] ref EXCEPINFO excepInfo, [In, Out] ref IntPtr svpCaller)
        {
            MemberInfoInt methodInfo;
            // A dispid present in AliasDict is invoked directly by that member's Name, skipping
            // all name resolution below; lcid, excepInfo and svpCaller are not used on any path.
            GetProxy().AliasDict.TryGetValue(dispid, out methodInfo);
            if (methodInfo != null)
            {
                ReflectionHelper.Invoke(this, methodInfo.Name, ReflectionHelper.GetDispFlags(flags), ref args, pVarResult);
                return;
            }

            // The outer empty catch means any failure in the fallbacks, including one from the
            // getName lookup, ends at the DISPID= call below and is never thrown to the script.
            string resolvedName = null;
            try
            {
                try
                {
                    // GetNameForDispId asks the type-info helper, then the COM ITypeInfo; a null
                    // or empty result leaves resolvedName null.
                    string name = GetNameForDispId(dispid);

                    if (!string.IsNullOrEmpty(name))
                    {
                        resolvedName = name;
                    }
                }
                catch (Exception ex)
                {
                    // Reached only if GetNameForDispId itself throws; the dispid is then resolved
                    // from the raw type attributes, the call kind (flags cut to 16 bits) and the
                    // argument count.
                    Log.Write(ex);
                    ITypeInfo typeInfo = GetTypeInfo();
                    IntPtr ptr;

                    typeInfo.GetTypeAttr(out ptr);
                    TYPEATTR typeAttr = (TYPEATTR)Marshal.PtrToStructure(ptr, typeof(TYPEATTR));

                    string name = ReflectionHelper.getName(dispid,
                    typeInfo,
                    typeAttr,
                    (ushort)flags,
                    args.cArgs);

                    if (name != null)
                    {
                        resolvedName = name;
                    }
                }
            }
            catch (Exception)
            { }

            if (resolvedName != null)
            {
                ReflectionHelper.Invoke(this, resolvedName, ReflectionHelper.GetDispFlags(flags), ref args, pVarResult);
                return;
            }

            // Last resort: the name is built from the number, e.g. dispid 7 becomes "DISPID=7",
            // and ReflectionHelper.Invoke receives that string in place of a member name.
            ReflectionHelper.Invoke(this, "DISPID=" + dispid.ToString(), ReflectionHelper.GetDispFlags(flags), ref args, pVarResult);
        }

        [Intellisense(false)]
        [ComVisible(false)]
        public void GetMemberName([In] int dispid, [MarshalAs(UnmanagedType.BStr)] out string name)
        {
            System.Collections.Generic.Dictionary<int, MemberInfoInt> dict = GetProxy().AliasDict;
            // An unknown dispid yields an empty string rather than an error.
            if (dict.ContainsKey(dispid))
            {
                name = dict[dispid].Name;
            }
            else
            {
                name = "";
            }
        }

        [Intellisense(false)]
        [ComVisible(false)]
        public int GetNextDispID([In] DispatchEnumFlags flags, [In] int dispidCurrent, out int dispidNext)
        {
            // Enumeration walks the numbers 1 through AliasDict.Count, so it matches the
            // dictionary's members only when its keys are those consecutive numbers; flags are not
            // read.
            int count = GetProxy().AliasDict.Count;
            // -1 starts the enumeration. With 3 entries: -1 gives 1, then 2, then 3, each
            // returning 0 (S_OK); from 3 the next value 4 exceeds the count and 1 (S_FALSE) is
            // returned. With no entries, -1 gives 0 and returns 0.
            if (dispidCurrent == -1 && count > 0)
            {
                dispidNext = 1;
                return 0;
            }
            else
            {
                dispidNext = dispidCurrent = dispidCurrent + 1;
                if (dispidNext > count)
                    return 1;
                else
                    return 0;
            }
        }

        [Intellisense(false)]
        public void DeleteMemberByName([In, MarshalAs(UnmanagedType.BStr)] string name, [In] DispatchNameFlags flags)
        {
            // Members cannot be removed by name or by dispid, and no namespace parent exists;
            // these three calls always throw NotSupportedException.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Удалить член объекта
        /// </summary>
        /// <param name="dispid"></param>
        [Intellisense(false)]
        public void DeleteMemberByDispID([In] int dispid)
        {
            throw new NotSupportedException();
        }

        [Intellisense(false)]
        public void GetNameSpaceParent([Out, MarshalAs(UnmanagedType.IUnknown)] out object parent)
        {
            throw new NotSupportedException();
        }


        [Intellisense(false)]
        [ComVisible(false)]
        public void GetTypeInfoCount(out uint pctinfo)
        {
            // One type info is reported, matching GetTypeInfo below, which ignores the index and
            // lcid and returns the cached ITypeInfo.
            pctinfo = 1;
        }

        [Intellisense(false)]
        [ComVisible(false)]
        public void GetTypeInfo(uint iTInfo, int lcid, out ITypeInfo info)
        {
            info = GetTypeInfo();
        }

        private ITypeInfoHelper GetITypeInfoHelper()
        {
            if (_iTypeInfoHelper == null)
            {
                _iTypeInfoHelper = ITypeInfoHelper.GetProxy(this.GetType());
            }

            return _iTypeInfoHelper;
        }

        [ComVisible(false)]
        private ITypeInfo GetTypeInfo()
        {
            // Order: the helper's Info first; if obtaining it throws, ReflectionHelper.GetTypeInfo
            // builds one from the runtime type. A null result is not cached.
            if (_typeInfo == null)
            {
                try
                {
                    ITypeInfoHelper helper = GetITypeInfoHelper();
                    _typeInfo = helper.Info;
                }
                catch (Exception ex)
                {
                    Log.Write(ex);
                    _typeInfo = ReflectionHelper.GetTypeInfo(GetType());
                }
            }

            return _typeInfo;
        }

        [Intellisense(false)]
        [ComVisible(false)]
        public void GetIDsOfNames(ref Guid iid, string[] names, int cNames, int lcid, int[] rgDispId)
        {
            // True means the names are resolved: it becomes true only when a stage ends with every
            // id found, and while it stays false the next stage runs.
            bool hasBadId = false;
            try
            {
                ITypeInfoHelper t = GetITypeInfoHelper();
                // A true return ends the method with all ids filled; a false return without an
                // exception skips the ITypeInfo stage and goes straight to the AliasDict scan.
                if (t.GetIDsOfNames(names, cNames, rgDispId))
                    return;
            }
            catch (Exception ex)
            {
                Log.Write(ex);

                ITypeInfo typeInfo = GetTypeInfo();
                hasBadId = true;
                try
                {
                    // With a null typeInfo nothing is written, and the -1 check then sees only
                    // what rgDispId already held.
                    if (typeInfo != null)
                        typeInfo.GetIDsOfNames(names, cNames, rgDispId);

                    // A -1 (DISPID_UNKNOWN) entry, or any exception from ITypeInfo, sends
                    // resolution on to the AliasDict scan.
                    foreach (int i in rgDispId) if (i == -1)
                        {
                            hasBadId = false;
                            break;
                        }
                }
                catch
                {
                    hasBadId = false;
                }
            }

            if (!hasBadId)
            {
                hasBadId = true;
                // Bounded by names.Length; cNames is not consulted. Each name is compared
                // case-insensitively with every member Name, with no break, so among duplicates
                // the last match's dispid stays. One unmatched name leaves hasBadId false while
                // matched slots keep their ids.
                for (int i = 0; i < names.Length; i++)
                {
                    bool found = false;
                    foreach (System.Collections.Generic.KeyValuePair<int, MemberInfoInt> key in GetProxy().AliasDict)
                    {
                        if (String.Compare(key.Value.Name, names[i], true) == 0)
                        {
                            rgDispId[i] = key.Key;
                            found = true;
                        }
                    }
                    if (!found) hasBadId = false;
                }
            }

            // Final stage: ReflectionHelper.getds works from the type attributes and sets hasBadId
            // itself; any exception is swallowed, so the method returns with rgDispId as it then
            // stands.
            if (!hasBadId)
            {
                try
                {
                    ITypeInfo typeInfo = GetTypeInfo();
                    IntPtr ptr;

                    typeInfo.GetTypeAttr(out ptr);
                    TYPEATTR typeAttr = (TYPEATTR)Marshal.PtrToStructure(ptr, typeof(TYPEATTR));

                    ReflectionHelper.getds(names, typeInfo, typeAttr, cNames, ref rgDispId, out hasBadId);
                }
                catch
                { }
            }
        }

        /// <summary>
        /// получаем имя по ID
        /// </summary>
        private string GetNameForDispId(int dispId)
        {
            string[] names = new string[1];
            int result = 0;
            try
            {
                // The ITypeInfo.GetNames fallback runs only when the helper throws; a helper
                // returning null without throwing leads straight to the null result.
                ITypeInfoHelper t = GetITypeInfoHelper();
                string name = t.GetNameForDispId(dispId);
                if (name != null)
                    return name;
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                try
                {
                    // GetNames reports in result how many names it wrote; above zero, names[0] is
                    // the member's name.
                    GetTypeInfo().GetNames(dispId, names, 1, out result);
                    if (result > 0)
                        return names[0];
                }
                catch (Exception exp)
                {
                    Log.Write(exp);
                }
            }

            // null tells Invoke and InvokeEx to go on to their next way of finding a name.
            return null;
        }

        [Intellisense(false)]
        [ComVisible(false)]
        public void Invoke(int dispId, ref Guid riid, int lcid, INVOKEKIND wFlags, ref DISPPARAMS pDispParams, [Out, MarshalAs(UnmanagedType.LPArray)] object[] result, IntPtr pExcepInfo, IntPtr puArgErr)
        {
            MemberInfoInt methodInfo;
            // Same stages as InvokeEx, but flags are converted from INVOKEKIND with GetFlags;
            // riid, lcid, pExcepInfo and puArgErr are not used.
            GetProxy().AliasDict.TryGetValue(dispId, out methodInfo);

            if (methodInfo != null)
            {
                ReflectionHelper.Invoke(this, methodInfo.Name,
                    ReflectionHelper.GetFlags(wFlags),
                    ref pDispParams, result);
                return;
            }

            string resolvedName = null;
            try
            {
                string name = GetNameForDispId(dispId);
                if (!string.IsNullOrEmpty(name))
                {
                    resolvedName = name;
                }
            }
            catch (Exception)
            {
                // Unlike InvokeEx, this fallback has no enclosing try, so an exception from the
                // type attributes or getName leaves Invoke.
                ITypeInfo typeInfo = GetTypeInfo();
                IntPtr ptr;

                typeInfo.GetTypeAttr(out ptr);
                TYPEATTR typeAttr = (TYPEATTR)Marshal.PtrToStructure(ptr, typeof(TYPEATTR));

                string name = ReflectionHelper.getName(dispId,
                    typeInfo,
                    typeAttr,
                    (int)wFlags,
                    pDispParams.cArgs);

                if (name != null)
                {
                    resolvedName = name;
                }
            }
            if (resolvedName != null)
            {
                ReflectionHelper.Invoke(this, resolvedName,
                    ReflectionHelper.GetFlags(wFlags),
                    ref pDispParams, result);
                return;
            }
            ReflectionHelper.Invoke(this, "DISPID=" + dispId.ToString(),
                ReflectionHelper.GetFlags(wFlags),
                ref pDispParams, result);
        }
    }
}
