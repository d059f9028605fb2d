/*
 * Line-item mapping for a document: it keeps TableMapping's template and fields but hides both
 * table names.
 */
using System.ComponentModel;

namespace Alnotor.Connectivity.MSSQL
{
    public class DocumentItemMapping : TableMapping
    {
        [Browsable(false)]
        public override string NameMS { get; set; }
        [Browsable(false)]
        public override string NameExt { get; set; }
    }
}
