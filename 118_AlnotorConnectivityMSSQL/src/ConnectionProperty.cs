using System.ComponentModel;

namespace Alnotor.Connectivity.MSSQL
{
    /// <summary>
    /// Holds the parts of an SQL Server connection string as separate strings, so the property grid
    /// can edit each part on its own.
    /// </summary>
    public class ConnectionProperty
    {
        [DisplayName("Data source")]
        public string DataSource { get; set; }
        [DisplayName("Initial catalog")]
        public string Catalog { get; set; }
        [DisplayName("Integrated security")]
        public string IntegratedSecurity { get; set; }
        [DisplayName("MultipleActiveResultSets")]
        public string MultipleActiveResultSets { get; set; }
        [DisplayName("User id")]
        public string UserId { get; set; }
        [DisplayName("Password")]
        public string Password { get; set; }
        public string ConnectionString()
        {
            // Values are inserted exactly as typed, and a null becomes empty, e.g. "User Id=;".
            // The final Password pair has no trailing semicolon.
            return "data source=" + this.DataSource + ";" + "initial catalog=" + this.Catalog + ";" +
                   "integrated security=" + this.IntegratedSecurity + ";" +
                   "MultipleActiveResultSets=" + this.MultipleActiveResultSets + ";" +
                   "User Id=" + this.UserId + ";" +
                   "Password=" + this.Password;
        }
    }
}
