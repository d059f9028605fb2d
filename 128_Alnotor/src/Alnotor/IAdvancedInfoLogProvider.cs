namespace Alnotor
{
    /// <summary>
    /// Gives Log a line about what the application is doing, written with each exception.
    /// </summary>
    public interface IAdvancedInfoLogProvider
    {
        string CurrentAdditionalInfo { get; }
    }

    /// <summary>
    /// The provider the application registers for Log.
    /// </summary>
    public static class AdvancedInfoLogProvider
    {
        public static IAdvancedInfoLogProvider Instance { get; set; }
    }
}
