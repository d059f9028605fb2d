namespace Alnotor.Compact.Common
{
    public partial class Resource : _Microsoft.Android.Resource.Designer.Resource
    {
    }
}
