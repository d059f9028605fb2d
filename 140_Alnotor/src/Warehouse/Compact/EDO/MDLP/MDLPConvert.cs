/*
 * Turns a warehouse Document of one of two MDLP acceptance types into an XML file on disk.
 * ToXmlFile picks a converter from DocumentTypeName, wraps the returned accept or receive_order
 * object in a documents envelope, and hands it to CreateXmlFile for XmlSerializer output. Each
 * converter reads header fields and item lines and checks them. It reports problems by throwing
 * MDLPConvertException inside its own try block, so a bad document ends as a balloon message, a
 * log entry and a null result rather than an exception. Every failure path of ToXmlFile returns an
 * empty string instead of a path.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Alnotor.Warehouse;
using Alnotor.Compact.Core.DataModels;
using Alnotor.Edo.V2;

namespace Alnotor.Warehouse.Compact.EDO.MDLP
{
    /// <summary>
    /// Класс обработки проактивов и акцептов
    /// </summary>
    public static class MDLPConvert
    {

        /// <summary>
        /// Конвертация документов в файлы XML
        /// </summary>
        /// <param name="document">Документ, который необходимо конвертировать</param>
        /// <returns>Имя созданного файла</returns>
        public static string ToXmlFile(Document document)
        {
            // The empty string is the failure value; callers compare against "" to learn that
            // nothing was written.
            string outputXmlFile = "";
            object convertedDoc = null;

            // Only these two type names are converted. Any other type leaves convertedDoc null,
            // and the method returns "" without touching the disk.
            if (document.DocumentTypeName == "МДЛПОбратныйАкцепт")
            {
                convertedDoc = ConvertDocumentToReceiveOrder(document);
            }
            if (document.DocumentTypeName == "МДЛППрямойАкцепт")
            {
                convertedDoc = ConvertDocumentToAcceptOrder(document);
            }

            // Null also arrives when a converter caught an error, so the return value does not
            // tell an unsupported type from an invalid document.
            if (convertedDoc == null)
                return outputXmlFile;

            documents docs = new documents();

            docs.version = "1.35";
            // The document's GUID field, when it holds a string, becomes both the session id and
            // the file name. Otherwise a fresh GUID is used, so every such call writes a different
            // file.
            var sessionId = document.GetField("GUID") as string;
            sessionId = sessionId == null ? Guid.NewGuid().ToString() : sessionId;

            // Only the receive order envelope carries session_ui; the accept envelope is written
            // without it.
            if (document.DocumentTypeName == "МДЛПОбратныйАкцепт")
            {
                docs.session_ui = sessionId;
            }
            docs.Item = convertedDoc;

            // The file is written to the database data folder as <sessionId>.xml, so converting
            // the same GUID document twice targets the same file.
            outputXmlFile = Path.Combine(PathConfiguration.DatabaseDataPath, sessionId + ".xml");

            if (File.Exists(outputXmlFile))//if file exists - delete and create with same name
                File.Delete(outputXmlFile);

            // On failure CreateXmlFile has already shown and logged the error, and the path is not
            // returned.
            if (CreateXmlFile(outputXmlFile, docs) == false)
                return "";

            return outputXmlFile;
        }

        /// <summary>
        /// Создание XML файла документов по МДЛП
        /// </summary>
        /// <param name="path1">Путь файла</param>
        /// <param name="doc">Конвертированный документ</param>
        /// <returns>True/False</returns>
        static bool CreateXmlFile(string path1, object doc)
        {
            // The serializer is built for the documents type, so doc must be a documents instance.
            // Any exception, from file access or serialization, becomes a balloon, a log entry and
            // false.
            try
            {
                XmlSerializer ser = new XmlSerializer(typeof(documents)); //Serialize automatically 
                // The using block flushes and closes the writer before true is returned, so the
                // file is complete once success is reported.
                using (StreamWriter writer = new StreamWriter(path1))
                    ser.Serialize(writer, doc);
                return true;
            }
            catch (Exception e)
            {
                Baloon.ShowError(LR.Get("Couldn't create a file for MDLP.\nsee error.log"));
                Log.Write(LR.GetLog("MDLPConvert.CreateXmlFile error."), e);
                return false;
            }
        }


        /// <summary>
        /// Конвертирует док (акцептация)
        /// </summary>
        /// <param name="doc">Документ</param>
        /// <returns>Конвертированный документ или null</returns>
        static accept ConvertDocumentToAcceptOrder(Document doc)
        {
            // Validation failures throw MDLPConvertException so that the first catch shows their
            // text to the user. Other exceptions fall to the second catch, which only logs. Either
            // way the caller receives null.
            try
            {
                accept result = new accept();

                if (doc == null)
                {
                    throw new Exception(LR.Get("Document doc is null"));
                }

                // GetField's result is turned into text with ToString. If the field comes back
                // null, that call throws NullReferenceException, which the general catch logs
                // without showing a balloon.
                var val = doc.GetField("ИдПользователя").ToString();
                if (string.IsNullOrEmpty(val))
                {
                    throw new MDLPConvertException(LR.Get("The user ID field is not set."));
                }
                var idSender = doc.GetField("ИдОтправителя").ToString();
                if (string.IsNullOrEmpty(idSender))
                {
                    throw new MDLPConvertException(LR.Get("The sender ID field is not set."));
                }
                // Only presence is checked here. The cast below throws InvalidCastException,
                // handled by the general catch, if the stored value is not a DateTime.
                var dvalue = doc.GetField("ДатаОперации");
                if (dvalue == null)
                {
                    throw new MDLPConvertException(LR.Get("The document date field is not set."));
                }

                DateTime docdate = (DateTime)dvalue;

                // The flag is optional: absent means false, while a present value must be a bool
                // or the cast fails into the general catch.
                dvalue = doc.GetField("ПринятьПередатьКМ");
                bool flagAcceptMarks = false;
                if (dvalue != null)
                {
                    flagAcceptMarks = ((bool)dvalue) == true;
                }

                var docDetails = new acceptOrder_details();

                // The query is deferred, so each Count() and the foreach below re-run the filter
                // over CurrentItems; the lines must not change in between or ind and coll disagree.
                var sgtinLines = from Alnotor.Warehouse.DocumentItem docItem
                             in doc.CurrentItems
                                 where string.IsNullOrEmpty(docItem.GetField("SGTIN") as string) == false
                                 select docItem;

                // The package table may not exist. The null-conditional then makes dtrans null,
                // and it counts as zero rows.
                RowCollection dtrans = doc.Tables.FindByName("ТранспортныеУпаковки")?.Rows;

                // coll sizes both parallel arrays. For example, 3 SGTIN lines plus 2 package rows
                // gives 5 slots: indices 0-2 hold SGTINs and 3-4 hold SSCCs.
                int coll = sgtinLines.Count() + (dtrans == null ? 0 : dtrans.Count);
                if (coll == 0)
                {
                    throw new MDLPConvertException(LR.Get("There are no items to send to the MDLP."));
                }

                // Items and ItemsElementName are filled in step, so the element kind at each index
                // matches the value at the same index.
                docDetails.Items = new string[coll];
                docDetails.ItemsElementName = new ItemsChoiceType29[coll];

                int ind = 0;
                if (sgtinLines.Count() > 0)
                {
                    foreach (Alnotor.Warehouse.DocumentItem docItem in sgtinLines)
                    {
                        docDetails.Items[ind] = docItem.GetField("SGTIN") as string;
                        docDetails.ItemsElementName[ind] = ItemsChoiceType29.sgtin;
                        ind++;
                    }
                }

                if (dtrans != null && dtrans.Count > 0)
                {
                    foreach (Row item in dtrans)
                    {
                        // A package row without an SSCC aborts the whole conversion rather than
                        // being skipped, because its slot in the arrays is already reserved.
                        var ssccz = item.GetField("SSCC") as string;

                        if (string.IsNullOrEmpty(ssccz))
                        {
                            throw new MDLPConvertException(LR.Get("The box's SSCC is not set."));
                        }

                        docDetails.Items[ind] = ssccz;

                        docDetails.ItemsElementName[ind] = ItemsChoiceType29.sscc;
                        ind++;
                    }
                }

                // The limit is checked after filling, when ind equals coll. A count of 25000 or
                // more is rejected, so 24999 is the largest count accepted.
                if (ind > 24999)
                {
                    throw new MDLPConvertException(LR.Get("Exceeded the number of items to send to the MDLP."));
                }

                result.subject_id = val;
                result.counterparty_id = idSender;
                // Gives local time with its UTC offset appended, for example ending in +03:00. The
                // literal separators keep the output independent of culture settings.
                result.operation_date = docdate.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'sszzz");
                result.confirm_paused = flagAcceptMarks;
                result.order_details = docDetails;

                return result;
            }
            catch (MDLPConvertException ex)
            {
                Baloon.ShowError(ex.Message);
                Log.Write(LR.GetLog(ex.Message), ex);
                return null;
            }
            catch (Exception ex)
            {
                Log.Write(LR.GetLog("MDLPConvert.ConvertDocument error."), ex);
                return null;
            }
        }


        /// <summary>
        /// Конвертирует док (проактивация)
        /// </summary>
        /// <param name="doc">Документ</param>
        /// <returns>Конвертированный документ или null</returns>
        static receive_order ConvertDocumentToReceiveOrder(Document doc)
        {
            // This uses the same error scheme as the accept converter: MDLPConvertException is
            // shown and logged, anything else is only logged, and both give null.
            try
            {
                receive_order result = new receive_order();

                if (doc == null)
                {
                    throw new Exception(LR.Get("Document doc is null"));
                }

                var val = doc.GetField("ИдПользователя").ToString();
                if (string.IsNullOrEmpty(val))
                {
                    throw new MDLPConvertException(LR.Get("The user ID field is not set."));
                }
                var IdSender = doc.GetField("ИдОтправителя").ToString();
                if (string.IsNullOrEmpty(IdSender))
                {
                    throw new MDLPConvertException(LR.Get("The sender ID field is not set."));
                }
                var docNumber = doc.GetField("НомерДокумента").ToString();
                if (string.IsNullOrEmpty(docNumber))
                {
                    throw new MDLPConvertException(LR.Get("The type document number field is omitted."));
                }
                // The document date is passed on as whatever text ToString gives for the stored
                // value, with no date formatting.
                var docDate = doc.GetField("ДатаДокумента").ToString();
                if (string.IsNullOrEmpty(docDate))
                {
                    throw new MDLPConvertException(LR.Get("The document date field is not set."));
                }

                // ToDecimal yields 0 for a missing or non-numeric value, and the int cast drops
                // the fraction. So null, "abc" or 0.7 all end up as 0 and are rejected, while 3.9
                // passes as 3.
                var typeOfOperations = (int)ToDecimal(doc.GetField("ТипОперации")); 
                if (typeOfOperations == 0)
                {
                    throw new MDLPConvertException(LR.Get("The operation type field is omitted."));
                }
                var financingSource = (int)ToDecimal(doc.GetField("ИсточникФинансирования"));
                if (financingSource == 0)
                {
                    throw new MDLPConvertException(LR.Get("The funding source field is omitted."));
                }
                var contract = (int)ToDecimal(doc.GetField("ТипДоговора"));
                if (contract == 0)
                {
                    throw new MDLPConvertException(LR.Get("The contract type field is not set."));
                }

                result.subject_id = val;
                result.shipper_id = IdSender;
                // The operation date is the moment of conversion, not a document field.
                result.operation_date = DateTime.Now; 
                result.doc_num = docNumber;
                result.doc_date = docDate;
                result.receive_type = typeOfOperations;
                result.source = financingSource;
                result.contract_type = contract;

                // Lines without an SSCC are sent one by one by SGTIN. Unlike in the accept
                // converter, a line here that lacks an SGTIN is an error rather than being
                // filtered out.
                var grouplines = from Alnotor.Warehouse.DocumentItem docItem
                                 in doc.CurrentItems
                                 where string.IsNullOrEmpty(docItem.SSCC)
                                 select docItem;

                receive_orderUnion[] docLines, pallets;

                // num accumulates the total across both groups, and i is the write position in
                // whichever array is being filled.
                int NumCollRows = grouplines.Count(), num = 0, i=0;
                if (NumCollRows > 0)
                {
                    docLines = new receive_orderUnion[NumCollRows];

                    foreach (Alnotor.Warehouse.DocumentItem docItem in grouplines)
                    {
                        var price = ToDecimal(docItem.GetField("Цена"));
                        // A zero price stops the conversion; this also covers a missing or
                        // unreadable price.
                        if(price == decimal.Zero)
                        {
                            throw new MDLPConvertException(LR.Get("The price of the position is not set."));
                        }

                        var row = new receive_orderUnion();
                        row.cost = price;

                        var sgtin = docItem.GetField("SGTIN") as string;
                        if(string.IsNullOrEmpty(sgtin))
                        {
                            throw new MDLPConvertException(LR.Get("The SGTIN number is not set."));
                        }
                        row.Item = sgtin; 

                        // VAT is not checked, and a missing value becomes 0.
                        decimal sumNDS = ToDecimal(docItem.GetField("СуммаНДС"));
                        row.vat_value = sumNDS;

                        docLines[i] = row;
                        i++;
                    }
                    num = NumCollRows;
                }
                else
                    docLines = null;

                // Each package row becomes one entry whose Item is an sscc detail object instead
                // of an SGTIN string. Price and SSCC are required, and VAT defaults to 0.
                var dtrans = doc.Tables.FindByName("ТранспортныеУпаковки")?.Rows;
                NumCollRows = dtrans == null ? 0 : dtrans.Count; 
                if (NumCollRows > 0)
                {
                    pallets = new receive_orderUnion[NumCollRows];
                    i = 0;
                    foreach (Row item in dtrans)
                    {
                        var price = ToDecimal(item.GetField("Цена"));
                        if (price == decimal.Zero)
                        {
                            throw new MDLPConvertException(LR.Get("The price of the position is not set."));
                        }

                        var ssccz = item.GetField("SSCC") as string;

                        if (string.IsNullOrEmpty(ssccz))
                        {
                            throw new MDLPConvertException(LR.Get("The box's SSCC is not set."));
                        }

                        var row = new receive_orderUnion();
                        row.cost = price;

                        var sgtin = new receive_orderUnionSscc_detail();
                        sgtin.sscc = ssccz;

                        row.Item = sgtin;

                        decimal sumNDS = ToDecimal(item.GetField("СуммаНДС"));
                        row.vat_value = sumNDS;

                        pallets[i] = row;
                        i++;
                    }
                    num += NumCollRows;
                }
                else
                    pallets = null;

                // The total must be at least 1 and at most 25000 entries.
                if (num == 0)
                {
                    throw new MDLPConvertException(LR.Get("There are no items to send to the MDLP."));
                }

                if (num > 25000)
                {
                    throw new MDLPConvertException(LR.Get("Exceeded the number of items to send to the MDLP."));
                }

                // Loose lines go first and packages follow. With 3 lines and 2 packages, the lines
                // fill indices 0-2 and the packages fill 3-4.
                result.order_details = new receive_orderUnion[num];
                if (docLines != null && pallets != null)
                {
                    docLines.CopyTo(result.order_details, 0);
                    pallets.CopyTo(result.order_details, docLines.Length);
                }
                else if (docLines != null)
                    docLines.CopyTo(result.order_details, 0);
                else if (pallets != null)
                    pallets.CopyTo(result.order_details, 0);

                return result;
            }
            catch (MDLPConvertException ex)
            {
                Baloon.ShowError(ex.Message);
                Log.Write(LR.GetLog(ex.Message), ex);
                return null;
            }
            catch (Exception ex)
            {
                Log.Write(LR.GetLog("MDLPConvert.ConvertDocument error."), ex);
                return null;
            }
        }

        /// <summary>
        /// This lenient conversion is used by the receive converter. Null gives 0, and any
        /// exception from Convert.ToDecimal is swallowed and gives 0, so callers treat 0 as "not
        /// set".
        /// </summary>
        private static decimal ToDecimal(object v)
        {
            decimal toDecimal = default(decimal);
            if (v == null)
                return toDecimal;

            try
            {
                toDecimal = Convert.ToDecimal(v);
                return toDecimal;
            }
            catch
            {
                return 0M;
            }
        }
    }
}
