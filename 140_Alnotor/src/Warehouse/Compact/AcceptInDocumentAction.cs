/*
 * Adds the scanned product, or only the scanned cell or pallet, to the session's current document
 * as a line, checking it against the document's declared lines. Begin reads the selected product
 * and the first and second storages from the session, then takes one of two paths. For a
 * server-hosted document it sends these in a request and retries on failure. Otherwise it filters
 * the declared lines, checks the quantity in units, builds the new lines and commits each under a
 * change monitor. All exits go through the OnFinished overloads, and the ActionEventArgs override
 * can turn any finish into a document-finish when every declared line is filled.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;
using Alnotor.Parsing;
using Alnotor.CompactForms;
using Alnotor;
using Formatter = Alnotor.CompactForms.Formatter;
using MessageBox = Alnotor.CompactForms.MessageBox;
using Alnotor.Warehouse;
using Alnotor.Licensing;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// An action whose public properties set how strictly a scan is checked against the document
	/// and where the flow goes on each kind of failure.
	/// </summary>
	public class AcceptInDocumentAction : Action
	{
		#region IAction Members

        /// <summary>
        /// When true, the local path rejects products missing from the filtered declared lines and
        /// quantities above the declared amount; it also controls whether the two error messages
        /// are prepared at all.
        /// </summary>
        bool checkQuantity = true;
        /// <summary>
        /// Both message texts are templates; Begin expands them through Session.ProcessTemplate
        /// before they are shown.
        /// </summary>
        string errorQuantityMessage = LR.Get("Error. The quantity of the product is more than the document allows.");
        string noProductInDocumentMessage = LR.Get("Error. This product is not included in the document.");
        bool ignoreFieldsInDocument = false;
        /// <summary>
        /// Field names used when filtering declared lines by storage and product attributes, both
        /// in the storage-only path and the multiline commit.
        /// </summary>
        StringCollection comparingFieldNames = new StringCollection();
        /// <summary>
        /// Passed to every commit call to decide which existing current lines count as equal when
        /// combineEqualCurrentItems is set.
        /// </summary>
        StringCollection comparingFieldNamesForCurrentItems = new StringCollection();
        bool combineEqualCurrentItems = false;
        /// <summary>
        /// When true, the scan is committed only among the current lines: declared-line filtering
        /// and the quantity check are skipped.
        /// </summary>
        public bool onlyInCurrentItems = false;

        /// <summary>
        /// Direction names handed to OnFinished when the quantity or product check fails; empty by
        /// default.
        /// </summary>
        string quantityErrorDirection = "";
        string noProductErrorDirection = "";
        bool checkDocumentInfill = true;
        /// <summary>
        /// Optional expression that selects the declared lines. Locally each line is tested with
        /// it; on the server path it is first evaluated against a placeholder item.
        /// </summary>
        string declaredExpression = "";

        public override bool NeedForceDataTransactionCommit
        {
            // Always true for this action, whatever the document or path.
            get { return true; }
        }

		public override void Begin()
		{
			// The base Begin runs before any session data is read.
			base.Begin();

            try
            {
                if (Session.Document == null)
                    throw new Exception(LR.Get("The document is not selected in the session, and the action cannot work."));

                // Runs before any line is built, so a document already at its line limit stops
                // here, before the server request or the local commit.
                MainApp.VerifyMaxDocumentLineCount(Session.Document);

                // Only the multiline packing branch fills this collection; the other local
                // branches commit directly and return.
                DocumentItemCollection createdItems = new DocumentItemCollection();
                Document doc = Session.Document;
                PackedProduct packed = Session[SessionKeys.SelectedProduct] as PackedProduct;

                string storageId = "";
                string storageBarCode = "";
                // A cell supplies both its Id and Barcode. A pallet supplies only its barcode,
                // used as the storage id, and the barcode field stays empty.
                Cell storageAsCell = Session[SessionKeys.FirstStorage] as Cell;
                if (storageAsCell != null)
                {
                    storageId = storageAsCell.Id;
                    storageBarCode = storageAsCell.Barcode;
                }
                else
                {
                    Pallet storageAsPallet = Session[SessionKeys.FirstStorage] as Pallet;
                    if (storageAsPallet != null)
                    {
                        storageId = storageAsPallet.Barcode;
                    }
                }

                string storageId2 = "";
                string storageBarCode2 = "";
                Cell storageAsCell2 = Session[SessionKeys.SecondStorage] as Cell;
                if (storageAsCell2 != null)
                {
                    storageId2 = storageAsCell2.Id;
                    storageBarCode2 = storageAsCell2.Barcode;
                }
                else
                {
                    Pallet storageAsPallet2 = Session[SessionKeys.SecondStorage] as Pallet;
                    if (storageAsPallet2 != null)
                    {
                        storageId2 = storageAsPallet2.Barcode;
                    }
                }

                // An SSCC pallet is optional; when present its barcode is copied to the request or
                // to the storage-only line.
                Pallet ssccPallet = Session[SessionKeys.SSCCPallet] as Pallet;

                Alnotor.CompactForms.TextBlock noprodmessage = null;
                Alnotor.CompactForms.TextBlock quantitymessage = null;

                // Messages are expanded only when quantity checking is on; otherwise both stay
                // null, and those nulls are what reach Baloon.ShowError.
                if (checkQuantity)
                {
                    noprodmessage = Session.ProcessTemplate(noProductInDocumentMessage);
                    quantitymessage = Session.ProcessTemplate(errorQuantityMessage);
                }

                if (doc.ServerHosted)
                {
                    // На сервере

                    #region При демо-режиме сборки - о непродлённой лицензии предупреждать периодически рандомно
                    if (Formatter.IsServerHostedDemo)
                    {
                        // The static Random is created lazily on first use and seeded with the
                        // current second. Next(1, 5) returns 1 to 4, so about one demo-mode scan
                        // in four shows the warning.
                        if (serverHostedDemoRand == null)
                        {
                            serverHostedDemoRand = new Random(DateTime.Now.Second);
                        }
                        if (serverHostedDemoRand.Next(1, 5) == 3)
                        {
                            Alnotor.CompactForms.MessageBox.Show(LR.Get("The license for collective work is not found! The work is done in demo mode!"));
                        }
                    }
                    #endregion

                    // Request arguments for the server call; the action passes itself as
                    // SourceAction along with the document id, the packed product and both
                    // storages.
                    InvokeArgs parameters = new InvokeArgs();
                    parameters["DocumentId"] = doc.Id;
                    parameters["AcceptData"] = packed;
                    parameters["FirstStorage"] = storageId;
                    parameters["FirstStorageBarcode"] = storageBarCode;
                    parameters["SecondStorage"] = storageId2;
                    parameters["SecondStorageBarcode"] = storageBarCode2;
                    parameters["SourceAction"] = this;
                    if (ssccPallet != null)
                        parameters["SSCC"] = ssccPallet.Barcode;

                    if (!string.IsNullOrEmpty(this.declaredExpression))
                    {
                        // Trim removes whitespace, then every leading '{' and trailing '}'. So "{
                        // X }" becomes " X " before compiling.
                        string expr = this.declaredExpression.Trim().TrimStart(new char[] { '{' }).TrimEnd(new char[] { '}' });
                        bool hasPrevItem = false;
                        // Records whether Item existed so the finally block can restore it or
                        // remove it, leaving the session as it was even when evaluation throws.
                        if (Session.Contains("Item"))
                            hasPrevItem = true;
                        object prevItem = Session["Item"];
                        try
                        {
                            // эмулируем *существование* указанного товара в документе
                            // чтобы выражения вида «{ FindLines( "Данные.{Item.FirstStorageId}" ).Count == 0 }» работали
                            Session["Item"] = new ServerMathItem();
                            ServerHybridMath math = new ServerHybridMath();
                            object calculated = CompiledExpression.Compile(expr).Evaluate(Session, CompiledExpression.DefaultGlobalScope, math);
                            // If the expression evaluates to the placeholder item, its string form
                            // is sent. Any other result sends the stripped expression text, so the
                            // server evaluates it itself.
                            if (calculated is ServerMathItem)
                            {
                                parameters["DeclaredExpression"] = calculated.ToString();
                            }
                            else
                            {
                                parameters["DeclaredExpression"] = expr;
                            }
                        }
                        catch
                        {
                            throw;
                        }
                        finally
                        {
                            if (hasPrevItem)
                                Session["Item"] = prevItem;
                            else
                                Session.Remove("Item");
                        }
                    }

                    // Loops only while the operator chooses to retry; every other outcome ends the
                    // action and returns.
                    while (true)
                    {
                        InvokeResult calledResult = DataExchanging.SHAcceptInDocument(parameters);

                        // A null result is treated as a connection failure, not as a server
                        // answer.
                        if (calledResult == null)
                        {
                            // Обработка ошибки соединения
                            AudioPlayer.PlayError();
                            DialogResult answer = AskToRepeatRequest(LR.Get("Failed to make a line hold. There may be no connection to the server. Try again?"));
                            if (answer == DialogResult.Yes)
                            {
                                continue;
                            }
                            else // (answer == DialogResult.No)
                            {
                                OnFinished(new ActionEventArgs("", ApplicationState.InternalError));
                                return;
                            }
                        }

                        // The server can report the document as filled, which ends the action with
                        // DocumentFinish before the result is examined.
                        if ((calledResult["CheckDocumentInfill"] != null) && (bool)calledResult["CheckDocumentInfill"])
                        {
                            OnFinished(new ActionEventArgs("", ApplicationState.DocumentFinish));
                            return;
                        }
                        // An empty result means success. Every named field returned by the server
                        // is copied into the session before finishing, and unnamed fields are
                        // skipped.
                        if (calledResult.Result == null || calledResult.Result.ToString() == "")
                        {
                            IExpandable calledResultEhp = calledResult;
                            foreach (FieldValue fv in calledResultEhp.Fields)
                            {
                                if (fv.FieldName != "")
                                {
                                    Session[fv.FieldName] = fv.Value;
                                }
                            }
                            OnFinished();
                            return;
                        }
                        else if (calledResult.Result.ToString() == "ProductNotFound")
                        {
                            Baloon.ShowError(noprodmessage, Session);
                            OnFinished(noProductErrorDirection);
                            return;
                        }
                        else if (calledResult.Result.ToString() == "QuantityError")
                        {
                            Baloon.ShowError(quantitymessage, Session);
                            OnFinished(quantityErrorDirection);
                            return;
                        }
                        else
                        {
                            // Обработка ошибки вызова скрипта на сервере
                            AudioPlayer.PlayError();
                            DialogResult answer = AskToRepeatRequest(LR.Get("Failed to make a line hold due to an error performing the operation on the server. Try again?"));
                            if (answer == DialogResult.Yes)
                            {
                                continue;
                            }
                            else // (answer == DialogResult.No)
                            {
                                OnFinished(new ActionEventArgs("", ApplicationState.InternalError));
                                return;
                            }
                        }
                    }
                }
                else
                {
                    // Локальная сборка

                    DocumentItemCollection content = null;
                    if (!string.IsNullOrEmpty(this.OverrideDeclared))
                    { // возможность проверять сканируемые товары/коробки не по полной заявленной номенклатуре, а по позиции, выбранной оператором в строчном режиме
                        // The override value may be a single DocumentItem, which is wrapped into a
                        // one-line collection, or a DocumentItemCollection. Any other type, or
                        // null, leaves content null, so the document's full declared list is used.
                        object overrided = Session.FindTemplateValue(this.OverrideDeclared, true);
                        if (overrided != null)
                        {
                            DocumentItem itemOverrided = overrided as DocumentItem;
                            if (itemOverrided != null)
                            {
                                content = new DocumentItemCollection();
                                content.Add(itemOverrided);
                            }
                            else
                            {
                                content = overrided as DocumentItemCollection;
                            }
                        }
                    }
                    if (content == null)
                        content = doc.DeclaredItems;

                    // With no product the action can still record a storage-only line, but only
                    // when at least one of the two storages was resolved.
                    if (packed == null)
                    { // Если товар не выбран, обрабатываем только хранилища
                        if (string.IsNullOrEmpty(storageId) && string.IsNullOrEmpty(storageId2))
                        {
                            Baloon.ShowError(LR.Get("No data is selected to be entered in the document. The product, cell, or pallet must be selected."));
                            OnFinished(noProductErrorDirection);
                            return;
                        }

                        DocumentItem addedDi = null;
                        // The storage check runs only against declared lines; onlyInCurrentItems
                        // skips it entirely.
                        if (checkQuantity && !onlyInCurrentItems)
                        {
                            if (content.Count == 0)
                            {
                                Baloon.ShowError(noprodmessage, Session);
                                OnFinished(noProductErrorDirection);
                                return;
                            }
                            else
                            {
                                bool processed = false;
                                // Lines are filtered with a null product by document type, both
                                // storages and comparingFieldNames. The first match whose current
                                // quantity already reaches its declared quantity is chosen.
                                foreach (DocumentItem di in content.EnumerateWithFilter(null, this.DocumentType, storageId, storageId2, comparingFieldNames))
                                {
                                    processed = true;
                                    if (di.CurrentQuantity >= di.DeclaredQuantity)
                                    {
                                        addedDi = di;
                                        break;
                                    }
                                }
                                // Three outcomes. No filtered line means the product is missing.
                                // Matches with none reaching their declared quantity mean a
                                // quantity error. Otherwise addedDi is set.
                                if (!processed)
                                {
                                    Baloon.ShowError(noprodmessage, Session);
                                    OnFinished(noProductErrorDirection);
                                    return;
                                }
                                if (addedDi == null)
                                {
                                    Baloon.ShowError(quantitymessage, Session);
                                    OnFinished(quantityErrorDirection);
                                    return;
                                }
                            }
                        }


                        // A storage-only line always carries quantity 1 and the resolved storage
                        // ids and barcodes.
                        DocumentItem di2 = new DocumentItem();
                        di2.FirstStorageId = storageId;
                        di2.FirstStorageBarcode = storageBarCode;
                        di2.SecondStorageId = storageId2;
                        di2.SecondStorageBarcode = storageBarCode2;
                        di2.CurrentQuantity = 1;
                        if (ssccPallet != null)
                            di2.SSCC = ssccPallet.Barcode;
                        // Line changes are captured between monitor creation and
                        // CreateChangeObjectFromSession, so every commit must stay inside this
                        // using block for its change to be saved.
                        using (DocumentLinesChangeMonitor changeMonitor = new DocumentLinesChangeMonitor(doc))
                        {
                            if (this.onlyInCurrentItems)
                            {
                                doc.CommitItemOnlyInCurrentItems(di2, combineEqualCurrentItems, comparingFieldNamesForCurrentItems, this.Session);
                            }
                            else
                            {
                                DocumentItemCollection declaredLines = new DocumentItemCollection();
                                // With checking on, the line picked above is reused. With checking
                                // off, the same filter and condition are run again here, and the
                                // list may end up empty.
                                if (addedDi != null)
                                {
                                    declaredLines.Add(addedDi);
                                }
                                else
                                {
                                    foreach (DocumentItem di in content.EnumerateWithFilter(null, this.DocumentType, storageId, storageId2, comparingFieldNames))
                                    {
                                        if (di.CurrentQuantity >= di.DeclaredQuantity)
                                        {
                                            declaredLines.Add(di);
                                            break;
                                        }
                                    }
                                }
                                doc.CommitItem(di2, declaredLines, null, true, combineEqualCurrentItems, comparingFieldNamesForCurrentItems, this.Session);
                            }

                            DocumentLinesChange linesChanged = changeMonitor.CreateChangeObjectFromSession();
                            ChangesTrackingManager.SaveForDocument(doc, linesChanged);
                        }
                        doc.Modified = true;
                        // Marking the document modified and persisting new products follows every
                        // successful local commit.
                        this.Session.PersistNewProducts();

                        OnFinished();
                        return;
                    }

                    if (!onlyInCurrentItems)
                    {
                        // Narrows declared lines to this product. The declared expression takes
                        // priority over field comparison, and ignoreFieldsInDocument skips field
                        // filtering but not the product filter.
                        content = content.FindByProductId(packed.Product.Id);
                        if (!string.IsNullOrEmpty(this.declaredExpression))
                        {
                            content = FilterDeclaredLinesByTemplate(content, this.declaredExpression);
                        }
                        else if (!this.ignoreFieldsInDocument)
                        {
                            content = AdvancedOps.FilterLines(packed, content, this.DocumentType, storageId, storageId2, this.ComparingFieldNames);
                        }
                    }
                    else
                    {
                        // Content is null in this mode; the quantity check below and the commit
                        // calls that take content are skipped, so it is never dereferenced.
                        content = null;
                    }


                    if (checkQuantity && !onlyInCurrentItems)
                    {
                        if (content.Count == 0)
                        {
                            Baloon.ShowError(noprodmessage, Session);
                            OnFinished(noProductErrorDirection);
                            return;

                        }
                        else
                        {
                            // Both totals are in base units for this product over the filtered
                            // lines.
                            decimal maxDeclaredQuantity = content.GetDeclaredQuantityInUnits(packed.Product);
                            decimal recentCurrentQuantity = content.GetCurrentQuantityInUnits(packed.Product);
                            decimal newCurrentQuantity = recentCurrentQuantity;
                            // Quantities in several packings are summed in units. For example, 6
                            // units already current plus 2 packs of 3 units gives 12; against 10
                            // declared the difference is 2, and 12 > 10 fails the check.
                            if (packed.Quantities.Count > 0)
                            {
                                foreach (QuantityItem qi in packed.Quantities)
                                    newCurrentQuantity += (qi.Quantity * qi.Packing.UnitsQuantity);
                            }
                            else
                            {
                                newCurrentQuantity += (packed.Quantity * packed.Packing.UnitsQuantity);
                            }
                            decimal difference = newCurrentQuantity - maxDeclaredQuantity;
                            // The difference and both totals are written to the session before the
                            // comparison, so they are available to templates whichever way the
                            // check goes.
                            Session["LastDifference"] = difference;
                            Session["LastSummaryCurrent"] = recentCurrentQuantity;
                            Session["LastSummaryDeclared"] = maxDeclaredQuantity;
                            // Only the new total is rounded before the comparison; the declared
                            // maximum is compared as is.
                            if (AdvancedOps.Round(newCurrentQuantity) > maxDeclaredQuantity)
                            {

                                Baloon.ShowError(quantitymessage, Session);
                                OnFinished(quantityErrorDirection);
                                return;
                            }
                        }
                    }


                    if (packed.Quantities.Count > 0)
                    {
                        // A multiline quantity policy turns each packing quantity into its own
                        // line with that packing and quantity. These lines are committed later,
                        // one by one.
                        if (packed.Product.QuantityPolicy != null &&
                            packed.Product.QuantityPolicy.Multiline)
                        {
                            foreach (QuantityItem llqi in packed.Quantities)
                            {
                                DocumentItem di = DocumentItem.Create(packed, this.DocumentType);
                                di.FirstStorageId = storageId;
                                di.FirstStorageBarcode = storageBarCode;
                                di.SecondStorageId = storageId2;
                                di.SecondStorageBarcode = storageBarCode2;
                                di.PackingId = llqi.Packing.Id;
                                di.CurrentQuantity = llqi.Quantity;
                                createdItems.Add(di);
                            }
                        }
                        else
                        {
                            // Without a multiline policy, all packing quantities are converted
                            // into the base packing and summed into one line.
                            Packing basePacking = packed.Product.BasePacking;

                            DocumentItem di = DocumentItem.Create(packed, this.DocumentType);
                            di.PackingId = basePacking.Id;
                            di.FirstStorageId = storageId;
                            di.SecondStorageId = storageId2;
                            di.FirstStorageBarcode = storageBarCode;
                            di.SecondStorageBarcode = storageBarCode2;
                            decimal summaryInUnits = 0;
                            foreach (QuantityItem qi in packed.Quantities)
                            {
                                summaryInUnits += basePacking.ConvertFrom(qi.Quantity, qi.Packing);
                            }
                            di.CurrentQuantity = summaryInUnits;
                            using (DocumentLinesChangeMonitor changeMonitor = new DocumentLinesChangeMonitor(doc))
                            {
                                if (this.onlyInCurrentItems)
                                {
                                    doc.CommitItemOnlyInCurrentItems(di, combineEqualCurrentItems, comparingFieldNamesForCurrentItems, this.Session);
                                }
                                else
                                {
                                    doc.CommitItem(di, content, null, true, combineEqualCurrentItems, comparingFieldNamesForCurrentItems, this.Session);
                                }
                                
                                DocumentLinesChange linesChanged = changeMonitor.CreateChangeObjectFromSession();
                                ChangesTrackingManager.SaveForDocument(doc, linesChanged);
                            }
                            doc.Modified = true;
                            // Only this branch notifies the debugger of the document change.
                            if (MainApp.IsDebug)
                            {
                                MainApp.Debugger.OnDocumentChanged( doc );
                            }
                            this.Session.PersistNewProducts();

                            OnFinished();
                            return;
                        }
                    }
                    else
                    {
                        // With no per-packing quantities, the line takes its quantity from
                        // DocumentItem.Create using the packed product.
                        DocumentItem di = DocumentItem.Create(packed, this.DocumentType);
                        di.FirstStorageId = storageId;
                        di.SecondStorageId = storageId2;
                        di.FirstStorageBarcode = storageBarCode;
                        di.SecondStorageBarcode = storageBarCode2;
                        using (DocumentLinesChangeMonitor changeMonitor = new DocumentLinesChangeMonitor(doc))
                        {
                            if (this.onlyInCurrentItems)
                            {
                                doc.CommitItemOnlyInCurrentItems(di, combineEqualCurrentItems, comparingFieldNamesForCurrentItems, this.Session);
                            }
                            else
                            {
                                doc.CommitItem(di, content, null, true, combineEqualCurrentItems, comparingFieldNamesForCurrentItems, this.Session);
                            }
                            DocumentLinesChange linesChanged = changeMonitor.CreateChangeObjectFromSession();
                            ChangesTrackingManager.SaveForDocument(doc, linesChanged);
                        }
                        doc.Modified = true;
                        this.Session.PersistNewProducts();
                        OnFinished();
                        return;
                    }


                    // Only the multiline branch reaches this point; an empty quantity list there
                    // finishes without any commit.
                    if (createdItems.Count == 0)
                    {
                        OnFinished();
                        return;
                    }
                    
                    foreach (DocumentItem di in createdItems)
                    {
                        // Each created line gets its own change monitor and saved change. These
                        // commits pass null as declared lines, so matching uses
                        // comparingFieldNames and the ignoreFieldsInDocument flag instead.
                        using (DocumentLinesChangeMonitor changeMonitor = new DocumentLinesChangeMonitor(doc))
                        {
                            if (this.onlyInCurrentItems)
                            {
                                doc.CommitItemOnlyInCurrentItems(di, combineEqualCurrentItems, comparingFieldNamesForCurrentItems, this.Session);
                            }
                            else
                            {
                                doc.CommitItem(di, null, comparingFieldNames, this.ignoreFieldsInDocument, combineEqualCurrentItems, comparingFieldNamesForCurrentItems, this.Session);
                            }
                            DocumentLinesChange linesChanged = changeMonitor.CreateChangeObjectFromSession();
                            ChangesTrackingManager.SaveForDocument(doc, linesChanged);
                        }
                    }                    
                    this.Session.Document.Modified = true;
                    this.Session.PersistNewProducts();
                    OnFinished();
                }

            }
            catch (SupportUntilLicensingException suleEx)
            {
                MainApp.ProcessDocumentLicenseException(suleEx);
                OnFinishedByLicenseError();
            }
            catch (LicensingException leEx)
            {
                MainApp.ProcessDocumentLicenseException(leEx);
                OnFinishedByLicenseError();
            }

		}

        /// <summary>
        /// Yes/No dialog with Yes as default; Yes makes the request loop run again.
        /// </summary>
        private DialogResult AskToRepeatRequest(string message)
        {
            return MessageBox.Show(message, LR.Get("Error"), MessageBoxButtons.YesNo, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Returns the lines for which the template yields boolean true. Items holds the whole
        /// collection and Item the line being tested, both set on an ActionSessionTemp wrapping the
        /// session. A null result throws, and any non-boolean result drops the line.
        /// </summary>
        private DocumentItemCollection FilterDeclaredLinesByTemplate(DocumentItemCollection items, string template)
        {
            DocumentItemCollection result = new DocumentItemCollection();
            ActionSessionTemp ast = new ActionSessionTemp(this.Session, new string[] { "Items", "Item" });

            ast.SetVariableValue("Items", items);
            foreach (DocumentItem di in items)
            {
                ast.SetVariableValue("Item", di);
                object expressionResult = SessionHelper.EvaluateExpression(template, ast);
                if (expressionResult == null)
                    throw new Exception(string.Format(LR.Get("The expression {0} returns null. True or false is expected."), template));
                if (expressionResult is bool && ((bool)expressionResult).Equals(true))
                    result.Add(di);
            }
            return result;
        }

        /// <summary>
        /// Always false for server-hosted documents. Otherwise true only when no declared line has
        /// a declared quantity above its current quantity, so an empty declared list also counts as
        /// finished.
        /// </summary>
        private bool CheckDocumentFinished()
        {
            if (Session.Document.ServerHosted)
                return false;
            DocumentItemCollection content = Session.Document.DeclaredItems;
            foreach (DocumentItem di in content)
            {
                if (di.DeclaredQuantity > di.CurrentQuantity)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Shared by all instances, so the demo warning sequence continues across actions.
        /// </summary>
        private static Random serverHostedDemoRand = null;

        /// <summary>
        /// Clears ErrorMessage in the session before the base finish, so a successful scan leaves
        /// no earlier error text behind.
        /// </summary>
        public void OnFinished()
        {
            Session["ErrorMessage"] = "";
            base.OnFinished();
        }

        /// <summary>
        /// When infill checking is on and the document is complete, the document is flagged
        /// Finished and the passed args are replaced with DocumentFinish. This includes
        /// InternalError or Interrupted args that reach this override.
        /// </summary>
        protected override void OnFinished(ActionEventArgs ea)
        {
            if (checkDocumentInfill)
            {
                if (CheckDocumentFinished())
                {
                    Session.Document.Finished = true;
                    ea = new ActionEventArgs("", ApplicationState.DocumentFinish);
                }
            }
            base.OnFinished(ea);
        }

        /// <summary>
        /// Used by both licensing catch blocks to end the action as Interrupted, which still passes
        /// through the document-finish check above.
        /// </summary>
        protected void OnFinishedByLicenseError()
        {
            ActionEventArgs ea = new ActionEventArgs("", ApplicationState.Interrupted);
            OnFinished(ea);
        }

        /// <summary>
        /// The action holds no resources of its own to release.
        /// </summary>
        protected override void DisposeInternalResources()
        {
        }

        #endregion


        public bool CheckQuantity
        {
            get { return checkQuantity; }
            set { checkQuantity = value; }
        }

        public string ErrorQuantityMessage
        {
            get { return errorQuantityMessage; }
            set { errorQuantityMessage = value; }
        }

        public string NoProductInDocumentMessage
        {
            get { return noProductInDocumentMessage; }
            set { noProductInDocumentMessage = value; }
        }

        public bool IgnoreFieldsInDocument
        {
            get { return ignoreFieldsInDocument; }
            set { ignoreFieldsInDocument = value; }
        }

        /// <summary>
        /// Getter only: callers change the contents of the collection rather than replacing it.
        /// </summary>
        public StringCollection ComparingFieldNames
        {
            get { return comparingFieldNames; }
        }

        public StringCollection ComparingFieldNamesForCurrentItems
        {
            get { return comparingFieldNamesForCurrentItems; }
        }

        public string QuantityErrorDirection
        {
            get { return quantityErrorDirection; }
            set { quantityErrorDirection = value; }
        }

        public string NoProductErrorDirection
        {
            get { return noProductErrorDirection; }
            set { noProductErrorDirection = value; }
        }

        public bool CheckDocumentInfill
        {
            get { return checkDocumentInfill; }
            set { checkDocumentInfill = value; }
        }

        public bool CombineEqualCurrentItems
        {
            get { return combineEqualCurrentItems; }
            set { combineEqualCurrentItems = value; }
        }
        /// <summary>
        /// The getter is true only when OverrideDeclared, with braces trimmed from both ends, is
        /// exactly "SelectedLine". Setting true stores "SelectedLine" only when no override is set
        /// yet, and setting false has no effect.
        /// </summary>
        [Obsolete("Use OverrideDeclared instead of it")]
        public bool UseSelectedLine
        {
            get 
            {
                if (OverrideDeclared != null && 
                    OverrideDeclared.Trim(new char[] { '{', '}' }) == "SelectedLine")
                    return true;

                return false;
            }
            set
            {
                if (value == true)
                {
                    if (string.IsNullOrEmpty(OverrideDeclared))
                    {
                        OverrideDeclared = "SelectedLine";
                    }
                }
            }
        }

        /// <summary>
        /// A session template whose value replaces the declared lines on the local path; see the
        /// handling in Begin.
        /// </summary>
        public string OverrideDeclared { get; set; }

        /// <summary>
        /// Wraps the same public field the class also exposes directly.
        /// </summary>
        public bool OnlyInCurrentItems
        {
            get { return onlyInCurrentItems; }
            set { onlyInCurrentItems = value; }
        }

        /// <summary>
        /// Read as is by both paths; the server path strips braces itself, and the local path
        /// passes the text unchanged to the filter.
        /// </summary>
        public string DeclaredExpression
        {
            get { return declaredExpression; }
            set { declaredExpression = value; }
        }

	}
}
