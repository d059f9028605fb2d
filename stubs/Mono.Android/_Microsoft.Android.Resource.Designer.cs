// Stand-in for the _Microsoft.Android.Resource.Designer assembly that the .NET for Android build generates from
// the app's res/ folder: the base of each part's Resource class. No res/ folder is built here, so it holds no ids.
namespace _Microsoft.Android.Resource.Designer
{
    public partial class Resource
    {
    }
}
