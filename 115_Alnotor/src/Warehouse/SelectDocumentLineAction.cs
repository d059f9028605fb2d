/*
 * A server-hosted action that carries a document query and the name of a session variable, which
 * defaults to SessionKeys.SelectedLine. The class only holds settings. Query has no setter, so
 * callers change the existing DocumentQuery in place rather than replacing it.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Alnotor.ComponentModel;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Utils;
using MultiLang;

namespace Alnotor.Warehouse
{
    [ComVisible(false)]
    [ml_DisplayTypeName("BLL8RQ-502", "Query single row")]
    [Alnotor.Warehouse.Design.Icon("Action - Выбор строки")]
    [ml_DisplayGroup("BLL7uw-482", "Programming")]
    [ServerHosted(true)]
    public class SelectDocumentLineAction : Action
    {
        /// <summary>
        /// Created once here and never reassigned, so Query never returns null.
        /// </summary>
        private DocumentQuery query = new DocumentQuery();
        private string sessionVariable = SessionKeys.SelectedLine;

        public SelectDocumentLineAction()
        {
        }

        [Alnotor.DataCollection.Xml.XmlSerializable(Alnotor.DataCollection.Xml.XmlSerializationType.Extended)]
        public DocumentQuery Query
        {
            get { return query; }
        }
        public string SessionVariable
        {
            get { return sessionVariable; }
            // Any value is accepted without a check, including null or an empty string.
            set { sessionVariable = value; }
        }
    }
}
