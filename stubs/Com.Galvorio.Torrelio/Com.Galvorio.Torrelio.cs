// Stand-in for the rest of the vendor's scan kit SDK as bound for Xamarin (its .aar files, not in the repo): the
// bound types in com.galvorio.torrelio that 130's binding fragment derives from, implements, takes or returns
// and no part defines. No Java VM runs here: the classes hold no Java value and no scan is decoded.
using System;
using Android.OS;
using Android.Runtime;

namespace Com.Galvorio.Torrelio.Feature.Dynamic
{
    public interface IObjectWrapper : IInterface
    {
    }

    public interface IDynamicInstall : IInterface
    {
        Bundle Install(IObjectWrapper p0, Bundle p1);
    }
}

namespace Com.Galvorio.Torrelio.Framework.Network.Grs
{
    public class GrsBaseInfo : Java.Lang.Object
    {
    }
}

namespace Com.Galvorio.Torrelio.ML.Scan
{
    public class TorrelioScan : Java.Lang.Object
    {
    }
}

namespace Com.Galvorio.Torrelio.Hmsscankit.Api
{
    using Com.Galvorio.Torrelio.Feature.Dynamic;

    public interface IRemoteDecoderDelegate : IInterface
    {
        IObjectWrapper BuildBitmap(IObjectWrapper p0);
        void BuildBitmapLog(IObjectWrapper p0);
        Com.Galvorio.Torrelio.ML.Scan.TorrelioScan[] DecodeWithBitmap(IObjectWrapper p0, IObjectWrapper p1);
        IObjectWrapper QueryDeepLinkInfo(IObjectWrapper p0);
    }

    public interface IRemoteTorrelioDecoderDelegate : IInterface
    {
    }

    public interface IRemoteViewDelegate : IInterface
    {
    }

    public abstract class RemoteCreatorStub : Binder
    {
        protected RemoteCreatorStub(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public abstract IRemoteDecoderDelegate NewRemoteDecoderDelegate();
        public abstract IRemoteTorrelioDecoderDelegate NewRemoteTorrelioDecoderDelegate();
        public abstract IRemoteViewDelegate NewRemoteViewDelegate(IObjectWrapper p0, IObjectWrapper p1);
    }
}

namespace Com.Galvorio.Torrelio.Scankit.Core
{
    public interface IJsonProvider : IJavaObject
    {
    }

    public abstract class ScanFormats : Java.Lang.Object
    {
        protected ScanFormats(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class Pa : Java.Lang.Object
    {
    }

    public class ScanCode : Java.Lang.Object
    {
    }

    public class ScanDataBridge : Java.Lang.Object
    {
    }
}
