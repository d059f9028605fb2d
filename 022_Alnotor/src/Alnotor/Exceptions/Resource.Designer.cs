namespace Alnotor.Exceptions
{
    /// <summary>
    /// Сборка кастомных ресурсов
    /// </summary>
    public class Resource : _Microsoft.Android.Resource.Designer.Resource
    {
    }
}
