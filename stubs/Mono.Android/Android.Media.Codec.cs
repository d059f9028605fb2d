// Stand-in for Android.Media's codec API and Java.IO's FileOutputStream of Mono.Android (Xamarin/.NET for Android), as
// 140's MediaEncoder calls them. No codec is installed here: the codec list is empty and no encoder is created
// (CreateEncoderByType/CreateByCodecName throw IOException); a format keeps its keys; FileOutputStream writes the file.
using System.Collections.Generic;

namespace Android.Media
{
    public enum MediaCodecListKind { RegularCodecs = 0, AllCodecs = 1 }

    public enum MediaCodecCapabilities { Formatyuv420semiplanar = 21 }

    [System.Flags]
    public enum MediaCodecConfigFlags { None = 0, Encode = 1 }

    [System.Flags]
    public enum MediaCodecBufferFlags { None = 0 }

    public sealed class MediaCodecList : Java.Lang.Object
    {
        public MediaCodecList(MediaCodecListKind kind) { }

        public MediaCodecInfo[] GetCodecInfos() => new MediaCodecInfo[0];
    }

    public sealed class MediaCodecInfo : Java.Lang.Object
    {
        MediaCodecInfo() { }
        public bool IsEncoder { get; }
        public string Name { get; }
        public string[] GetSupportedTypes() => new string[0];
        public CodecCapabilities GetCapabilitiesForType(string type) => throw new Java.Lang.IllegalArgumentException(type);

        public sealed class CodecCapabilities : Java.Lang.Object
        {
            CodecCapabilities() { }
            public IList<int> ColorFormats { get; } = new List<int>();
            public IList<CodecProfileLevel> ProfileLevels { get; } = new List<CodecProfileLevel>();
        }

        public sealed class CodecProfileLevel : Java.Lang.Object
        {
            public int Profile { get; set; }
            public int Level { get; set; }
        }
    }

    public sealed class MediaFormat : Java.Lang.Object
    {
        public const string KeyMime = "mime";
        public const string KeyWidth = "width";
        public const string KeyHeight = "height";
        public const string KeyBitRate = "bitrate";
        public const string KeyFrameRate = "frame-rate";
        public const string KeyColorFormat = "color-format";
        public const string KeyIFrameInterval = "i-frame-interval";

        readonly Dictionary<string, object> keys = new Dictionary<string, object>();

        public static MediaFormat CreateVideoFormat(string mime, int width, int height)
        {
            var format = new MediaFormat();
            format.SetString(KeyMime, mime);
            format.SetInteger(KeyWidth, width);
            format.SetInteger(KeyHeight, height);
            return format;
        }

        public void SetString(string name, string value) { keys[name] = value; }

        public void SetInteger(string name, int value) { keys[name] = value; }
    }

    public sealed class MediaCrypto : Java.Lang.Object { }

    public sealed class MediaCodec : Java.Lang.Object
    {
        MediaCodec() { }

        public static MediaCodec CreateByCodecName(string name) => throw new Java.IO.IOException(name);
        public static MediaCodec CreateEncoderByType(string type) => throw new Java.IO.IOException(type);

        public void Configure(MediaFormat format, Android.Views.Surface surface, MediaCrypto crypto, MediaCodecConfigFlags flags) { }
        public int DequeueInputBuffer(long timeoutUs) => -1;
        public Java.Nio.ByteBuffer GetInputBuffer(int index) => null;
        public void QueueInputBuffer(int index, int offset, int size, long presentationTimeUs, MediaCodecBufferFlags flags) { }
        public int DequeueOutputBuffer(BufferInfo info, long timeoutUs) => -1;
        public Java.Nio.ByteBuffer GetOutputBuffer(int index) => null;
        public void ReleaseOutputBuffer(int index, bool render) { }
        public void Start() { }
        public void Stop() { }
        public void Release() { }

        public sealed class BufferInfo : Java.Lang.Object
        {
            public int Offset { get; set; }
        }
    }
}

namespace Android.Views
{
    public sealed class Surface : Java.Lang.Object { }
}

namespace Java.IO
{
    public class FileOutputStream : Java.Lang.Object
    {
        readonly System.IO.FileStream stream;

        public FileOutputStream(string name) { stream = new System.IO.FileStream(name, System.IO.FileMode.Create); }

        public void Write(byte[] buffer, int byteOffset, int byteCount) => stream.Write(buffer, byteOffset, byteCount);
        public void Flush() => stream.Flush();
        public void Close() => stream.Dispose();
    }
}
