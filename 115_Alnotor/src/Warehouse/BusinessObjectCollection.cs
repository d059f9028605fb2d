using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using Alnotor.Reflect;
using DISPPARAMS = System.Runtime.InteropServices.ComTypes.DISPPARAMS;
using EXCEPINFO = System.Runtime.InteropServices.ComTypes.EXCEPINFO;
using INVOKEKIND = System.Runtime.InteropServices.ComTypes.INVOKEKIND;
using TYPEATTR = System.Runtime.InteropServices.TYPEATTR;

namespace Alnotor.Warehouse
{
	#region BusinessObjectCollection
	/// <summary>
	/// Единица взаимодействия с внешними системами, не имеющая вложенных объектов другого типа.
	/// </summary>
	[ComVisible(true)]
	public class BusinessObjectCollection : CollectionBase, ICustomQueryInterface, IDispatchEx, IDispatch
	{
		private ITypeInfo _typeInfo;

		/// <summary>
		/// == REFLECTION == 						
		/// </summary>
		public BusinessObjectCollection()
			: base()
		{
		}

		// Аккуратно с инициализацией статических полей. static constructor вместо инициализаторов!
		static BusinessObjectCollection()
		{
			// The static constructor loads the alias table once for the whole process; the flag is
			// shared with BusinessObject, so whichever type initializes first does the load and
			// the other skips it.
			if (!BusinessObject.AliasesLoaded)
			{
				// If the resource name stops matching the embedded file, the stream is null and
				// the aliases used by every dispatch lookup below are not loaded.
				System.IO.Stream xmlstream = typeof(BusinessObject).Assembly.GetManifestResourceStream("Alnotor.Warehouse.Com.Reflection.ReflectionAliases.xml");
				ReflectionAliases.LoadAliasXml(xmlstream);
				BusinessObject.AliasesLoaded = true;
			}
		}

		/*
		 * Алиас IDispatch Count мешает нормальной работе COM Propety BOC.Count
		 */
		[ReflectionAliasAttribute("Count")]
		public int GetCnt()
		{
			// Exposed under the "Count" alias as a method so late-bound callers can still read the
			// count without clashing with the COM Count property.
			return Count;
		}

		/// <summary>
		/// ICustomQueryInterface
		/// </summary>
		/// <param name="iid"></param>
		/// <param name="ppv"></param>
		/// <returns></returns>
		public CustomQueryInterfaceResult GetInterface(ref Guid iid, out IntPtr ppv)
		{
			// Only IDispatchEx and IDispatch are answered here; every other interface falls
			// through to the default COM callable wrapper.
			ppv = IntPtr.Zero;
			if (typeof(IDispatchEx).GUID == iid)
			{
				// Ignore mode keeps GetComInterfaceForObject from calling back into this method,
				// which would otherwise recurse.
				ppv = Marshal.GetComInterfaceForObject(this, typeof(IDispatchEx), CustomQueryInterfaceMode.Ignore);
				return CustomQueryInterfaceResult.Handled;
			}
			else if (typeof(IDispatch).GUID == iid)
			{
				ppv = Marshal.GetComInterfaceForObject(this, typeof(IDispatch), CustomQueryInterfaceMode.Ignore);
				return CustomQueryInterfaceResult.Handled;
			}
			else
			{
				return CustomQueryInterfaceResult.NotHandled;
			}
		}

		private ReflectionProxy GetProxy()
		{
			return ReflectionAliases.GetProxy(GetType());
		}

		/// <summary>
		/// IDispatchEx
		/// </summary>
		/// <param name="dispid"></param>
		/// <param name="fetchFlags"></param>
		/// <param name="flags"></param>
		public void GetMemberProperties([In] int dispid, [In] DispatchPropFlags fetchFlags, out DispatchPropFlags flags)
		{
			MemberInfoInt aliased;
			// A dispid missing from the alias table leaves aliased null, and the member is then
			// reported with every Can flag.
			GetProxy().AliasDict.TryGetValue(dispid, out aliased);
			flags = 0;
			if (aliased != null)
			{
				if (aliased.IsProperty)
				{
					if (aliased.CanRead)
						flags = flags | DispatchPropFlags.CanGet;
					else
						flags = flags | DispatchPropFlags.CannotGet;
					if (aliased.CanWrite)
						flags = flags | DispatchPropFlags.CanPut | DispatchPropFlags.CanPutRef;
					else
						flags = flags | DispatchPropFlags.CannotPut | DispatchPropFlags.CannotPutRef;
				}
				else
				{
					// Methods are reported only as callable; read and write flags apply to
					// properties alone.
					flags = DispatchPropFlags.CanCall;
				}
			}
			else
				flags = DispatchPropFlags.CanAll;
		}

		/// <summary>
		/// IDispatchEx
		/// </summary>
		/// <param name="bstrName"></param>
		/// <param name="grfdex"></param>
		/// <param name="pid"></param>
		public void GetDispID([MarshalAs(UnmanagedType.BStr)] string bstrName, uint grfdex, out int pid)
		{
			int[] ids = new int[1];
			Guid typeGuid = GetType().GUID;
			// The name is resolved through GetIDsOfNames, so IDispatchEx name lookup follows the
			// same type-info-then-alias order; grfdex is not consulted.
			GetIDsOfNames(ref typeGuid, new string[1] { bstrName }, 1, 1, ids);
			pid = ids[0];
		}

