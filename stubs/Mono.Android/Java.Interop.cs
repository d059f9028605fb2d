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

    public struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle) { Handle = handle; }
        public IntPtr Handle { get; }
    }

    public struct JniArgumentValue
    {
        IntPtr value;
        public JniArgumentValue(IntPtr value) { this.value = value; }
        public JniArgumentValue(int value) { this.value = (IntPtr)value; }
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
    }

    public unsafe class JniInstanceMethods
    {
        public JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters) => default;
        public void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters) { }
        public void InvokeAbstractVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { }
        public void InvokeVirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { }
        public JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
        public bool InvokeVirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => false;
    }

    public unsafe class JniStaticMethods
    {
        public JniObjectReference InvokeObjectMethod(string encodedMember, JniArgumentValue* parameters) => default;
        public bool InvokeBooleanMethod(string encodedMember, JniArgumentValue* parameters) => false;
    }
}
