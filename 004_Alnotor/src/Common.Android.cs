using Android.Content;

namespace Alnotor
{
    public partial class Common
    {
        /// <summary>
        /// Контекст приложения (службы плагина), через который берутся системные службы.
        /// </summary>
        public static Context Context { get; set; }
    }
}
