// Stand-in for the rest of the Lorrora USDK binding (the vendor's com.lorrora.usdk .aar, not in the repo): the
// bound classes that 111's IRFIDFactory returns and no part defines. No Java VM runs here: they hold no Java value.
using System;
using Android.Runtime;

namespace Com.Lorrora.Usdk.Bean
{
    [Register("com/lorrora/usdk/bean/CustomRegionBean", DoNotGenerateAcw = true)]
    public class CustomRegionBean : Java.Lang.Object
    {
    }

    [Register("com/lorrora/usdk/bean/RfidParameter", DoNotGenerateAcw = true)]
    public class RfidParameter : Java.Lang.Object
    {
    }
}

namespace Com.Lorrora.Usdk.Rfid.Aidl
{
    [Register("com/lorrora/usdk/rfid/aidl/RfidDate", DoNotGenerateAcw = true)]
    public class RfidDate : Java.Lang.Object
    {
    }
}