		/// <summary>
		/// IDispatchEx
		/// </summary>
		/// <param name="dispid"></param>
		/// <param name="lcid"></param>
		/// <param name="flags"></param>
		/// <param name="args"></param>
		/// <param name="pVarResult"></param>
		/// <param name="excepInfo"></param>
		/// <param name="svpCaller"></param>
		public void InvokeEx(
			[In] int dispid,
			[In] int lcid,
			[In] DispatchFlags flags,
			[In] ref DISPPARAMS args,
			[Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] object[] pVarResult,
			[In, Out] ref EXCEPINFO excepInfo,
			[In, Out] ref IntPtr svpCaller)
		{
			MemberInfoInt aliased;
			// Alias table first, then type info names, then the helper's name recovery, and
			// finally a synthetic "DISPID=n" name handed to the reflection helper.
			GetProxy().AliasDict.TryGetValue(dispid, out aliased);
			if (aliased != null)
			{
				ReflectionHelper.Invoke(this, aliased.Name, ReflectionHelper.GetDispFlags(flags), ref args, pVarResult);
			}
			else
			{
				string[] names = new string[1] { "" };
				int cnt = 0;
				try
				{
					// GetNames throws for dispids the type info does not know; the catch tries to
					// recover a name from the type attributes and the argument count.
					GetTypeInfo().GetNames(dispid, names, 1, out cnt);
				}
				catch
				{
					ITypeInfo ti = GetTypeInfo();
					IntPtr p;
					ti.GetTypeAttr(out p);
					TYPEATTR typeattr = (TYPEATTR)Marshal.PtrToStructure(p, typeof(TYPEATTR));
					string name = ReflectionHelper.getName(dispid, ti, typeattr, (int)flags, args.cArgs);
					if (name != null)
					{
						ReflectionHelper.Invoke(this, name, ReflectionHelper.GetDispFlags(flags), ref args, pVarResult);
						return;
					}
				}
				// The name from GetNames is used only when it returned at least one name.
				if (cnt > 0)
				{
					ReflectionHelper.Invoke(this, names[0], ReflectionHelper.GetDispFlags(flags), ref args, pVarResult);
				}
				else
					ReflectionHelper.Invoke(this, "DISPID=" + dispid.ToString(), ReflectionHelper.GetDispFlags(flags), ref args, pVarResult);
			}
		}

		/// <summary>
		/// IDispatchEx
		/// </summary>
		/// <param name="dispid"></param>
		/// <param name="name"></param>
		public void GetMemberName([In] int dispid, [Out, MarshalAs(UnmanagedType.BStr)] out string name)
		{
			Dictionary<int, MemberInfoInt> ald = GetProxy().AliasDict;
			if (ald.ContainsKey(dispid))
			{
				name = ald[dispid].Name;
			}
			else
				name = "";
		}

		/// <summary>
		/// IDispatchEx
		/// </summary>
		/// <param name="flags"></param>
		/// <param name="dispidCurrent"></param>
		/// <param name="dispidNext"></param>
		/// <returns></returns>
		public int GetNextDispID([In] DispatchEnumFlags flags, [In] int dispidCurrent, out int dispidNext)
		{
			// Enumeration assumes alias dispids run 1..n; -1 starts the walk at 1 and the walk
			// ends (returns 1) once the next id passes n. With n = 3 the ids come back 1, 2, 3 and
			// then 1 is returned.
			int n = GetProxy().AliasDict.Count;
			if (dispidCurrent == -1 && n > 0)
			{
				dispidNext = 1;
				return 0;
			}
			else
			{
				dispidNext = dispidCurrent = dispidCurrent + 1;
				if (dispidNext > n)
					return 1;
				else
					return 0;
			}
		}

		/// <summary>
		/// IDispatchEx
		/// </summary>
		/// <param name="name"></param>
		/// <param name="flags"></param>
		public void DeleteMemberByName([In, MarshalAs(UnmanagedType.BStr)] string name, [In] DispatchNameFlags flags)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// IDispatchEx
		/// </summary>
		/// <param name="dispid"></param>
		public void DeleteMemberByDispID([In] int dispid)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// IDispatchEx
		/// </summary>
		/// <param name="parent"></param>
		public void GetNameSpaceParent([MarshalAs(UnmanagedType.IUnknown)] out Object parent)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// IDispatch
		/// </summary>
		/// <param name="pctinfo"></param>
		public void GetTypeInfoCount(out uint pctinfo)
		{
			// Exactly one type info is reported; the index and lcid passed to GetTypeInfo are not
			// checked.
			pctinfo = 1;
		}

		/// <summary>
		/// IDispatch
		/// </summary>
		/// <param name="iTInfo"></param>
		/// <param name="lcid"></param>
		/// <param name="info"></param>
		public void GetTypeInfo(uint iTInfo, int lcid, out ITypeInfo info)
		{
			info = GetTypeInfo();
		}

