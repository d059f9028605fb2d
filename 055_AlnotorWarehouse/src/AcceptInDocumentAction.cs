/*
 * Adds what was picked on the terminal to the session's document as a new current line: a product,
 * or a cell or pallet alone. The line is first checked against the declared lines when that check
 * is switched on. Begin reads the selected product, two storages and an SSCC pallet from the
 * session, then picks the declared lines to match against: a template value named by
 * OverrideDeclared, or else all of the document's declared lines. Without a product it commits one
 * unit for the storages; with one it narrows the lines by product and by an expression or field
 * filter, checks the quantity ceiling, and commits one line or one line per packing. Each commit
 * is watched by a change monitor saved through ChangesTrackingManager, and the document is then
 * marked modified. A failed check returns an ActionResult with its error direction and message and
 * leaves the document unchanged.
 */
using System;
using Alnotor.Execution;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse;




namespace Alnotor.Warehouse
{
    public class AcceptInDocumentAction: Action, ISynchronousAction
    {
        public AcceptInDocumentAction()
        {
        }

        private bool checkQuantity = true;
        public bool CheckQuantity 
        {
            get { return checkQuantity; }
            set { checkQuantity = value; }
        }

        /// <summary>
        /// Template text, expanded through session.ProcessTemplate only when CheckQuantity is on.
        /// </summary>
        private string errorQuantityMessage = "Товара больше, чем разрешает документ.";
        public string ErrorQuantityMessage
        {
            get { return errorQuantityMessage; }
            set { errorQuantityMessage = value; }
        }

        private string noProductInDocumentMessage = "Такой товар отсутствует в документе.";
        public string NoProductInDocumentMessage
        {
            get { return noProductInDocumentMessage; }
            set { noProductInDocumentMessage = value; }
        }

        private bool ignoreFieldsInDocument;
        public bool IgnoreFieldsInDocument
        {
            get { return ignoreFieldsInDocument; }
            set { ignoreFieldsInDocument = value; }
        }

        private StringCollection comparingFieldNames = new StringCollection();
        public StringCollection ComparingFieldNames
        {
            get { return comparingFieldNames; }
        }

        private StringCollection comparingFieldNamesForCurrentItems = new StringCollection();
        public StringCollection ComparingFieldNamesForCurrentItems
        {
            get { return comparingFieldNamesForCurrentItems; }
        }

        /// <summary>
        /// Directions used for error results. Both are empty by default, and an empty direction is
        /// passed to ActionResult as it stands.
        /// </summary>
        private string quantityErrorDirection = "";
        public string QuantityErrorDirection
        {
            get { return quantityErrorDirection; }
            set { quantityErrorDirection = value; }
        }

        private string noProductErrorDirection = "";
        public string NoProductErrorDirection
        {
            get { return noProductErrorDirection; }
            set { noProductErrorDirection = value; }
        }

        /// <summary>
        /// Kept as a view over OverrideDeclared: the getter is true for "SelectedLine" with or
        /// without surrounding braces, for example "{SelectedLine}".
        /// </summary>
        [Obsolete("Use OverrideDeclared instead of it")]
        public bool UseSelectedLine
        {
            get
            {
                string explicitDeclared = OverrideDeclared;
                return explicitDeclared != null && explicitDeclared.Trim('{', '}') == "SelectedLine";
            }
            set
            {
                // Setting true fills OverrideDeclared only when it is empty, so it never replaces
                // an explicit value; setting false changes nothing.
                if (value && string.IsNullOrEmpty(OverrideDeclared))
                    OverrideDeclared = "SelectedLine";
            }
        }

        /// <summary>
        /// Name of a session template value; when it resolves to a line or a line collection, that
        /// value replaces the document's declared lines as the lines to check against.
        /// </summary>
        public string OverrideDeclared { get; set; }

        private bool checkDocumentInfill = true;
        public bool CheckDocumentInfill
        {
            get { return checkDocumentInfill; }
            set { checkDocumentInfill = value; }
        }

