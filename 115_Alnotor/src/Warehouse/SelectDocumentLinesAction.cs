/*
 * A server-hosted action holding a document query and a session variable name that defaults to
 * SessionKeys.SelectedLines. It is a settings holder that mirrors the single-row query action,
 * differing only in its default key and display metadata.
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
    [ml_DisplayTypeName("BLL8Tg-503", "Query")]
    [Alnotor.Warehouse.Design.Icon("Action - Выбор строк")]
    [ml_DisplayGroup("BLL7uw-482", "Programming")]
    [ServerHosted(true)]
    public class SelectDocumentLinesAction : Action
    {
        /// <summary>
        /// This is the only assignment, so the read-only Query property always yields this same
        /// non-null instance.
        /// </summary>
        private DocumentQuery query = new DocumentQuery();
        private string sessionVariable = SessionKeys.SelectedLines;

        public SelectDocumentLinesAction()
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
            // The setter does no validation and stores any string, including null.
            set { sessionVariable = value; }
        }
    }
}