		/// <summary>
		/// The type info is built on first use and cached for the life of this instance.
		/// </summary>
		private ITypeInfo GetTypeInfo()
		{
			if (_typeInfo == null)
			{
				_typeInfo = ReflectionHelper.GetTypeInfo(GetType());
			}
			return _typeInfo;
		}

		/// <summary>
		/// IDispatch
		/// </summary>
		/// <param name="iid"></param>
		/// <param name="names"></param>
		/// <param name="cNames"></param>
		/// <param name="lcid"></param>
		/// <param name="rgDispId"></param>
		public void GetIDsOfNames(ref Guid iid, string[] names, int cNames, int lcid, int[] rgDispId)
		{
			ITypeInfo ti = this.GetTypeInfo();
			// allNamesResolved stays true only if the type info resolved every name; any -1 or exception
			// switches to the alias and helper fallbacks.
			bool allNamesResolved = true;
			try
			{
				if (ti != null)
					ti.GetIDsOfNames(names, cNames, rgDispId);
				foreach (int i in rgDispId)
					if (i == -1)
					{
						allNamesResolved = false;
						break;
					}
			}
			catch
			{
				allNamesResolved = false;
			}
			if (!allNamesResolved)
			{
				// Alias names are matched case-insensitively; if several aliases share a name, the
				// last one enumerated wins.
				for (int i = 0; i < names.Length; i++)
				{
					foreach (KeyValuePair<int, MemberInfoInt> a in this.GetProxy().AliasDict)
					{
						if (string.Compare(a.Value.Name, names[i], true) == 0)
						{
							rgDispId[i] = a.Key;
						}
					}
				}
			}
			// Helper resolution runs after the alias pass and may overwrite ids the alias pass
			// set; its errors are swallowed, so unresolved names keep whatever the earlier passes
			// left.
			if (!allNamesResolved)
			{
				try
				{
					IntPtr p;
					ti.GetTypeAttr(out p);
					TYPEATTR typeattr = (TYPEATTR)Marshal.PtrToStructure(p, typeof(TYPEATTR));
					ReflectionHelper.getds(names, ti, typeattr, cNames, ref rgDispId, out allNamesResolved);
				}
				catch
				{
				}
			}
		}

		#region IDispatch Members

		#region IReflect Members

		/// <summary>
		/// IReflect
		/// </summary>
		/// <param name="name"></param>
		/// <param name="bindingAttr"></param>
		/// <returns></returns>
		public System.Reflection.PropertyInfo GetProperty(string name, System.Reflection.BindingFlags bindingAttr)
		{
			return ((System.Reflection.IReflect)(ReflectionAliases.GetProxy(this.GetType()))).GetProperty(name, bindingAttr);
		}

		#endregion

		#region IDispatch Members

		/// <summary>
		/// IDispatch
		/// </summary>
		/// <param name="dispId"></param>
		/// <param name="riid"></param>
		/// <param name="lcid"></param>
		/// <param name="wFlags"></param>
		/// <param name="pDispParams"></param>
		/// <param name="result"></param>
		/// <param name="pExcepInfo"></param>
		/// <param name="puArgErr"></param>
		public void Invoke(int dispId,
							ref Guid riid,
							int lcid,
							INVOKEKIND wFlags,
							ref  DISPPARAMS pDispParams,
							[Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] object[] result,
							IntPtr pExcepInfo,
							IntPtr puArgErr)
		{
			MemberInfoInt aliased;
			// Same resolution order as InvokeEx, but the flags come from INVOKEKIND through
			// GetFlags instead of GetDispFlags.
			GetProxy().AliasDict.TryGetValue(dispId, out aliased);
			if (aliased != null)
			{
				ReflectionHelper.Invoke(this, aliased.Name, ReflectionHelper.GetFlags(wFlags), ref pDispParams, result);
			}
			else
			{
				string[] names = new string[1] { "" };
				int cnt = 0;
				try
				{
					GetTypeInfo().GetNames(dispId, names, 1, out cnt);
				}
				catch
				{
					ITypeInfo ti = GetTypeInfo();
					IntPtr p;
					ti.GetTypeAttr(out p);
					TYPEATTR typeattr = (TYPEATTR)Marshal.PtrToStructure(p, typeof(TYPEATTR));
					string name = ReflectionHelper.getName(dispId, ti, typeattr, (int)wFlags, pDispParams.cArgs);
					if (name != null)
					{
						ReflectionHelper.Invoke(this, name, ReflectionHelper.GetFlags(wFlags), ref pDispParams, result);
						return;
					}
				}
				if (cnt > 0)
				{
					ReflectionHelper.Invoke(this, names[0], ReflectionHelper.GetFlags(wFlags), ref pDispParams, result);
				}
				else
					ReflectionHelper.Invoke(this, "DISPID=" + dispId.ToString(), ReflectionHelper.GetFlags(wFlags), ref pDispParams, result);
			}
		}

		#endregion

		#endregion

	}
	#endregion

}
