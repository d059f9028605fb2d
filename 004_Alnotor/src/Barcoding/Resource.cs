/*
 * Empty subclass that exposes the Android resource designer IDs in this namespace.
 */
using _Microsoft.Android.Resource.Designer;
namespace Alnotor.Barcoding
{
    public class Resource: _Microsoft.Android.Resource.Designer.Resource
    {
        
    }
}
