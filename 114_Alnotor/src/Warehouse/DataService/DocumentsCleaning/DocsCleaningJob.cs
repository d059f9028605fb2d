/*
 * Removes stored documents picked out by a set of string settings. CleanDocs reads each setting
 * through TryGetParams. It turns semicolon lists into user, warehouse and type-name lists, and
 * "true"/"false" texts into optional flags. It then narrows the DocumentStorage result for an age
 * limit step by step: finished state, then the optional flags, then nested loops over users,
 * warehouses and type names. Each surviving set goes to CleanDocsCollection. A null or empty
 * result at a flag stage ends the run, while inside the loops it only skips that user, warehouse
 * or type.
 */
namespace Alnotor.Warehouse.DataService.DocumentsCleaning
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Задача очистки документов.
    /// </summary>
    public class DocsCleaningJob
    {
        /// <summary>
        /// A null dictionary and a missing key both give an empty string, so each caller needs one
        /// IsNullOrEmpty check to fall back to its default. A key stored with a null value comes
        /// back as null and is caught by the same check.
        /// </summary>
        private static string TryGetParams(Dictionary<string, string> parameters, string nameParameter)
        {
            string returnValue = string.Empty; ;
            if (parameters != null && parameters.ContainsKey(nameParameter))
            {
                returnValue = parameters[nameParameter];
            }
            return returnValue;
        }

        /// <summary>
        /// With parameters null or holding none of the keys, every default applies: all documents
        /// that pass the 7-minute age lookup and the finished filter are removed, with no further
        /// filter.
        /// </summary>
        private static void CleanDocs(Dictionary<string, string> parameters)
        {
            var docTypes = new List<string>();
            var docTypesString = TryGetParams(parameters, "CleanDocTypes");
            if (!String.IsNullOrEmpty(docTypesString))
            {
                // Empty pieces are dropped, so "A;;B;" gives the two names A and B. Names are kept
                // as written, without trimming, so " A" and "A" differ, and a repeated name is
                // filtered twice.
                var arrayString = docTypesString.Split(new[] { ';' });
                if (arrayString != null && arrayString.Length > 0)
                {
                    foreach (var docType in arrayString)
                    {
                        if (!string.IsNullOrEmpty(docType))
                        {
                            docTypes.Add(docType);
                        }
                    }
                }
            }
            var warehouses = new List<string>();
            var wareHousesString = TryGetParams(parameters, "CleanDocWarehouses");
            if (!String.IsNullOrEmpty(wareHousesString))
            {
                // Parsed like the type list; an empty list leaves warehouses unfiltered rather
                // than matching nothing.
                var arrayString = wareHousesString.Split(new[] { ';' });
                if (arrayString != null && arrayString.Length > 0)
                {
                    foreach (var wh in arrayString)
                    {
                        if (!string.IsNullOrEmpty(wh))
                        {
                            warehouses.Add(wh);
                        }
                    }
                }
            }
            var users = new List<string>();
            var usersString = TryGetParams(parameters, "CleanDocUsers");
            if (!String.IsNullOrEmpty(usersString))
            {
                // Same parsing again for user ids.
                var arrayString = usersString.Split(new[] { ';' });
                if (arrayString != null && arrayString.Length > 0)
                {
                    foreach (var user in arrayString)
                    {
                        if (!string.IsNullOrEmpty(user))
                        {
                            users.Add(user);
                        }
                    }
                }
            }
            // Tri-state flag: "true" or "false" in any letter case (invariant culture) sets it. A
            // missing value or any other text, such as "yes" or "1", leaves it null, and null
            // later skips that filter instead of meaning false.
            bool? distByBC = null;
            var distributedByBarcode = TryGetParams(parameters, "CleanDocDistributedByBarcode");
            if (!String.IsNullOrEmpty(distributedByBarcode))
            {
                if (String.Compare(distributedByBarcode, "true", true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                {
                    distByBC = true;
                }
                else if (String.Compare(distributedByBarcode, "false", true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                {
                    distByBC = false;
                }
            }
            // Same tri-state parsing; null means server hosting is not checked.
            bool? isserverHosted = null;
            var serverhosted = TryGetParams(parameters, "CleanDocServerHosted");
            if (!String.IsNullOrEmpty(serverhosted))
            {
                if (String.Compare(serverhosted, "true", true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                {
                    isserverHosted = true;
                }
                else if (String.Compare(serverhosted, "false", true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                {
                    isserverHosted = false;
                }
            }
            // Same tri-state parsing for the modified filter.
            bool? isModified = null;
            var modified = TryGetParams(parameters, "CleanDocModified");
            if (!String.IsNullOrEmpty(modified))
            {
                if (String.Compare(modified, "true", true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                {
                    isModified = true;
                }
                else if (String.Compare(modified, "false", true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                {
                    isModified = false;
                }
            }
            // Same tri-state parsing for the in-process filter.
            bool? isInProcess = null;
            var inprocess = TryGetParams(parameters, "CleanDocInProcess");
            if (!String.IsNullOrEmpty(inprocess))
            {
                if (String.Compare(inprocess, "true", true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                {
                    isInProcess = true;
                }
                else if (String.Compare(inprocess, "false", true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                {
                    isInProcess = false;
                }
            }
            // Unlike the other flags, this one is never skipped: it defaults to true and only
            // "false" (any case) changes it, so "no" or "0" still selects finished documents.
            bool isFinished = true;
            var finished = TryGetParams(parameters, "CleanDocFinished");
            if (!String.IsNullOrEmpty(finished))
            {
                if (String.Compare(finished, "false", true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                {
                    isFinished = false;
                }
            }
            // The age limit defaults to 7 minutes and the setting is whole minutes. "30" gives 30
            // minutes, "1.5" or "abc" fails TryParse and keeps the default, and zero or negative
            // numbers are taken as given.
            var timeLimit = TimeSpan.FromMinutes(7);
            var usedPeriod = TryGetParams(parameters, "CleanDocObsolescencePeriod");
            if (!String.IsNullOrEmpty(usedPeriod))
            {
                var minute = -1;
                if (Int32.TryParse(usedPeriod, out minute))
                {
                    timeLimit = TimeSpan.FromMinutes(minute);
                }
            }
            // Filters run in a fixed order on ever smaller collections: age, finished, in-process,
            // modified, server-hosted, barcode distribution. Each result is checked for null or
            // zero count before the next step.
            var docs = DocumentStorage.Documents.FindByObsolescencePeriod(timeLimit);
            if (docs != null && docs.Count > 0)
            {
                var docs2 = docs.FindByFinished(isFinished);
                if (docs2 != null && docs2.Count > 0)
                {
                    if (isInProcess.HasValue)
                    {
                        docs2 = docs2.FindByInProcess(isInProcess.Value);
                    }
                    if (docs2 != null && docs2.Count > 0)
                    {
                        if (isModified.HasValue)
                        {
                            docs2 = docs2.FindByModified(isModified.Value);
                        }
                        if (docs2 != null && docs2.Count > 0)
                        {
                            if (isserverHosted.HasValue)
                            {
                                docs2 = docs2.FindByServerHosted(isserverHosted.Value);
                            }
                            if (docs2 != null && docs2.Count > 0)
                            {
                                if (distByBC.HasValue)
                                {
                                    docs2 = docs2.FindByDistributeByBarcode(distByBC.Value);
                                }
                                if (docs2 != null && docs2.Count > 0)
                                {
                                    // Users, then warehouses, then type names nest as loops, and
                                    // an empty list drops its level. For example, with users
                                    // empty, warehouses ["W1","W2"] and types ["T"], the W1
                                    // documents of type T are removed, then the W2 documents of
                                    // type T.
                                    if (users.Count > 0)
                                    {
                                        foreach (var user in users)
                                        {
                                            var docs3 = docs2.FindByUserId(user);
                                            if (docs3 != null && docs3.Count > 0)
                                            {
                                                if (warehouses.Count > 0)
                                                {
                                                    foreach (var wh in warehouses)
                                                    {
                                                        var docs4 = docs3.FindByWarehouseId(wh);
                                                        if (docs4 != null && docs4.Count > 0)
                                                        {
                                                            if (docTypes.Count > 0)
                                                            {
                                                                foreach (var type in docTypes)
                                                                {
                                                                    var docs5 = docs4.FindByDocumentTypeName(type);
                                                                    if (docs5 != null && docs5.Count > 0)
                                                                    {
                                                                        CleanDocsCollection(docs5);
                                                                    }
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // With no type list, the whole user-and-warehouse
                                                                // subset is removed.
                                                                CleanDocsCollection(docs4);
                                                            }
                                                        }
                                                    }
                                                }
                                                else if (docTypes.Count > 0)
                                                {
                                                    foreach (var type in docTypes)
                                                    {
                                                        var docs4 = docs3.FindByDocumentTypeName(type);
                                                        if (docs4 != null && docs4.Count > 0)
                                                        {
                                                            CleanDocsCollection(docs4);
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // With neither a warehouse nor a type list, every
                                                    // remaining document of this user is removed.
                                                    CleanDocsCollection(docs3);
                                                }
                                            }
                                        }
                                    }
                                    else if (warehouses.Count > 0)
                                    {
                                        foreach (var wh in warehouses)
                                        {
                                            var docs3 = docs2.FindByWarehouseId(wh);
                                            if (docs3 != null && docs3.Count > 0)
                                            {
                                                if (docTypes.Count > 0)
                                                {
                                                    foreach (var type in docTypes)
                                                    {
                                                        var docs4 = docs3.FindByDocumentTypeName(type);
                                                        if (docs4 != null && docs4.Count > 0)
                                                        {
                                                            CleanDocsCollection(docs4);
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // With no type list, every remaining document of
                                                    // this warehouse is removed.
                                                    CleanDocsCollection(docs3);
                                                }
                                            }
                                        }
                                    }
                                    else if (docTypes.Count > 0)
                                    {
                                        foreach (var type in docTypes)
                                        {
                                            var docs4 = docs2.FindByDocumentTypeName(type);
                                            if (docs4 != null && docs4.Count > 0)
                                            {
                                                CleanDocsCollection(docs4);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // With no list given at all, the whole flag-filtered
                                        // collection is removed.
                                        CleanDocsCollection(docs2);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies docs into a separate list first and removes only afterwards, so RemoveDocument is
        /// never called while docs itself is being enumerated.
        /// </summary>
        private static void CleanDocsCollection(DocumentCollection docs)
        {
            var clonedCollection = new List<Document>();
            foreach (Document doc in docs)
            {
                clonedCollection.Add(doc);
            }

            foreach (var doc in clonedCollection)
            {
                // Documents are removed one at a time with their own Id. Nothing here catches, so
                // one throwing call stops the removals that remain.
                DataStorage.RemoveDocument(doc, doc.Id, true);
            }
        }
    }
}