        private bool combineEqualCurrentItems;
        public bool CombineEqualCurrentItems
        {
            get { return combineEqualCurrentItems; }
            set { combineEqualCurrentItems = value; }
        }

        private bool onlyInCurrentItems;
        public bool OnlyInCurrentItems
        {
            get { return onlyInCurrentItems; }
            set { onlyInCurrentItems = value; }
        }

        /// <summary>
        /// When non-empty and a product is selected, this expression replaces the field-based
        /// filter; it is evaluated per declared line and must yield a boolean (see
        /// FilterDeclaredLinesByTemplate).
        /// </summary>
        private string declaredExpression = "";
        public string DeclaredExpression
        {
            get { return declaredExpression; }
            set { declaredExpression = value; }
        }

        public ActionResult Begin(ActionSession session, SimpleApplication parentApp)
        {
			if (session.Document == null)
			{
				throw new Exception(LR.Get("В сессии не выбран документ, работа действия невозможна."));
            }

			DocumentItemCollection filteredGood = new DocumentItemCollection();

			Document document = session.Document;
			PackedProduct selectedProduct = session[SessionKeys.SelectedProduct] as PackedProduct;
			DocumentType currentDocumentType = session.DocumentType;

			DeviceInfo device = null;
			ServerSession serverSession = ServerSession.Get();
			if (serverSession != null)
				device = serverSession.DeviceInfo;
			if (device == null)
				device = new DeviceInfo();

			// Each storage is a Cell (its Id is used) or a Pallet (its Barcode is used); anything
			// else leaves the storage as an empty string.
			string firstStorage = "";
			Cell gCell = session[SessionKeys.FirstStorage] as Cell;
			if (gCell != null)
				firstStorage = gCell.Id;
			else
			{
				Pallet gPallet = session[SessionKeys.FirstStorage] as Pallet;
				if (gPallet != null)
					firstStorage = gPallet.Barcode;
			}
			string secondStorage = "";
			Cell bCell = session[SessionKeys.SecondStorage] as Cell;
			if (bCell != null)
				secondStorage = bCell.Id;
			else
			{
				Pallet bPallet = session[SessionKeys.SecondStorage] as Pallet;
				if (bPallet != null)
					secondStorage = bPallet.Barcode;
			}

			Pallet packedPallet = session[SessionKeys.SSCCPallet] as Pallet;

            // The messages stay null when checkQuantity is off; every return that passes them is
            // itself inside a checkQuantity test.
            string noProductMessage = null, errorQuantityMessage = null;
            if (checkQuantity)
            {
                noProductMessage = session.ProcessTemplate(this.noProductInDocumentMessage);
                errorQuantityMessage = session.ProcessTemplate(this.errorQuantityMessage);
            }
            DocumentItemCollection availableLines = null;
            // A single DocumentItem is wrapped into a one-line collection; a value of any other
            // type leaves availableLines null, so the code falls back to the declared lines below.
            if (!string.IsNullOrEmpty(OverrideDeclared))
            {
                object availableLineObj = session.FindTemplateValue(OverrideDeclared, true);
                if (availableLineObj != null)
                {
                    DocumentItem availableLine = availableLineObj as DocumentItem;
                    if (availableLine != null)
                    {
                        availableLines = new DocumentItemCollection();
                        availableLines.Add(availableLine);
                    }
                    else
                        availableLines = availableLineObj as DocumentItemCollection;
                }
            }
		    if (availableLines == null)
				availableLines = document.DeclaredItems;
			// Without a product, the cell or pallet alone is recorded, so at least one storage
			// must be set.
			if (selectedProduct == null)
			{
				if (string.IsNullOrEmpty(firstStorage) && string.IsNullOrEmpty(secondStorage))
				{
                    return new ActionResult(this.NoProductErrorDirection, ApplicationState.Normal, LR.Get("Не выбрано данных для занесения в документ. Должен быть выбран товар, ячейка или паллета."));
				}

				DocumentItem availableLine = null;
				// Quantity is checked only against declared lines; in current-only mode there is
				// nothing declared to exceed.
				if ((this.checkQuantity == true) && (this.onlyInCurrentItems == false))
				{
					if (availableLines.Count == 0)
					{
                        return new ActionResult(this.NoProductErrorDirection, ApplicationState.Normal, noProductMessage);
					}

					// The first matching line with room is chosen. skuFound separates "no line
					// matches" (no-product error) from "every matching line is already full"
					// (quantity error). For example, matched lines at 5/5 and 3/3 give the
					// quantity error.
					bool skuFound = false;
					foreach (DocumentItem availableLineTmp in availableLines.EnumerateWithFilter(null, currentDocumentType, firstStorage, secondStorage, this.ComparingFieldNames))
					{
						skuFound = true;
						if (availableLineTmp.CurrentQuantity < availableLineTmp.DeclaredQuantity)
						{
							availableLine = availableLineTmp;
							break;
						}
					}

					if (skuFound == false)
					{
                        return new ActionResult(this.noProductErrorDirection, ApplicationState.Normal, noProductMessage);
					}

					if (availableLine == null)
					{
						return new ActionResult(this.quantityErrorDirection, ApplicationState.Normal, errorQuantityMessage);
					}
				}

				// The new line always adds exactly one unit and carries the pallet's barcode as
				// SSCC when a pallet was scanned.
				DocumentItem newUnit = new DocumentItem();
				newUnit.FirstStorageId = firstStorage;
				newUnit.SecondStorageId = secondStorage;
				newUnit.CurrentQuantity = 1;
				if (packedPallet != null)
					newUnit.SSCC = packedPallet.Barcode;

                DocumentLinesChangeMonitor changeMonitor = new DocumentLinesChangeMonitor(document);
                if (onlyInCurrentItems)
                {
                    document.CommitItemOnlyInCurrentItems(newUnit, this.CombineEqualCurrentItems, this.ComparingFieldNamesForCurrentItems, session);
                }
                else
                {
                    // With the check off, no line was chosen above, so the first filtered line
                    // with room is looked up here; lines may stay empty when none has room.
                    DocumentItemCollection lines = new DocumentItemCollection();
                    if (availableLine != null)
                        lines.Add(availableLine);
                    else
                    {
                        foreach (DocumentItem availableLineTmp in availableLines.EnumerateWithFilter(null, currentDocumentType, firstStorage, secondStorage, this.ComparingFieldNames))
                        {
                            if (availableLineTmp.CurrentQuantity < availableLineTmp.DeclaredQuantity)
                            {
                                lines.Add(availableLineTmp);
                                break;
                            }
                        }
                    }
                    // The target lines are passed explicitly, with no comparing fields and the
                    // ignore flag set to true, so CommitItem gets them as given.
                    document.CommitItem(device, newUnit, lines, null, true, this.CombineEqualCurrentItems, this.ComparingFieldNamesForCurrentItems, session);
                }
                DocumentLinesChange change = changeMonitor.CreateChangeObjectFromSession(session);
                ChangesTrackingManager.SaveForDocument(document, change);
                document.SetStateModified(device.UserId, true, DateTime.Now);

    			return new ActionResult(this.NextDirection, ApplicationState.Normal, "");
            }
			
			// Если товар известен - ищем подходящую строку документа
			if (!onlyInCurrentItems)
			{
				// Narrowing starts with product id; the expression filter, when set, takes
				// precedence over the field filter, and IgnoreFieldsInDocument skips the field
				// filter only.
				availableLines = availableLines.FindByProductId(selectedProduct.Product.Id);
				if (!string.IsNullOrEmpty(declaredExpression))
				{
					availableLines = FilterDeclaredLinesByTemplate(availableLines, declaredExpression, session);
				}
				else if (!ignoreFieldsInDocument)
				{
					availableLines = AdvancedOps.FilterLines(selectedProduct, availableLines, currentDocumentType, firstStorage, secondStorage, ComparingFieldNames);
				}
			}
			else
			{
				// In current-only mode no declared lines are used; the check below is skipped and
				// the commits take the current-only path.
				availableLines = null;
			}

			if ((this.checkQuantity == true) && (this.onlyInCurrentItems == false))
			{
				// An empty result after narrowing means the product is not declared on any
				// matching line.
				if (availableLines.Count == 0)
				{
                    return new ActionResult(this.NoProductErrorDirection, ApplicationState.Normal, noProductMessage);
				}

				decimal summaryDeclared = availableLines.GetDeclaredQuantityInUnits(selectedProduct.Product);
				decimal summaryCurrent = availableLines.GetCurrentQuantityInUnits(selectedProduct.Product);

				// Starts from the quantity already counted and adds the newly selected amount in
				// base units. For example, current 8 plus 2 packs of 6 gives 20; with 18 declared,
				// 20 > 18 triggers the quantity error.
				decimal quantityResultInProductBasePacking = summaryCurrent;
				decimal quantityResultInSelectedProductPacking = quantityResultInProductBasePacking;

				if (selectedProduct.Quantities.Count > 0)
				{
					foreach (QuantityItem item in selectedProduct.Quantities)
					{
						quantityResultInSelectedProductPacking = quantityResultInSelectedProductPacking + item.Quantity * item.Packing.UnitsQuantity;
					}
				}
				else
				{
					quantityResultInSelectedProductPacking = quantityResultInSelectedProductPacking + selectedProduct.Quantity * selectedProduct.Packing.UnitsQuantity;
				}

                decimal difference = quantityResultInSelectedProductPacking - summaryDeclared;
                // Stored before the comparison, so the values are also available when the action
                // fails with the quantity error: difference is 2 in the example above.
                session["lastdifference"] = difference;
				session["lastsummarycurrent"] = quantityResultInProductBasePacking;
				session["lastsummarydeclared"] = summaryDeclared;

				if (AdvancedOps.Round(quantityResultInSelectedProductPacking) > summaryDeclared)
				{
                    return new ActionResult(this.QuantityErrorDirection, ApplicationState.Normal, errorQuantityMessage);
				}
			}

			if (selectedProduct.Quantities.Count > 0)
			{
				// With a multiline policy, one line per packing is queued in filteredGood and
				// committed by the loop at the end.
				if (selectedProduct.Product.QuantityPolicy != null && selectedProduct.Product.QuantityPolicy.Multiline)
				{
					foreach (QuantityItem item in selectedProduct.Quantities)
					{
						DocumentItem newUnit = DocumentItem.Create(selectedProduct, currentDocumentType);
						newUnit.FirstStorageId = firstStorage;
						newUnit.SecondStorageId = secondStorage;
						newUnit.PackingId = item.Packing.Id;
						newUnit.CurrentQuantity = item.Quantity;
						filteredGood.Add(newUnit);
					}
				}
				else
				{
					// Otherwise all packings are converted into the base packing and summed into a
					// single line, committed against the narrowed declared lines.
					Packing basePacking = selectedProduct.Product.BasePacking;
					DocumentItem newUnit = DocumentItem.Create(selectedProduct, currentDocumentType);
					newUnit.PackingId = basePacking.Id;
					newUnit.FirstStorageId = firstStorage;
					newUnit.SecondStorageId = secondStorage;
					decimal currentQuantityInPackingUnits = 0;
					foreach (QuantityItem quantityItem in selectedProduct.Quantities)
					{
						currentQuantityInPackingUnits += basePacking.ConvertFrom(quantityItem.Quantity, quantityItem.Packing);
					}
					newUnit.CurrentQuantity = currentQuantityInPackingUnits;

                    DocumentLinesChangeMonitor changeMonitor = new DocumentLinesChangeMonitor(document);
                    if (this.onlyInCurrentItems)
                    {
                        document.CommitItemOnlyInCurrentItems(newUnit, this.CombineEqualCurrentItems, this.ComparingFieldNamesForCurrentItems, session);
                    }
                    else
                    {
                        document.CommitItem(device, newUnit, availableLines, null, true, this.CombineEqualCurrentItems, this.ComparingFieldNamesForCurrentItems, session);
                    }
                    DocumentLinesChange change = changeMonitor.CreateChangeObjectFromSession(session);
                    ChangesTrackingManager.SaveForDocument(document, change);

					document.SetStateModified(device.UserId, true, DateTime.Now);

					return new ActionResult(this.NextDirection, ApplicationState.Normal, "");
				}
			}
			else
			{
                // A product without a quantity list becomes one line built by DocumentItem.Create,
                // committed against the narrowed declared lines.
                DocumentItem newUnit = DocumentItem.Create(selectedProduct, currentDocumentType);
                newUnit.FirstStorageId = firstStorage;
                newUnit.SecondStorageId = secondStorage;
                DocumentLinesChangeMonitor changeMonitor = new DocumentLinesChangeMonitor(document);
                if (this.onlyInCurrentItems)
                {
                    document.CommitItemOnlyInCurrentItems(newUnit, this.CombineEqualCurrentItems, this.ComparingFieldNamesForCurrentItems, session);
                }
                else
                {
                    document.CommitItem(device, newUnit, availableLines, null, true, this.CombineEqualCurrentItems, this.ComparingFieldNamesForCurrentItems, session);
                }
                DocumentLinesChange change = changeMonitor.CreateChangeObjectFromSession(session);
                ChangesTrackingManager.SaveForDocument(document, change);

				document.SetStateModified(device.UserId, true, DateTime.Now);

				return new ActionResult(this.NextDirection, ApplicationState.Normal, "");
			}
			

			if (filteredGood.Count == 0)
			{
				return new ActionResult(this.NextDirection, ApplicationState.Normal, "");
			}

			// Each queued line gets its own change monitor and saved change. Unlike the other
			// branches, CommitItem gets no explicit target lines here and matches using
			// ComparingFieldNames and IgnoreFieldsInDocument.
			foreach (DocumentItem item in filteredGood)
			{
				// Пытаемся добавить его в документ
                DocumentLinesChangeMonitor changeMonitor = new DocumentLinesChangeMonitor(document);
                if (this.onlyInCurrentItems)
                {
                    document.CommitItemOnlyInCurrentItems(item, this.CombineEqualCurrentItems, this.ComparingFieldNamesForCurrentItems, session);
                }
                else
				{
					document.CommitItem(device, item, null, this.ComparingFieldNames, this.ignoreFieldsInDocument, this.CombineEqualCurrentItems, this.ComparingFieldNamesForCurrentItems, session);
				}
                DocumentLinesChange change = changeMonitor.CreateChangeObjectFromSession(session);
                ChangesTrackingManager.SaveForDocument(document, change);
			}

			document.SetStateModified(device.UserId, true, DateTime.Now);

			return new ActionResult(this.NextDirection, ApplicationState.Normal, "");
		}

        /// <summary>
        /// Exposes the whole set as "Items" and each line in turn as "Item" so the expression can
        /// refer to them. The previous session values are restored in finally, even when evaluation
        /// throws. A null result throws; a non-boolean result simply leaves the line out.
        /// </summary>
        private DocumentItemCollection FilterDeclaredLinesByTemplate(DocumentItemCollection items, string template, ActionSession session)
        {
            DocumentItemCollection result = new DocumentItemCollection();
            object lastItems = session["Items"];
            session["Items"] = items;
            object lastItem = session["Item"];
            try
            {
                foreach (DocumentItem item in items)
                {
                    session["Item"] = item;
                    object triggerCondition = session.EvaluateExpression(template);
                    if (triggerCondition == null)
                    {
                        throw new Exception(string.Format(LR.Get("Выражение {0} возвращает null. Ожидается true или false."), template));
                    }
                    if ((triggerCondition is bool) && ((bool)triggerCondition))
                    {
                        result.Add(item);
                    }
                }
            }
            finally
            {
                session["Items"] = lastItems;
                session["Item"] = lastItem;
            }
            return result;
        }

    }
}
