using System.ComponentModel;
using Alnotor.Connectivity.MSSQL.Interfaces;

namespace Alnotor.Connectivity.MSSQL
{
    /// <summary>
    /// Pairs one AlnotorName field with the ExternalName field it maps to.
    /// </summary>
    public class FieldMapping : IFieldMapping
    { 
        [DisplayName("Поле MS")]
        public string AlnotorName { get; set; }
        [DisplayName("Внешнее поле")]
        public string ExternalName { get; set; }
    }
}
