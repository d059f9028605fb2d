using System.Runtime.Versioning;
using Android.Runtime;

namespace Alnotor.PluginInterop
{
    public class Resource : _Microsoft.Android.Resource.Designer.Resource
    {
    }
}
