/*
 * Wraps a Java decode-manager object that is loaded at run time, and exposes its methods as C#
 * calls that each forward to JavaClassWrapper.InvokeMethod. The Java instance is built from a
 * Context and a Handler. HoneywellScanner answers that Handler's messages by calling back into
 * getBarcodeCodeID and getBarcodeData here. Each forwarding method must keep the Java method's
 * exact name and must not be inlined, because InvokeMethod reads the method name from its caller's
 * stack frame.
 */
using Android.OS;
using Android.Runtime;
using Java.Lang;
using Dalvik.SystemInterop;
using Java.IO;
using Android.Content;
using System.Runtime.CompilerServices;

namespace Alnotor.Warehouse.Compact.Honeywell
{
    public class DecodeManager : JavaClassWrapper
    {
        private Context _context;
        private Handler _handler;

        /// <summary>
        /// The base constructor has already run Initialize and tried a no-argument instance. This
        /// body replaces that instance with one built through the Java constructor, which is looked
        /// up by exactly the Context and Handler parameter classes.
        /// </summary>
        public DecodeManager(Context context, Handler handler)
        {
            _context = context;
            _handler = handler;

            var rt1 = Class.FromType(typeof(Context));
            var rt2 = Class.FromType(typeof(Handler));
            var construct = _class.GetConstructor(rt1, rt2);
            _object = construct.NewInstance(_context, _handler);
        }

        protected override void Initialize()
        {
            // GetClass caches the Class by name, so every instance after the first reuses the same
            // lookup.
            _class = GetClass("com.honeywell.decodemanager.DecodeManager");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int setSymbologyConfig(SymbologyConfig config)
        {
            return ((Integer)InvokeMethod(new Java.Lang.Object[] { config.Object }).JavaCast<Integer>()).IntValue();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void cancelDecode()
        {
            InvokeMethod(new Java.Lang.Object[] {});
        }
        
        /// <summary>
        /// Boxes the timeout so the call goes through the NoInlining overload below, whose frame
        /// name doDecode is what InvokeMethod resolves. InvokeMethod then matches the Integer
        /// against a primitive int parameter.
        /// </summary>
        public void doDecode(int timout)
        {
            doDecode(new Integer(timout));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void doDecode(Integer timout)
        {
            InvokeMethod(new Java.Lang.Object[] { timout });
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string getBarcodeData()
        {
            return InvokeMethod(new Java.Lang.Object[] { }).JavaCast<String>().ToString();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte getBarcodeCodeID()
        {
            // The returned java.lang.Byte is unwrapped as a signed value and then cast to byte, so
            // negative codes wrap, e.g. -1 becomes 255.
            return (byte)((Java.Lang.Byte)InvokeMethod(new Java.Lang.Object[] { }).JavaCast<Java.Lang.Byte>()).ByteValue();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SymConfigActivityOperator getSymConfigActivityOperator()
        {
            // Wraps the returned Java object without a type check. The operator's own Initialize
            // still looks up its class for later method calls.
            return new SymConfigActivityOperator(InvokeMethod(new Java.Lang.Object[] { }));
            
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void release()
        {
            InvokeMethod(new Java.Lang.Object[] {});
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void enableSymbology(int i)
        {
            // The int is boxed as java.lang.Integer, which InvokeMethod resolves as a primitive
            // int parameter.
            InvokeMethod(new Java.Lang.Object[] { new Java.Lang.Integer(i) });
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int setProperty(int i, int i1)
        {
            return ((Integer)InvokeMethod(new Java.Lang.Object[] { new Java.Lang.Integer(i), new Java.Lang.Integer(i1) })
                .JavaCast<Integer>()).IntValue();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int getSymID()
        {
            return ((Java.Lang.Integer)InvokeMethod(new Java.Lang.Object[] { }).JavaCast<Java.Lang.Integer>()).IntValue();
        }
    }
}
