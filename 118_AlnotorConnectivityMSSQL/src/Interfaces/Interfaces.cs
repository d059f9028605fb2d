/*
 * Describes the configuration contracts DbHelper reads: SQL templates for products and documents,
 * and table mappings whose field pairs link entity names to external column names. FieldMapping
 * entries are searched by AlnotorName when SQL is built and by ExternalName when reader columns
 * are copied back.
 */
using System;
using System.Collections.Generic;
using Alnotor.Connectivity.MSSQL;

namespace Alnotor.Connectivity.MSSQL.Interfaces
{
    public interface IDocumentItemMapping
    {
        String SQLFinishDoc { get; set; }
    }

    public interface IDocumentMapping
    {
        String SQLFinishDocInsert { get; set; }
        String SQLSearchByIdDoc { get; set; }
        String SQLSearchByBarcodeDoc { get; set; }
        List<MSSQL.DocumentItemMapping> DeclaredItems { get; }
        List<DocumentItemMapping> CurrentItems { get; }
        List<MSSQL.ExtTableMapping> ExtTableMapping { get; }
        String SQLFinishCurrentItemInsert { get; set; }
        String SQLFinishCurrentItemUpdate { get; set; }
        String SQLFinishDeclaredItemInsert { get; set; }
        String SQLFinishDeclaredItemUpdate { get; set; }
    }

    public interface IFieldMapping
    {
        /// <summary>
        /// Name used with GetField and SetField on entities.
        /// </summary>
        String AlnotorName { get; set; }
        /// <summary>
        /// Column or parameter name as it appears in the SQL.
        /// </summary>
        String ExternalName { get; set; }
    }

    public interface IProductMapping
    {
        String SQLByProductId { get; set; }
        String SQLByProductIdentity { get; set; }
        String SQLByProductName { get; set; }
        String SQLByPackId { get; set; }
        /// <summary>
        /// Template used by the ByIdentity, ByIdentityAndPack and ByName search modes.
        /// </summary>
        String SQLByProductAndPackId { get; set; }
        String SQLGetProductList { get; set; }
    }

    public interface ITableMapping
    {
        String NameMS { get; set; }
        /// <summary>
        /// Written verbatim after FROM by GetMapSQL.
        /// </summary>
        String NameExt { get; set; }
        String SQLTemplate { get; set; }
        List<MSSQL.FieldMapping> Fields { get; }
    }
}
