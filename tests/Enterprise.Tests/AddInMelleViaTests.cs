using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The 1C example's host: the connection object 1C hands to IInitDone.Init. It answers the host interfaces the add-in
    /// casts it to (IErrorLog, IStatusLine, the IDispatch the event wrapper keeps in the Global Interface Table) and records
    /// the calls of its async event sink (ExternalEvent, SetEventBufferDepth), which the add-in makes late-bound.
    /// </summary>
    public class OneCHost : Alnotor.Connectivity.IDispatch, _1C.IErrorLog, _1C.IStatusLine
    {
        public readonly List<string[]> Events = new List<string[]>();
        public int EventBufferDepth;

        public void ExternalEvent(string source, string message, string data) { lock (Events) Events.Add(new[] { source, message, data }); }
        public void SetEventBufferDepth(int depth) { EventBufferDepth = depth; }
        public void CleanBuffer() { lock (Events) Events.Clear(); }

        public void AddError(string pszPropName, ref ExcepInfo pExepInfo) { }
        public void SetStatusLine(string bstrStatusLine) { }
        public void ResetStatusLine() { }

        // 1C's connection reaches the add-in as IDispatch; the add-in calls it late-bound only.
        const int E_NOTIMPL = unchecked((int)0x80004001);
        public int GetTypeInfoCount(out uint pctinfo) { pctinfo = 0; return 0; }
        public int GetIDsOfNames(int riid, string[] rgszNames, uint cNames, int lcid, out long rgDispId) { rgDispId = 0; return E_NOTIMPL; }
        public int Invoke(long dispIdMember, int riid, int lcid, int wFlags, Alnotor.Connectivity.DISPPARAMS[] pDispParams, ref object pVarResult, IntPtr pExcepInfo, out uint puArgErr) { puArgErr = 0; return E_NOTIMPL; }
        public int GetTypeInfo(uint nInfo, int lcid, out Type type) { type = null; return E_NOTIMPL; }

        [DllImport("libdl.so.2")]
        static extern IntPtr dlopen(string file, int mode);

        /// <summary>
        /// A fresh 1C process for one add-in: ole32's stand-in (out/libole32.so) is loaded, as Windows has ole32 in every
        /// process, so that Mono's COM activation finds it; the add-in framework's per-process state (the interop singleton,
        /// the host connection) starts empty. Returns the add-in created by its ProgId.
        /// </summary>
        public static object CreateAddIn(string assemblyFile, string progId)
        {
            if (dlopen(Path.Combine(ProgramRunner.OutDir, "libole32.so"), 0x102) == IntPtr.Zero)
                throw new DllNotFoundException("libole32.so");
            _1C.Application.Done();
            FieldInfo[] state = typeof(AddIn.AlnotorInterop).GetFields(BindingFlags.Static | BindingFlags.NonPublic);
            state.Single(f => f.Name == "api_tried").SetValue(null, false);
            state.Single(f => f.Name == "api_obj").SetValue(null, null);

            Assembly asm = Assembly.LoadFrom(Path.Combine(ProgramRunner.OutDir, assemblyFile));
            Type type = asm.GetTypes().Single(t => t.GetCustomAttribute<ProgIdAttribute>()?.Value == progId);
            return Activator.CreateInstance(type);
        }

        public static object Invoke(object target, string name, params object[] args)
        {
            return ((IReflect)target).InvokeMember(name, BindingFlags.InvokeMethod, null, target, args, null, null, null);
        }
    }

    public class AddInMelleViaTests
    {
        /// <summary>
        /// 1C creates AddIn.MelleVia, initialises it with its connection, and through the add-in's late-bound face switches
        /// the virtual reader mode on, connects the virtual reader and starts an inventory: each tag read reaches 1C as the
        /// external event "Чтение" from "JallazaLink" with "command@reader@tag". A name the API does not have takes the
        /// proxy's error path, and the API keeps the error.
        /// </summary>
        [Fact]
        public void ReadTagsReachOneCAsEventsAndAnUnknownNameFails()
        {
            var host = new OneCHost();
            object addIn = OneCHost.CreateAddIn("AddIn.MelleVia.dll", "AddIn.MelleVia");
            ((_1C.IInitDone)addIn).Init(host);
            Assert.Equal(1000, host.EventBufferDepth);

            var addInType = (IReflect)addIn;
            object virtualMode = addInType.InvokeMember("VirtualMode", BindingFlags.GetProperty, null, addIn, new object[0], null, null, null);
            ((IReflect)virtualMode).InvokeMember("Enabled", BindingFlags.PutDispProperty, null, virtualMode, new object[] { true }, null, null, null);
            object reader = OneCHost.Invoke(addIn, "ConnectToReader", "virtual");
            try
            {
                OneCHost.Invoke(reader, "LookupTagsBegin", 300);
                for (int i = 0; i < 50 && host.Events.Count == 0; i++) Thread.Sleep(100);
                Thread.Sleep(500);
                string[][] events;
                lock (host.Events) events = host.Events.ToArray();
                string[] read = events.First(e => e[1] == "Чтение");
                Assert.Equal("JallazaLink", read[0]);
                // Without a reader licence some reads come as the library's demo tag (the licence check stays in force).
                Assert.Matches("^([^@]+@)?virtual@.+$", read[2]);
            }
            finally
            {
                OneCHost.Invoke(addIn, "DisconnectAllReaders");
                ((IReflect)virtualMode).InvokeMember("Enabled", BindingFlags.PutDispProperty, null, virtualMode, new object[] { false }, null, null, null);
            }

            var missing = Assert.Throws<MissingMemberException>(() => OneCHost.Invoke(addIn, "НетТакогоМетода"));
            Assert.Contains("НетТакогоМетода", missing.Message);
            Assert.Same(missing, typeof(MelleVia.Api).GetProperty("Static_Exception").GetValue(null));
            ((_1C.IInitDone)addIn).Done();
        }

        delegate int ComSlot(IntPtr self, IntPtr a, IntPtr b, IntPtr c, IntPtr d, IntPtr e, IntPtr f, IntPtr g, IntPtr h);
        static readonly ComSlot[] slots = new ComSlot[7]; // live while the runtime's wrapper may still call Release

        /// <summary>
        /// The host's connection as native code lays it out (IUnknown's three slots, then GetTypeInfoCount, GetTypeInfo,
        /// GetIDsOfNames, Invoke; each slot answers its own number): a GetIDsOfNames call through the add-in's IDispatch
        /// reaches the GetIDsOfNames slot.
        /// </summary>
        [Fact]
        public void HostConnectionsGetIDsOfNamesReachesItsVtableSlot()
        {
            IntPtr vtable = Marshal.AllocHGlobal(IntPtr.Size * 7), obj = Marshal.AllocHGlobal(IntPtr.Size);
            for (int i = 0; i < 7; i++)
            {
                int n = i;
                slots[i] = (self, a, b, c, d, e, f, g, h) => { if (n == 0) Marshal.WriteIntPtr(b, self); return n == 0 ? 0 : n < 3 ? 1 : n; };
                Marshal.WriteIntPtr(vtable, i * IntPtr.Size, Marshal.GetFunctionPointerForDelegate(slots[i]));
            }
            Marshal.WriteIntPtr(obj, vtable);
            var host = (Alnotor.Connectivity.IDispatch)Marshal.GetObjectForIUnknown(obj);
            Assert.Equal(5, host.GetIDsOfNames(0, null, 0, 0, out long id));
        }

        /// <summary>
        /// A decimal amount a wrapped member returns reaches 1C with its digits: the framework's outgoing conversion
        /// (Proxy_ExtensionMethods.Pack, which every method and property result passes) gives 12345678.91, not a
        /// rounded single-precision number.
        /// </summary>
        [Fact]
        public void DecimalResultReachesOneCWithItsDigits()
        {
            MethodInfo pack = typeof(_1C.Proxy).Assembly.GetType("_1C.Proxy_ExtensionMethods").GetMethod("Pack", new[] { typeof(object) });
            Assert.Equal(12345678.91, pack.Invoke(null, new object[] { 12345678.91m }));
        }
    }
}
