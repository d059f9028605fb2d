// Stand-in for Android.Provider.Settings of Mono.Android (Xamarin/.NET for Android): the system settings tables,
// here only the namespace the client's files import (no member of it is called by the built files).
namespace Android.Provider
{
    public static class Settings
    {
    }
}
