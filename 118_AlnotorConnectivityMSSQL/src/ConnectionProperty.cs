/*
 * Holds SQL Server connection settings as plain string properties that a property grid can edit
 * under their display names. ConnectionString joins them into one connection string by appending
 * six key/value pairs in a fixed order.
 */
using System.ComponentModel;
using System.Data.Common;
using System.Text;

namespace Alnotor.Connectivity.MSSQL
{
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
        /// <summary>
        /// Builds the string fresh on each call, so later edits to the properties show up on the
        /// next call.
        /// </summary>
        public string ConnectionString()
        {
            // Values are quoted where needed so each stays a single value, and a null becomes empty, e.g. "User Id=;".
            // The final Password pair has no trailing semicolon.
            var builder = new StringBuilder();
            DbConnectionStringBuilder.AppendKeyValuePair(builder, "data source", this.DataSource);
            DbConnectionStringBuilder.AppendKeyValuePair(builder, "initial catalog", this.Catalog);
            // The value is passed through as typed, whether it is "true", "SSPI" or empty.
            DbConnectionStringBuilder.AppendKeyValuePair(builder, "integrated security", this.IntegratedSecurity);
            DbConnectionStringBuilder.AppendKeyValuePair(builder, "MultipleActiveResultSets", this.MultipleActiveResultSets);
            // User Id and Password are appended whatever IntegratedSecurity holds, so both kinds
            // of setting can appear in one string.
            DbConnectionStringBuilder.AppendKeyValuePair(builder, "User Id", this.UserId);
            DbConnectionStringBuilder.AppendKeyValuePair(builder, "Password", this.Password);
            return builder.ToString();
        }
    }
}
