namespace Alnotor.Pinpad.Ingenico;

public class Resource : _Microsoft.Android.Resource.Designer.Resource
{
}
