namespace Alnotor.ZalvaVik.Desktop.ForOneC
{
    /// <summary>
    /// The 1C database a connector is written for: a file base (FolderName) or a server base (Server, Database),
    /// its exchange processing and platform version. Written from its caller, OneCContext.
    /// </summary>
    public class Base
    {
        public string Server { get; set; }
        public string Database { get; set; }
        public string FolderName { get; set; }
        public string HandlingName { get; set; }
        public string Version { get; set; }
    }
}
