// Stand-in for the Java.Interop part of Mono.Android (Xamarin/.NET for Android): the JNI peer types that
// generated bindings call. No Java VM runs here: member lookups and invocations return defaults.
using System;

namespace Java.Interop
{
    public interface IJavaPeerable : IDisposable
    {
        int JniIdentityHashCode { get; }
        JniObjectReference PeerReference { get; }
        void UnregisterFromRuntime();
    }

    public enum JniObjectReferenceType
    {
        Invalid = 0,
        Local = 1,
        Global = 2,
        WeakGlobal = 3,
    }

    public struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle) { Handle = handle; }
        public JniObjectReference(IntPtr handle, JniObjectReferenceType type) { Handle = handle; }
        public IntPtr Handle { get; }
    }

    public struct JniArgumentValue
    {
        IntPtr value;
        public JniArgumentValue(IntPtr value) { this.value = value; }
        public JniArgumentValue(int value) { this.value = (IntPtr)value; }
        public JniArgumentValue(bool value) { this.value = (IntPtr)(value ? 1 : 0); }
        public JniArgumentValue(sbyte value) { this.value = (IntPtr)value; }
        public JniArgumentValue(char value) { this.value = (IntPtr)value; }
        public JniArgumentValue(short value) { this.value = (IntPtr)value; }
        public JniArgumentValue(long value) { this.value = (IntPtr)value; }
        public JniArgumentValue(float value) { this.value = (IntPtr)BitConverter.ToInt32(BitConverter.GetBytes(value), 0); }
        public JniArgumentValue(double value) { this.value = (IntPtr)BitConverter.DoubleToInt64Bits(value); }
        public JniArgumentValue(IJavaPeerable value) { this.value = value == null ? IntPtr.Zero : value.PeerReference.Handle; }
    }

    public class JniType
    {
        public JniObjectReference PeerReference { get; }
    }

    public class JniPeerMembers
    {
        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            ManagedPeerType = managedPeerType;
        }

        public Type ManagedPeerType { get; }
        public JniType JniPeerType { get; } = new JniType();
        public JniInstanceMethods InstanceMethods { get; } = new JniInstanceMethods();
        public JniStaticMethods StaticMethods { get; } = new JniStaticMethods();
        public JniInstanceFields InstanceFields { get; } = new JniInstanceFields();
        public JniStaticFields StaticFields { get; } = new JniStaticFields();
    }

    public unsafe class JniInstanceMethods
    {
        public JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters) => default;
        public void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters) { }
        public void InvokeAbstractVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { }
        public bool InvokeAbstractBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => false;
        public int InvokeAbstractInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => 0;
        public JniObjectReference InvokeAbstractObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
        public void InvokeNonvirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { }
        public bool InvokeNonvirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => false;
        public int InvokeNonvirtualInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => 0;
        public JniObjectReference InvokeNonvirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
        public void InvokeVirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { }
        public bool InvokeVirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => false;
        public sbyte InvokeVirtualSByteMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => 0;
        public short InvokeVirtualInt16Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => 0;
        public int InvokeVirtualInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => 0;
        public long InvokeVirtualInt64Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => 0;
        public float InvokeVirtualSingleMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => 0;
        public JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
    }

    public unsafe class JniStaticMethods
    {
        public void InvokeVoidMethod(string encodedMember, JniArgumentValue* parameters) { }
        public bool InvokeBooleanMethod(string encodedMember, JniArgumentValue* parameters) => false;
        public sbyte InvokeSByteMethod(string encodedMember, JniArgumentValue* parameters) => 0;
        public short InvokeInt16Method(string encodedMember, JniArgumentValue* parameters) => 0;
        public int InvokeInt32Method(string encodedMember, JniArgumentValue* parameters) => 0;
        public JniObjectReference InvokeObjectMethod(string encodedMember, JniArgumentValue* parameters) => default;
    }

    public class JniInstanceFields
    {
        public bool GetBooleanValue(string encodedMember, IJavaPeerable self) => false;
        public sbyte GetSByteValue(string encodedMember, IJavaPeerable self) => 0;
        public short GetInt16Value(string encodedMember, IJavaPeerable self) => 0;
        public int GetInt32Value(string encodedMember, IJavaPeerable self) => 0;
        public long GetInt64Value(string encodedMember, IJavaPeerable self) => 0;
        public JniObjectReference GetObjectValue(string encodedMember, IJavaPeerable self) => default;
        public void SetValue(string encodedMember, IJavaPeerable self, bool value) { }
        public void SetValue(string encodedMember, IJavaPeerable self, sbyte value) { }
        public void SetValue(string encodedMember, IJavaPeerable self, short value) { }
        public void SetValue(string encodedMember, IJavaPeerable self, int value) { }
        public void SetValue(string encodedMember, IJavaPeerable self, long value) { }
        public void SetValue(string encodedMember, IJavaPeerable self, JniObjectReference value) { }
    }

    public class JniStaticFields
    {
        public int GetInt32Value(string encodedMember) => 0;
        public JniObjectReference GetObjectValue(string encodedMember) => default;
        public void SetValue(string encodedMember, int value) { }
        public void SetValue(string encodedMember, JniObjectReference value) { }
    }
}
