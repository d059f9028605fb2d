/*
 * Holds a list that only accepts DocumentDescription objects and offers lookup, filtering, sorting
 * and query methods over it. Elements enter through Add or the ICollection constructor, both
 * checked by OnValidate, and OnSet refuses replacing an element by index. Each FindBy method scans
 * the list into a new collection that shares the matching elements. Sort and CombSort order the
 * list with Compare, which evaluates SortingExpression when one is set and otherwise applies a
 * fixed rule. SelectLines and SelectLine answer a DocumentQuery either through the data storage
 * service or by the local text search in SelectContainsAllStrings.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Alnotor.Parsing;
using Alnotor.Warehouse.Compact;
using System.Runtime.Serialization;

namespace Alnotor.Warehouse
{
    [EntityType(EntityTypeCode.Collection)]
    public class DocumentDescriptionCollection : CollectionBase, ISerializable, IComparer
    {
        public DocumentDescriptionCollection()
        {
        }

        /// <summary>
        /// AddRange on InnerList bypasses CollectionBase's insert hooks, so every element is
        /// validated first. A single invalid element throws before anything is added, and a null
        /// collection throws ArgumentNullException.
        /// </summary>
        public DocumentDescriptionCollection(ICollection collection)
        {
            if (collection == null)
                throw new ArgumentNullException("collection");
            foreach (object obj in collection)
                this.OnValidate(obj);
            this.InnerList.AddRange(collection);
        }

        /// <summary>
        /// Restores the items by writing a new ArrayList into CollectionBase's private "list" field
        /// through reflection. If no field of that name exists, GetField returns null and SetValue
        /// throws.
        /// </summary>
        private DocumentDescriptionCollection(SerializationInfo info, StreamingContext context)
        {
            Array items = info.GetValue("_items", typeof(object)) as Array;
            int count = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));
            typeof(System.Collections.CollectionBase).GetField("list", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(this, new ArrayList(items));
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Stores a snapshot array of the items together with their count for binary
            // serialization.
            info.AddValue("_items", this.InnerList.ToArray());
            info.AddValue("_count", this.InnerList.Count);
        }

        protected override void OnValidate(object element)
        {
            // Accepts DocumentDescription and its subclasses. Null is rejected, and the error
            // message includes the rejected element's ToString text.
            if (element == null || !typeof(DocumentDescription).IsAssignableFrom(element.GetType()))
                throw new ArgumentException(this.GetType().ToString() + " cannot contain '" + (element == null ? "<null>" : element.ToString()) + "'. It can only contain objects of " + typeof(DocumentDescription).FullName + " type");
            base.OnValidate(element);
        }

        protected override void OnSet(int index, object oldValue, object newValue)
        {
            // Assigning through List[index] always throws, which is why CombSort swaps elements
            // through InnerList.
            throw new NotSupportedException();
        }

        public int Add(DocumentDescription documentDescription)
        {
            // Returns the new index. Duplicates, including several elements with the same Id, are
            // accepted.
            return this.List.Add(documentDescription);
        }

        public int IndexOf(DocumentDescription documentDescription)
        {
            // ArrayList.IndexOf and Contains use Equals, so they find the first element with the
            // same Id, not only the same instance.
            return this.List.IndexOf(documentDescription);
        }

        public bool Contains(DocumentDescription documentDescription)
        {
            return this.List.Contains(documentDescription);
        }

        public void Remove(DocumentDescription documentDescription)
        {
            try
            {
                // Removes the first element whose Id equals the argument's. Any exception,
                // including a failed validation of a null argument, is swallowed.
                this.List.Remove(documentDescription);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Read-only; an index outside 0..Count-1 throws from the inner list.
        /// </summary>
        public DocumentDescription this[int index] => this.List[index] as DocumentDescription;

        public DocumentDescription FindById(string id)
        {
            foreach (DocumentDescription documentDescription in (CollectionBase)this)
            {
                // Returns the first element with that exact Id, or null; a null id matches an
                // element whose Id is null.
                if (!(documentDescription.Id != id))
                    return documentDescription;
            }
            return (DocumentDescription)null;
        }

        [Intellisense(false)]
        public DocumentDescriptionCollection FindByIsDeviceCreated(bool val)
        {
            // Each filter returns a new collection even when nothing matches. The matching
            // elements are shared with this list, not cloned.
            if (this.Count == 0)
                return new DocumentDescriptionCollection();
            DocumentDescriptionCollection descriptionCollection = new DocumentDescriptionCollection();
            foreach (DocumentDescription documentDescription in (CollectionBase)this)
            {
                if (documentDescription.IsDeviceCreated == val)
                    descriptionCollection.Add(documentDescription);
            }
            return descriptionCollection;
        }

        public DocumentDescriptionCollection FindByName(string name)
        {
            if (this.Count == 0)
                return new DocumentDescriptionCollection();
            DocumentDescriptionCollection descriptionCollection = new DocumentDescriptionCollection();
            foreach (DocumentDescription documentDescription in (CollectionBase)this)
            {
                if (!(documentDescription.Name != name))
                    descriptionCollection.Add(documentDescription);
            }
            return descriptionCollection;
        }

        public DocumentDescriptionCollection FindByUserName(string userName)
        {
            if (this.Count == 0)
                return new DocumentDescriptionCollection();
            DocumentDescriptionCollection descriptionCollection = new DocumentDescriptionCollection();
            foreach (DocumentDescription documentDescription in (CollectionBase)this)
            {
                if (!(documentDescription.UserName != userName))
                    descriptionCollection.Add(documentDescription);
            }
            return descriptionCollection;
        }

        public DocumentDescriptionCollection FindByUserId(string userId)
        {
            return FindByUserId(userId, true);
        }

        public DocumentDescriptionCollection FindByUserId(string userId, bool selectWithEmptyUserId)
        {
            if (this.Count == 0)
                return new DocumentDescriptionCollection();
            DocumentDescriptionCollection descriptionCollection = new DocumentDescriptionCollection();
            foreach (DocumentDescription documentDescription in (CollectionBase)this)
            {
                // With userId "u1" and elements whose UserId is "u1", "", null and "u2", the
                // default overload (true) returns the first three, while false returns only "u1".
                if (documentDescription.UserId == userId ||
                    selectWithEmptyUserId && string.IsNullOrEmpty(documentDescription.UserId))
                    descriptionCollection.Add(documentDescription);
            }
            return descriptionCollection;
        }

        [Intellisense(false)]
        public DocumentDescriptionCollection FindByCreateDate(DateTime createDate)
        {
            if (this.Count == 0)
                return new DocumentDescriptionCollection();
            DocumentDescriptionCollection descriptionCollection = new DocumentDescriptionCollection();
            foreach (DocumentDescription documentDescription in (CollectionBase)this)
            {
                if (documentDescription.CreateDate == createDate)
                    descriptionCollection.Add(documentDescription);
            }
            return descriptionCollection;
        }

        [Intellisense(false)]
        public DocumentDescriptionCollection FindByDocumentTypeName(string documentTypeName)
        {
            if (this.Count == 0)
                return new DocumentDescriptionCollection();
            DocumentDescriptionCollection descriptionCollection = new DocumentDescriptionCollection();
            foreach (DocumentDescription documentDescription in (CollectionBase)this)
            {
                if (!(documentDescription.DocumentTypeName != documentTypeName))
                    descriptionCollection.Add(documentDescription);
            }
            return descriptionCollection;
        }

        public DocumentDescriptionCollection FindByModified(bool modified)
        {
            if (this.Count == 0)
                return new DocumentDescriptionCollection();
            DocumentDescriptionCollection descriptionCollection = new DocumentDescriptionCollection();
            foreach (DocumentDescription documentDescription in (CollectionBase)this)
            {
                if (documentDescription.Modified == modified)
                    descriptionCollection.Add(documentDescription);
            }
            return descriptionCollection;
        }

        public DocumentDescriptionCollection FindByInProcess(bool inProcess)
        {
            if (this.Count == 0)
                return new DocumentDescriptionCollection();
            DocumentDescriptionCollection descriptionCollection = new DocumentDescriptionCollection();
            foreach (DocumentDescription documentDescription in (CollectionBase)this)
            {
                if (documentDescription.InProcess == inProcess)
                    descriptionCollection.Add(documentDescription);
            }
            return descriptionCollection;
        }

        public DocumentDescriptionCollection FindByFinished(bool finished)
        {
            if (this.Count == 0)
                return new DocumentDescriptionCollection();
            DocumentDescriptionCollection descriptionCollection = new DocumentDescriptionCollection();
            foreach (DocumentDescription documentDescription in (CollectionBase)this)
            {
                if (documentDescription.Finished == finished)
                    descriptionCollection.Add(documentDescription);
            }
            return descriptionCollection;
        }

        public DocumentDescriptionCollection FindByNeedApplyChanges(bool needApplyChanges)
        {
            if (this.Count == 0)
                return new DocumentDescriptionCollection();
            DocumentDescriptionCollection descriptionCollection = new DocumentDescriptionCollection();
            foreach (DocumentDescription documentDescription in (CollectionBase)this)
            {
                // Whether a description needs changes applied is decided per element by
                // ChangesTrackingManager.
                if (needApplyChanges == ChangesTrackingManager.NeedApplyChanges(documentDescription))
                    descriptionCollection.Add(documentDescription);
            }
            return descriptionCollection;
        }

        public DocumentDescriptionCollection FindByWarehouseId(string warehouseId)
        {
            if (this.Count == 0)
                return new DocumentDescriptionCollection();
            DocumentDescriptionCollection descriptionCollection = new DocumentDescriptionCollection();
            foreach (DocumentDescription documentDescription in (CollectionBase)this)
            {
                if (!(documentDescription.WarehouseId != warehouseId))
                    descriptionCollection.Add(documentDescription);
            }
            return descriptionCollection;
        }

        public DocumentDescriptionCollection FindByBarcode(string barcode)
        {
            if (this.Count == 0)
                return new DocumentDescriptionCollection();
            DocumentDescriptionCollection descriptionCollection = new DocumentDescriptionCollection();
            foreach (DocumentDescription documentDescription in (CollectionBase)this)
            {
                if (!(documentDescription.Barcode != barcode))
                    descriptionCollection.Add(documentDescription);
            }
            return descriptionCollection;
        }

        public DocumentDescriptionCollection FindByPriority(int priority)
        {
            if (this.Count == 0)
                return new DocumentDescriptionCollection();
            DocumentDescriptionCollection descriptionCollection = new DocumentDescriptionCollection();
            foreach (DocumentDescription documentDescription in (CollectionBase)this)
            {
                if (documentDescription.Priority == priority)
                    descriptionCollection.Add(documentDescription);
            }
            return descriptionCollection;
        }

        public DocumentDescriptionCollection FindByDescription(string description)
        {
            if (this.Count == 0)
                return new DocumentDescriptionCollection();
            DocumentDescriptionCollection descriptionCollection = new DocumentDescriptionCollection();
            foreach (DocumentDescription documentDescription in (CollectionBase)this)
            {
                if (!(documentDescription.Description != description))
                    descriptionCollection.Add(documentDescription);
            }
            return descriptionCollection;
        }

        [Intellisense(false)]
        public DocumentDescriptionCollection FindByDistributeByBarcode(bool distributeByBarcode)
        {
            if (this.Count == 0)
                return new DocumentDescriptionCollection();
            DocumentDescriptionCollection descriptionCollection = new DocumentDescriptionCollection();
            foreach (DocumentDescription documentDescription in (CollectionBase)this)
            {
                if (documentDescription.DistributeByBarcode == distributeByBarcode)
                    descriptionCollection.Add(documentDescription);
            }
            return descriptionCollection;
        }

        public DocumentDescriptionCollection SelectContainsAllStrings(string value)
        {
            if (Count == 0)
                return new DocumentDescriptionCollection();
            // An empty search returns this same collection, not a copy, so changes to the result
            // change this list.
            if (string.IsNullOrEmpty(value))
                return this;
            DocumentDescriptionCollection descriptionCollection = new DocumentDescriptionCollection();
            foreach (DocumentDescription documentDescription in this)
            {
                // Description must match exactly, ignoring case; the other text values match as
                // substrings after ToLower. For example, "ab" matches Barcode "XAB9". CreateDate
                // must equal the whole current-culture date string. Because ToString also contains
                // the description and field values, a substring of those matches too.
                if (string.Equals(documentDescription.Description, value, StringComparison.OrdinalIgnoreCase)
                    || (documentDescription.Barcode ?? "").ToLower().Contains(value.ToLower())
                    || (documentDescription.WarehouseId ?? "").ToLower().Contains(value.ToLower())
                    || documentDescription.CreateDate.ToString(System.Globalization.CultureInfo.CurrentCulture) == value
                    || (documentDescription.UserName ?? "").ToLower().Contains(value.ToLower())
                    || (documentDescription.Name ?? "").ToLower().Contains(value.ToLower())
                    || (documentDescription.ToString() ?? "").ToLower().Contains(value.ToLower()))
                    descriptionCollection.Add(documentDescription);
            }
            return descriptionCollection;
        }

        public void Sort()
        {
            // ArrayList.Sort is not stable, so elements that Compare calls equal may change order.
            this.InnerList.Sort((IComparer)this);
        }

        [Intellisense(false)]
        [XmlSerializable(XmlSerializationType.AttributeOrElement)]
        public string SortingExpression { get; set; }

        private static int GetNextCombStep(int s)
        {
            // Shrinks the gap by a factor of 1.247 with integer division: 9 gives 7, then 5, 4, 3,
            // 2 and finally 1. The result is never below 1, and s * 1000 stays in int range only
            // while s is below about 2,147,483.
            s = s * 1000 / 1247;
            if (s <= 1)
                return 1;
            return s;
        }

        [Intellisense(false)]
        public void CombSort()
        {
            // Runs gap passes while the gap is above 1, then bubble passes for the final gap of 1.
            // Swaps go straight to InnerList because OnSet refuses indexed assignment. With 0 or 1
            // elements nothing runs, and with 2 the gap loop is skipped and one comparison is
            // made.
            int count = this.Count;
            int s = count - 1;
            ArrayList innerList = this.InnerList;
            while (s > 1)
            {
                for (int index = 0; index + s < count; ++index)
                {
                    DocumentDescription x = this[index];
                    DocumentDescription y = this[index + s];
                    if (this.Compare(x, y) > 0)
                    {
                        innerList[index] = y;
                        innerList[index + s] = x;
                    }
                }
                s = GetNextCombStep(s);
            }
            // After pass p, the last p positions hold their final elements. The loop stops early
            // once a full pass makes no swap.
            for (int pass = 1; pass < count; ++pass)
            {
                bool swapped = false;
                for (int index = 0; index < count - pass; ++index)
                {
                    DocumentDescription x = this[index];
                    DocumentDescription y = this[index + 1];
                    if (this.Compare(x, y) > 0)
                    {
                        innerList[index] = y;
                        innerList[index + 1] = x;
                        swapped = true;
                    }
                }
                if (!swapped)
                    break;
            }
        }

        [Intellisense(false)]
        public int Compare(object x, object y)
        {
            // The casts throw InvalidCastException for anything that is not a DocumentDescription.
            DocumentDescription documentDescription1 = (DocumentDescription)x;
            DocumentDescription documentDescription2 = (DocumentDescription)y;
            // This is reference equality, because DocumentDescription defines no == operator; an
            // element compared with itself gives 0 without evaluating the expression.
            if (documentDescription1 == documentDescription2)
                return 0;
            if (!string.IsNullOrEmpty(SortingExpression))
            {
                try
                {
                    // Both pairs of names are bound to the same two descriptions, so a sorting
                    // expression may use I1/I2 or Document1/Document2.
                    var actionSession = new ActionSessionTemp(ActionSession.ActiveSession, "I1", "I2", "Document1", "Document2");
                    actionSession.SetVariableValue("I1", documentDescription1);
                    actionSession.SetVariableValue("I2", documentDescription2);
                    actionSession.SetVariableValue("Document1", documentDescription1);
                    actionSession.SetVariableValue("Document2", documentDescription2);
                    var expressionRes = SessionHelper.FindTemplateValue(SortingExpression, true, actionSession);
                    if (expressionRes == null)
                        Log.Write(
                            string.Format(
                                LR.Get("The expression {0} returns null. True or false is expected."),
                                SortingExpression));
                    // An int result is used directly as the comparison value. Any other result is
                    // converted to a boolean: true puts x first (-1), false puts y first (1).
                    return expressionRes is int
                        ? (int) expressionRes
                        : Convertion.ToBoolean(expressionRes) ? -1 : 1;
                }
                catch (Exception expEx)
                {
                    Log.Write("Sorting document descriptions", expEx);
                    // After logging, a failed evaluation makes the two elements count as equal, so
                    // the sort goes on.
                    return 0;
                }
            }
            // Default order: unfinished before finished, then ascending Priority (1 before 5),
            // then newer CreateDate first. If all three are equal, the result is 0.
            if (documentDescription1.Finished && !documentDescription2.Finished)
                return 1;
            if (documentDescription2.Finished && !documentDescription1.Finished)
                return -1;
            int priority1 = documentDescription1.Priority;
            int priority2 = documentDescription2.Priority;
            if (priority1 < priority2)
                return -1;
            if (priority1 > priority2)
                return 1;
            if (documentDescription1.CreateDate < documentDescription2.CreateDate)
                return 1;
            return documentDescription1.CreateDate > documentDescription2.CreateDate ? -1 : 0;
        }

        [Intellisense(false)]
        public ICollection SelectLines(ILocalScope localScope, DocumentQuery dq)
        {
            // if we have proxy collection - use it, else - use our internal logic
            return IsRemoteProxyCollection
                ? GetCollectionQueryFrom1CService(dq)
                : SelectContainsAllStrings(dq != null && dq.Where.Count > 0 ? dq.Where[0].Value?.ToString() ?? "" : "");
        }

        private ICollection GetCollectionQueryFrom1CService(DocumentQuery dq)
        {
            try
            {
                // Any failure from the storage service falls back to the same local search that
                // SelectLines uses.
                return MainApp.DataStorageService.GetCollectionQuery(GuidCollection, dq);
            }
            catch
            {
                return SelectContainsAllStrings(dq != null && dq.Where.Count > 0 ? dq.Where[0].Value?.ToString() ?? "" : "");
            }
        }

        [Intellisense(false)]
        public object SelectLine(ILocalScope localScope, DocumentQuery dq)
        {
            // Returns the first result of SelectLines, or null when there is none.
            ICollection lines = this.SelectLines(localScope, dq);
            if (lines == null)
                return null;
            foreach (object line in lines)
                return line;
            return null;
        }
    }
}
