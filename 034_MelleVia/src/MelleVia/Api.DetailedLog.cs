namespace MelleVia
{
    public partial class Api
    {
        public static bool Static_DetailedLog { get; set; }
    }
}
