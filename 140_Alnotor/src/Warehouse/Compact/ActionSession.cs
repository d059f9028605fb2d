/*
 * Holds the variables, document and UI context that a warehouse action's scripts run against, and
 * acts as the local scope through which compiled expressions read and write names, properties and
 * functions. One session at a time is the active one. The public constructors and SetDocument put
 * it into a static slot and into CompiledExpression.DefaultLocalScope, and ActiveSession creates a
 * bare fallback session when none is live. Values sit in a case-insensitive synchronized
 * Hashtable, and writes pass through SetWithoutEvent, which keeps scanned barcode keys in step,
 * patches the current document in place and disposes replaced disposable values before change
 * events are raised. Template and code evaluation goes to SessionHelper and CompiledExpression,
 * and property writes on document data are recorded as AssignChange entries, while products
 * created during the session are merged into ProductsManager by PersistNewProducts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Xml.Serialization;
using Alnotor.Barcoding;
using Alnotor.CompactForms;
using Alnotor.DataCollection;
using Alnotor.Execution.Compact;
using Alnotor.Infrastructure;
using Alnotor.Parsing;
using Alnotor.Parsing.Debug;
using System.Threading;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// ILocalScope and IDebugLocalScope are implemented explicitly further down, so the expression
    /// engine reaches variables, properties and functions only through those interface members,
    /// while scripts can call this class's public methods by name through InvokeFunction.
    /// </summary>
    public class ActionSession : ILocalScope, IDebugLocalScope
    {
        #region DebuggerAssignAction
        /// <summary>
        /// Only stored and handed out here; the public property sets it and the explicit
        /// ILocalScope member reads it.
        /// </summary>
        private IDebuggerAssignAction debuggerAssignAction;

        /// <summary>
        /// Set once by Dispose; ActiveSession treats a disposed active session as absent and
        /// replaces it.
        /// </summary>
        private bool _disposed;
        private IActionWorkflow workflow = null;
        /// <summary>
        /// Текущая установленная сессия
        /// </summary>
        private static ActionSession activeSession;
        private static int globalNum = 0;
        /// <summary>
        /// A single shared object returned for the script name "form"; only its identity matters,
        /// since it carries no state.
        /// </summary>
        private static object pseudoForm = new object();
        private Document document;
        private DocumentDescription docDescription;
        /// <summary>
        /// Resolved by name from the document in the public constructor and copied by the
        /// nested-session constructor; SetPropertyValue uses its Columns to convert values written
        /// to a DocumentItemCollection.
        /// </summary>
        private DocumentType documentType;
        /// <summary>
        /// Re-entrancy guard for SetScannedData, raised while a custom barcode variable is assigned
        /// through SetTemplateValue, so that the nested assignment returns at once instead of
        /// writing the barcode keys again.
        /// </summary>
        private bool alreadySet;
        /// <summary>
        /// Cache for the "authorization" name: filled on first lookup and returned as is afterwards
        /// for the session's lifetime.
        /// </summary>
        private object authorizationObj = null;
        /// <summary>
        /// Set by ILocalScope.SetPropertyValue whenever it records a tracked write;
        /// SetTemplateValue reads it right after evaluating an assignment to return the change to
        /// its caller.
        /// </summary>
        private AssignChange lastChange = null;

        #endregion

        #region IDebuggerAssignAction

        public IDebuggerAssignAction DebuggerAssignAction
        {
            get { return debuggerAssignAction; }
            set { debuggerAssignAction = value; }
        }

        #endregion

        #region IDebugLocalScope Members

        /// <summary>
        /// The interface exposes only a getter, so assigning the debugger action is possible only
        /// through the public property above.
        /// </summary>
        IDebuggerAssignAction ILocalScope.DebuggerAssignAction
        {
            get
            {
                return debuggerAssignAction;
            }
        }

        #endregion

        #region ErrorList
        private ArrayList errorList;
        public ArrayList ErrorList
        {
            get
            {
                return errorList;
            }
            set
            {
                errorList = value;
            }
        }
        #endregion

        /// <summary>
        /// Returns the same snapshot as Save.
        /// </summary>
        public SessionPairCollection GetCurrentSessionObjects()
        {
            return Save();
        }

        /// <summary>
        /// May be null, for example in the fallback session built by ActiveSession; the UI
        /// properties below then return null or an empty string rather than throwing.
        /// </summary>
        private AppUIContext _uiContext = null;

        /// <summary>
        /// Текущие переменные сессии
        /// Лок под SyncRoot у них не защищает и надо делать свой
        /// </summary>
        private Hashtable sessionObjects = Hashtable.Synchronized(new Hashtable(StringComparer.InvariantCultureIgnoreCase));
        /// <summary>
        /// Products created while this session runs; nested sessions share the parent's collection,
        /// and SetDocument empties it.
        /// </summary>
        private ProductCollection newProducts = new ProductCollection();
        /// <summary>
        /// Последние изменения значений при присвоении, после выполнения получить список можно вызовом EvaluateCode
        /// </summary>
        private List<AssignChange> lastChanges = new List<AssignChange>();

        /// <summary>
        /// Проверяет, относится ли значение к типу с заданным именем
        /// </summary>
        public bool Is_Of_Type(object value, string typeName)
        {
            // The name "null" matches only a null value; any other name is tried first as a CLR
            // type, then as a document type, then as a table, and an unknown name throws.
            if (string.IsNullOrEmpty(typeName))
                throw new ArgumentNullException("typeName");

            if (string.Equals(typeName, "null", StringComparison.OrdinalIgnoreCase))
                return value == null;

            Type type = CompiledExpression.DefaultGlobalScope.TryGetType(typeName);
            if (type != null)
            {
                // A null value matches a reference type or a Nullable<T> type but not a plain
                // value type.
                if (value == null)
                    return !type.IsValueType || Nullable.GetUnderlyingType(type) != null;
                // Matching a CLR type means the value can be converted to it, not that it already
                // is one; a conversion that throws yields false.
                try
                {
                    Convertion.Convert(value, type);
                    return true;
                }
                catch
                {
                    return false;
                }
            }

            // For a document type the value must be a Document whose type name equals the given
            // name, ignoring case.
            DocumentType docType = Environment.DocumentTypes.FindByName(typeName);
            if (docType != null)
                return value is Document && string.Equals(typeName, ((Document)value).DocumentTypeName, StringComparison.OrdinalIgnoreCase);

            DocumentTableInfo tableInfo = Environment.Tables.FindByName(typeName);
            // The table-name comparison here uses the default ordinal, case-sensitive string
            // comparison.
            if (tableInfo != null)
                return value is ITable && ((ITable)value).Info != null && string.Equals(typeName, ((ITable)value).Info.Name);

            throw new ArgumentException(string.Format(LR.Get("Cannot get type by type name '{0}'"), typeName));
        }

        /// <summary>
        /// Приводит значение к типу с заданным именем, при невозможности возвращает null
        /// </summary>
        public object As_Type(object value, string typeName)
        {
            // Same resolution order as Is_Of_Type: CLR type first, then document type, then table.
            if (string.IsNullOrEmpty(typeName))
                throw new ArgumentNullException("typeName");

            Type type = CompiledExpression.DefaultGlobalScope.TryGetType(typeName);
            if (type != null)
            {
                // For a CLR type the converted value is returned, not the original, and a failed
                // conversion gives null.
                try
                {
                    return Convertion.Convert(value, type);
                }
                catch
                {
                    return null;
                }
            }

            // For documents and tables the value itself is returned unchanged, but only when its
            // type name or table name matches.
            DocumentType docType = Environment.DocumentTypes.FindByName(typeName);
            if (docType != null && value is Document && string.Equals(((Document)value).DocumentTypeName, typeName, StringComparison.OrdinalIgnoreCase))
                return value;

            DocumentTableInfo tableInfo = Environment.Tables.FindByName(typeName);
            if (tableInfo != null && value is ITable && ((ITable)value).Info != null && string.Equals(((ITable)value).Info.Name, typeName, StringComparison.OrdinalIgnoreCase))
                return value;

            // Throws only when the name is neither a CLR type, a document type nor a table; a
            // known document or table name with a non-matching value yields null.
            if (docType == null && tableInfo == null)
                throw new ArgumentException(string.Format(LR.Get("Cannot get type by type name '{0}'"), typeName));

            return null;
        }

        /// <summary>
        /// Registers alternate names with the reflection provider: each ReflectionTypeInfo gives a
        /// type one more type name and maps member names to the alternate spellings passed with
        /// them, so scripts can use either naming.
        /// </summary>
        private static void InitializeReflection()
        {
            var provider = new DefaultReflectionProvider();

            var typeInfo = new ReflectionTypeInfo { TypeName = "Product" };
            typeInfo.AddTypeAlias("InventoryItem");
            typeInfo.AddMemberAlias("BasePacking", "UnitOfMeasure");
            typeInfo.AddMemberAlias("BasePackingId", "UnitOfMeasureId");
            typeInfo.AddMemberAlias("Marking", "PartNumber");
            typeInfo.AddMemberAlias("Packings", "ItemUnitsOfMeasure");
            provider.AddTypeInfo(typeInfo);

            typeInfo = new ReflectionTypeInfo { TypeName = "Packing" };
            typeInfo.AddTypeAlias("UnitOfMeasure");
            typeInfo.AddMemberAlias("Product", "InventoryItem");
            provider.AddTypeInfo(typeInfo);

            typeInfo = new ReflectionTypeInfo { TypeName = "PackedProduct" };
            typeInfo.AddTypeAlias("InventoryItemWithUnit");
            typeInfo.AddMemberAlias("Product", "InventoryItem");
            typeInfo.AddMemberAlias("Packing", "UnitOfMeasure");
            provider.AddTypeInfo(typeInfo);

            typeInfo = new ReflectionTypeInfo { TypeName = "PackedProduct" };
            typeInfo.AddTypeAlias("Inventory");

            Alnotor.Reflection.Initialize(provider);
        }

        /// <summary>
        /// Runs once before the class is first used; it installs the query builder for compiled
        /// expressions and then the reflection aliases.
        /// </summary>
        static ActionSession()
        {
            CompiledExpression.DefaultQueryBuilder = new QueryBuilder();
            try
            {
                InitializeReflection();
            }
            catch (Exception exception)
            {
                Log.Write("ActionSession InitializeReflection error", exception);
            }
        }

        /// <summary>
        /// Базовая рабочая сессия
        /// </summary>
        /// <param name="document"></param>
        /// <param name="workflow"></param>
        public ActionSession(Document document, IActionWorkflow workflow, AppUIContext uiContext)
        {
            // The document type is resolved from the document's type name; with a null document it
            // stays null and the DocumentType property returns DocumentType.Empty.
            this.workflow = workflow;
            this._uiContext = uiContext;
            this.document = document;

            if (document != null)
                this.documentType = Environment.DocumentTypes.FindByName(this.document.DocumentTypeName);

            // Seeds the two message variables through the indexer, so OnValueChanged runs for
            // them; at this point only static subscribers to OnGeneralValueChanged can see it,
            // because no instance handlers are attached yet.
            this["Message"] = "";
            this["ErrorMessage"] = "";

            // Makes the new session active and the default expression scope.
            OnSetDocument();
        }

        /// <summary>
        /// Констурирует сессию для вложенной рабочей цепочки
        /// </summary>
        /// <param name="baseSession"></param>
        public ActionSession(ActionSession baseSession, IActionWorkflow workflow, AppUIContext uiContext)
            : this(baseSession, true, workflow, uiContext)
        {

        }

        /// <summary>
        /// With copySession the new session shares the parent's Hashtable instance, so variables
        /// written in either are seen by both; without it the session keeps the empty table from
        /// the field initializer.
        /// </summary>
        public ActionSession(ActionSession baseSession, bool copySession, IActionWorkflow workflow, AppUIContext uiContext)
        {
            this.workflow = workflow;
            this._uiContext = uiContext;
            this.document = baseSession.document;
            this.documentType = baseSession.documentType;
            this.docDescription = baseSession.docDescription;

            if (copySession)
                this.sessionObjects = baseSession.sessionObjects;

            // Copies the parent's instance handlers as they are at this moment; handlers added to
            // either session later are not shared.
            this.ValueChanged = baseSession.ValueChanged;

            // Must come before the collection is shared: OnSetDocument clears newProducts, which
            // at this point is still this session's own empty collection, so the parent's pending
            // products survive.
            OnSetDocument();

            newProducts = baseSession.newProducts;
        }


        /// <summary>
        /// Used for the fallback session in ActiveSession, for ClearActiveSession and for the stub;
        /// it has no document or UI context, does not seed Message or ErrorMessage and does not
        /// make itself active.
        /// </summary>
        private ActionSession()
        {

        }


        /// <summary>
        /// Order matters: the active slot is cleared first so no one picks up a half-torn session,
        /// then ClearSession disposes the stored values while the table still exists, and only then
        /// are the references dropped. After this, SetWithoutEvent returns false and
        /// GetVariableValueInt returns the name it was asked for.
        /// </summary>
        public void Dispose()
        {
            if (ActiveSession == this)
                ClearActiveSession();
            _disposed = true;
            ClearSession();
            this.workflow = null;
            this.document = null;
            this.documentType = null;
            sessionObjects = null;
            ValueChanged = null;
            newProducts = null;
            _uiContext = null;
        }


        /// <summary>
        /// Показывает что объект уже удалён
        /// </summary>
        public bool IsDisposed
        {
            get
            {
                return _disposed;
            }
        }

        public AppUIContext UIContext { get { return _uiContext; } }

        public IActionWorkflow Workflow
        {
            get
            {
                return this.workflow;
            }
        }

        /// <summary>
        /// Текущая активная сессия
        /// </summary>
        public static ActionSession ActiveSession
        {
            // Lazily creates a bare session when none is set or the current one was disposed,
            // taking a document description from FormStack.Session if one is stored there;
            // SessionChanged is not raised for this replacement.
            get
            {
                if (activeSession != null && activeSession._disposed) activeSession = null;
                if (activeSession == null)
                {
                    activeSession = new ActionSession();

                    DocumentDescription descr = FormStack.Session[SessionKeys.ActionDocumentDescription] as DocumentDescription;
                    if (descr != null)
                        activeSession.SetDocumentDescription(descr);

                    CompiledExpression.DefaultLocalScope = activeSession;
                }
                return activeSession;
            }
        }

        /// <summary>
        /// Нужно только для __BEGIN__
        /// </summary>
        public static ActionSession CreateNonDocumentSessionStub()
        {
            // Returns a new bare session that is neither made active nor seeded with values.
            return new ActionSession();
        }

        /// <summary>
        /// Удаление текущей активной сессии
        /// </summary>
        public static void ClearActiveSession()
        {
            // A fresh empty session becomes the expression default scope so compiled expressions
            // still have somewhere to resolve names; it is not stored in activeSession, so the
            // next ActiveSession read builds yet another session.
            activeSession = null;

            CompiledExpression.DefaultLocalScope = new ActionSession();
        }

        internal void SetAsActive()
        {
            // Returns early when this session is already active, so SessionChanged fires only on a
            // real switch; OnSetDocument, by contrast, sets the slot directly without raising it.
            if (activeSession == this)
                return;

            activeSession = this;
            CompiledExpression.DefaultLocalScope = this;

            if (SessionChanged != null)
                SessionChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Событие смены текущей сессии
        /// </summary>
        public static event EventHandler<EventArgs>SessionChanged;

        /// <summary>
        /// Контрол рабочей области
        /// </summary>
        public System.Windows.Forms.Control Workspace
        {
            get
            {
                return _uiContext != null ? _uiContext.Workspace : null;
            }
        }

        internal void SetUIContext(AppUIContext uiContext)
        {
            this._uiContext = uiContext;
        }

        /// <summary>
        /// Рабочая форма - действия
        /// </summary>
        public ActionForm WorkspaceForm
        {
            get
            {
                return _uiContext != null ? _uiContext.WorkspaceForm : null;
            }
        }

        /// <summary>
        /// Текст заголовка (обновляется только перед рендерингом каждого слайда)
        /// </summary>
        public string HeaderText
        {
            get
            {
                // Returns an empty string rather than null when there is no UI context or header
                // control.
                var label = _uiContext != null ? _uiContext.HeaderControl : null;
                return label != null ? label.Text : "";
            }
            set
            {
                SetHeaderText(value);
            }
        }
        /// <summary>
        /// Returns true only when the header visibly changed size. A control of the Label type
        /// updates its templated text itself, and its RealSize afterwards is compared with the size
        /// before; for any other control the template is expanded here, leading and trailing CR and
        /// LF are trimmed, and an identical text or an unchanged size gives false.
        /// </summary>
        internal bool SetHeaderText(string text)
        {
            // ожидает, что SetOrUpdateTemplatedText в Label вставит новый текст только если он отличается от предыдущего, чтобы заставить Invalidate сработать
            var label = _uiContext != null ? _uiContext.HeaderControl : null;
            if (label == null)
                return false;
            var initialSize = label.Size;
            if (label is Label label2)
            {
                label2.SetOrUpdateTemplatedText(text);
                var newSize = label2.RealSize;
                // MC-25830. If update of template is rejected then need to go out from method with `false`
                if (initialSize == newSize)
                    return false;
            }
            else
            {
                // Goes through the two-argument ProcessTemplate with removeUnnecessarySymbols set
                // to true.
                string newText = (string)ProcessTemplate(text);
                if (newText != null)
                    newText = newText.Trim('\r', '\n');
                if (label.Text != newText)
                {
                    label.Text = newText;
                    // MC-25830. If update of template is rejected then need to go out from method with `false`
                    if (initialSize == label.Size)
                        return false;
                }
                else
                    return false; // No changes - no need to repaint
            }
            return true;
        }

        /// <summary>
        /// Текст подвала (обновляется только перед рендерингом каждого слайда)
        /// </summary>
        public string FooterText
        {
            get
            {
                // Same null handling as HeaderText: no UI context or footer control gives an empty
                // string.
                var footerLabel = _uiContext != null ? _uiContext.FooterControl : null;
                return footerLabel != null ? footerLabel.Text : "";
            }
            set
            {
                SetFooterText(value);
            }
        }
        /// <summary>
        /// Same rules as SetHeaderText, applied to the footer control: true only when the footer's
        /// size changed after the update.
        /// </summary>
        internal bool SetFooterText(string text)
        {
            // ожидает, что SetOrUpdateTemplatedText в Label вставит новый текст только если он отличается от предыдущего, чтобы заставить Invalidate сработать
            var footerLabel = _uiContext != null ? _uiContext.FooterControl : null;
            if (footerLabel == null)
                return false;
            var initialSize = footerLabel.Size;
            if (footerLabel is Label label2)
            {
                label2.SetOrUpdateTemplatedText(text);
                // MC-25830. If update of template is rejected then need to go out from method with `false`
                if (initialSize == label2.RealSize)
                    return false;
            }
            else
            {
                string newText = (string)ProcessTemplate(text);
                if (newText != null)
                    newText = newText.Trim('\r', '\n');
                if (footerLabel.Text != newText)
                {
                    footerLabel.Text = newText;
                    // MC-25830. If update of template is rejected then need to go out from method with `false`
                    if (initialSize == footerLabel.Size)
                        return false;
                }
                else return false; // No changes - no need to repaint
            }
            return true;
        }

        /// <summary>
        /// Объект документа
        /// </summary>
        public Document Document
        {
            get
            {
                return document;
            }
            internal set
            {
                document = value;
            }
        }

        /// <summary>
        /// Описание документа (если документ еще не создан)
        /// </summary>
        public DocumentDescription DocumentDescription
        {
            get
            {
                return docDescription;
            }
        }

        /// <summary>
        /// Id документа, если документ создан или если он еще не создан, то id описания документа
        /// </summary>
        public string DocumentId
        {
            get
            {
                // A created document wins over the description, and with neither set the result is
                // an empty string, not null.
                if (this.Document != null)
                    return this.Document.Id;
                if (this.DocumentDescription != null)
                    return this.DocumentDescription.Id;
                return "";//Document is not set. Cannot get DocumentId
            }
        }

        public bool IsNaN(object value)
        {
            return Formatter.IsNaN(value);
        }
        //присвоить документ
        public void SetDocument(Document document)
        {
            // Also makes this session active and empties newProducts through OnSetDocument, so new
            // products not yet persisted are dropped; the cached documentType is not refreshed
            // here.
            this.document = document;
            OnSetDocument();
        }

        //сохраним описание документа (пустая сущность) - не сохраняем ID
        public void SetDocumentDescription(DocumentDescription docDescr)
        {
            // Does not touch the active session or newProducts; the description is used by the
            // "document" variable only while no document is set.
            this.docDescription = docDescr;
        }

        public Document GetDocument()
        {
            return document;
        }

        public ProductCollection NewProducts
        {
            get
            {
                return newProducts;
            }
        }

        /// <summary>
        /// Looks in this session's products first, then in the ones ProductsManager already holds;
        /// null when neither has the id.
        /// </summary>
        public Product FindNewProductById(string id)
        {
            var result = newProducts.FindById(id);
            if (result != null)
                return result;
            return ProductsManager.NewProducts.FindById(id);
        }

        /// <summary>
        /// Merges into ProductsManager.NewProducts by product id: an unknown product is added, and
        /// a known one is replaced by the session's copy after that copy takes over any packings it
        /// lacks. Example: the stored product has packings A and B, the session's has B and C; the
        /// stored one is removed and the session's is added with B, C and A. The local list is then
        /// cleared and the manager persists.
        /// </summary>
        public void PersistNewProducts()
        {
            if (this.newProducts.Count == 0) return;
            foreach (Product product in this.newProducts)
            {
                Product oldProduct = ProductsManager.NewProducts.FindById(product.Id);
                if (oldProduct == null)
                {
                    ProductsManager.NewProducts.Add(product);
                }
                else
                {
                    foreach (Packing packing in oldProduct.Packings)
                        if (product.Packings.FindById(packing.Id, true, false) == null)
                            product.Packings.Add(packing);
                    ProductsManager.NewProducts.Remove(oldProduct);
                    ProductsManager.NewProducts.Add(product);
                }
            }
            this.newProducts.Clear();
            ProductsManager.PersistNewProducts();
        }


        //событие, производимое после присвоения документа
        protected virtual void OnSetDocument()
        {
            // Virtual and called from the constructors, so an override runs before a derived
            // constructor's body has run.
            activeSession = this;
            CompiledExpression.DefaultLocalScope = this;
            newProducts.Clear();
        }

        public DocumentType DocumentType
        {
            get
            {
                // Never returns null; with no resolved type it gives DocumentType.Empty.
                if (documentType == null)
                    return DocumentType.Empty;
                return documentType;
            }
            set
            {
                documentType = value;
            }
        }

        public object this[string name]
        {
            get
            {
                // A name wrapped in braces is evaluated as a template expression; any other name
                // is a direct table lookup, case-insensitive through the table's comparer, and a
                // missing key yields null.
                if (name.StartsWith("{") && name.EndsWith("}"))
                    return FindTemplateValue(name, true);
                return this.sessionObjects[name];
            }
            set
            {
                // Change events are raised only when SetWithoutEvent reports that something
                // changed.
                if( this.SetWithoutEvent( name, value ) )
                    this.OnValueChanged( name, value );
            }
        }


        /// <summary>
        /// Returns true when the stored state changed. A braced name is assigned as an expression
        /// and always reports true; "Document" with a Document value patches the current document
        /// in place instead of being stored, and any other value under that name is ignored with
        /// false.
        /// </summary>
        internal bool SetWithoutEvent( string name, object value )
        {
            if (sessionObjects == null)
                return false;

            // The debugger hears every attempt, including ones that turn out not to change
            // anything.
            if (ValueChangedForDebugger != null)
                ValueChangedForDebugger(this, new ValueChangedEventArgs(name, value));

            if (name.StartsWith("{") && name.EndsWith("}"))
            {
                AssignChange change;
                SetTemplateValue(name, value, out change);
                return true;
            }

            lock (sessionObjects.SyncRoot)
            {
                if (string.Equals(name, "Document", StringComparison.OrdinalIgnoreCase))
                {
                    if (value is Document)
                        return PathDocument(this.Document, value as Document);
                }
                else
                {
                    // The comparison is by reference, so a boxed number or a new but equal string
                    // always counts as a change: storing 5 twice gives two distinct boxes and
                    // returns true both times.
                    if (this.sessionObjects[name] != value)
                    {
                        object old = this.sessionObjects[name];
                        this.sessionObjects[name] = value;

                        // Writing either barcode key keeps the other in step; a null barcode
                        // becomes an empty string, which removes both keys.
                        if (string.Equals(name, SessionKeys.ScannedBarcode, StringComparison.OrdinalIgnoreCase))
                            SetScannedData("" + (value != null ? value.ToString() : null), null);
                        else if (string.Equals(name, SessionKeys.BarcodeData, StringComparison.OrdinalIgnoreCase))
                            SetScannedData(string.Empty, value as BarcodeData);

                        // MC-1963
                        DisposeOldObjectInSession(old);
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// при необходимости удалим старый объект, если и в sessionObjects нет на него ссылки
        /// </summary>
        /// <param name="oldObj"></param>
        private void DisposeOldObjectInSession(object oldObj)
        {
            //если есть необходимость и старый объект не нужно, то убиваем
            if (IsNeedDisposeOldObjectInSession(oldObj) && !sessionObjects.ContainsValue(oldObj))
            {
                try
                {
                    (oldObj as IDisposable).Dispose();
                }
                catch (Exception e)
                {
                    Log.Write("Ошибка при вызове Dispose для старого объекта в сессии.", e);
                }
            }
        }

        /// <summary>
        /// Only IDisposable values qualify, excluding controls and list items, which can still be
        /// shown or referenced elsewhere after leaving the session.
        /// </summary>
        private bool IsNeedDisposeOldObjectInSession(object oldObj)
        {
            //Можно удалить только если это Dispose'bl... но не Форма и вроде как не ListItem (MC-1963)
            if ((!(oldObj is IDisposable)) || (oldObj is System.Windows.Forms.Control) || (oldObj is ListItem))
            {
                return false;
            }

            return true;
        }

        internal void SetScannedData(string scannedBarcode, BarcodeData barcodeData)
        {
            SetScannedData(scannedBarcode, barcodeData, null);
        }

        /// <summary>
        /// Writes the barcode pair straight into the table, without events or disposal. A non-empty
        /// barcode is stored and, with no BarcodeData given, one is built from it: "123" with null
        /// data stores "123" and new BarcodeData("123"). An empty barcode with data stores the
        /// data's raw barcode; an empty barcode without data removes both keys.
        /// </summary>
        internal void SetScannedData(string scannedBarcode, BarcodeData barcodeData, string scannedBarcodeVariableName)
        {
            if (alreadySet)
                return;

            var varName = string.IsNullOrEmpty(scannedBarcodeVariableName) ? SessionKeys.ScannedBarcode : scannedBarcodeVariableName;
            if (string.IsNullOrEmpty(scannedBarcode))
            {
                if (barcodeData != null)
                {
                    // With the default name the raw text goes straight into the table; a custom
                    // name is assigned as an expression, which may be a path such as a document
                    // field, with the guard raised for the nested write.
                    if (string.IsNullOrEmpty(scannedBarcodeVariableName))
                    {
                        sessionObjects[varName] = barcodeData.BarcodeRaw;
                    }
                    else
                    {
                        alreadySet = true;
                        try
                        {
                            AssignChange change;
                            SetTemplateValue(varName, barcodeData.BarcodeRaw, out change);
                        }
                        finally
                        {
                            alreadySet = false;
                        }
                    }
                    sessionObjects[SessionKeys.BarcodeData] = barcodeData;
                }
                else
                {
                    sessionObjects.Remove(varName);
                    sessionObjects.Remove(SessionKeys.BarcodeData);
                }
            }
            else
            {
                if (string.IsNullOrEmpty(scannedBarcodeVariableName))
                {
                    sessionObjects[varName] = scannedBarcode;
                }
                else
                {
                    alreadySet = true;
                    try
                    {
                        AssignChange change;
                        SetTemplateValue(varName, scannedBarcode, out change);
                    }
                    finally
                    {
                        alreadySet = false;
                    }
                }
                if (barcodeData == null)
                    barcodeData = new BarcodeData(scannedBarcode);
                sessionObjects[SessionKeys.BarcodeData] = barcodeData;
            }
        }

        /// <summary>
        /// Copies into the existing document object so that anything holding it keeps seeing the
        /// update. Each public settable property is copied by name through SetField and GetField,
        /// and get-only list properties are emptied and refilled element by element. Returns false
        /// if either document is null or anything throws.
        /// </summary>
        private bool PathDocument(Document document, Document documentNew)
        {
            if (document != null && documentNew != null)
            {
                try
                {
                    PropertyInfo[] infos = documentNew.GetType().GetProperties();
                    foreach (var info in infos)
                    {
                        // Fields is skipped in the property loop because it is rebuilt separately
                        // below: cleared, then filled again from the new document's fields.
                        if (!string.Equals(info.Name, "Fields", StringComparison.OrdinalIgnoreCase))
                        {
                            if (info.GetSetMethod() != null)
                            {
                                document.SetField(info.Name, documentNew.GetField(info.Name));
                            }
                            else if (IsList(info.PropertyType))
                            {
                                IList list = document.GetField(info.Name) as IList;
                                IList listNew = documentNew.GetField(info.Name) as IList;
                                list.Clear();
                                foreach (object obj in listNew)
                                    list.Add(obj);
                            }

                        }
                    }

                    document.Fields.Clear();
                    foreach (FieldValue fieldValue in documentNew.Fields)
                        document.SetField(fieldValue.FieldName, fieldValue.Value);
                }
                catch (Exception exception)
                {
                    Log.Write(LR.Get("Error updating the current document"), exception);
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks the interfaces the type implements, generic or not. A property declared as an
        /// interface type such as IList&lt;T&gt; is not matched, because GetInterfaces on an
        /// interface returns only its base interfaces.
        /// </summary>
        public bool IsList(Type type)
        {
            foreach (Type interfType in type.GetInterfaces())
            {
                if (interfType == typeof(IList))
                {
                    return true;
                }
                if (interfType.IsGenericType && interfType.GetGenericTypeDefinition() == typeof(IList<>))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A key stored with a null value still counts as present; the lookup ignores case.
        /// </summary>
        public bool Contains(string name)
        {
            return this.sessionObjects.ContainsKey(name);
        }

        /// <summary>
        /// Static and internal: fires on every SetWithoutEvent call and when a session is cleared,
        /// before any change check.
        /// </summary>
        internal static event EventHandler<ValueChangedEventArgs> ValueChangedForDebugger;
        public event EventHandler<ValueChangedEventArgs> ValueChanged;
        public static event EventHandler<ValueChangedEventArgs> OnGeneralValueChanged;

        /// <summary>
        /// Instance handlers run first, then the static handlers shared by all sessions; each
        /// receives its own event argument object.
        /// </summary>
        public void OnValueChanged(string strName, object objValue)
        {
            //запускаем событие только для этого номера сессии
            if (this.ValueChanged != null)
                this.ValueChanged(this, new ValueChangedEventArgs(strName, objValue));
            //запускаем сообщение для всех сессий
            if (OnGeneralValueChanged != null)
                OnGeneralValueChanged(this, new ValueChangedEventArgs(strName, objValue));
        }

        /// <summary>
        /// Очищает текущую сессию
        /// </summary>
        public void ClearSession()
        {
            // Disposal may be queued to the UI thread by DisposeSessionObjectSafe, so it can
            // finish after this method has already cleared the table.
            lock (sessionObjects.SyncRoot)
            {
                foreach (var o in sessionObjects.Values)
                {
                    DisposeSessionObjectSafe(o);
                }

                if (ValueChangedForDebugger != null)
                    ValueChangedForDebugger(this, new ValueChangedEventArgs("CurrentForm", null));

                if (MainApp.IsDebug)
                    MainApp.Debugger.ActionSessionClear();
            }

            // The reflection cache is cleared along with the variables.
            ReflectionCache.Clear();
            sessionObjects.Clear();

        }

        /// <summary>
        /// Removes only the workflow completion flags so the next run starts unfinished, keeping
        /// all other variables; Remove also offers each value for disposal.
        /// </summary>
        public void ClearSessionPartly()
        {
            Remove(SessionKeys.WorkflowFinishedOnError);
            Remove(SessionKeys.GroupFinished);
            Remove("GlobalFinished");
            Remove("ImmediatelyAborted");
            Remove("ImmediatelyFinished");
            Remove("LocalFinished");
        }

        /// <summary>
        /// Разрушает объект в сессии
        /// </summary>
        /// <param name="obj"></param>
        private void DisposeSessionObjectSafe(object obj)
        {
            // Disposal runs on the owner form's thread: called from another thread it queues
            // itself through BeginInvoke and returns at once.
            if (FormStack.OwnerForm.InvokeRequired)
            {
                FormStack.OwnerForm.BeginInvoke(new WaitCallback(DisposeSessionObjectSafe), obj);
                return;
            }

            if (obj == null) return;
            if (!(obj is IDisposable)) return;
            // Pictures, controls and images still held by ImageCache are left alone, as they can
            // be in use elsewhere; exceptions from Dispose are swallowed.
            if (obj is Picture) return;
            if (obj is System.Windows.Forms.Control) return;
            if (obj is Image)
            {
                if (ImageCache.ContainsCached(obj as Image)) return;
                if (ImageCache.ContainsDynamic(obj as Image)) return;
            }

            try
            {
                (obj as IDisposable).Dispose();
            }
            catch { }
        }

        /// <summary>
        /// A missing key is harmless: the null value is skipped by the disposal check and
        /// Hashtable.Remove ignores an absent key.
        /// </summary>
        public void Remove(string name)
        {
            lock (sessionObjects.SyncRoot)
            {
                object old = sessionObjects[name];
                DisposeSessionObjectSafe(old);

                if (MainApp.IsDebug)
                {
                    MainApp.Debugger.RemoveActionSessionValue(name);
                }

                sessionObjects.Remove(name);
            }
        }


        /// <summary>
        /// Сериализация значений сессии
        /// </summary>
        /// <returns></returns>
        public SessionPairCollection Save()
        {
            // Takes the pairs under the table's lock so a concurrent write cannot break the
            // enumeration.
            SessionPairCollection states = new SessionPairCollection();
            lock (sessionObjects.SyncRoot)
            {
                foreach (DictionaryEntry entry in sessionObjects)
                {
                    SessionPair sp = new SessionPair((string)entry.Key, entry.Value);
                    states.Add(sp);
                }
            }
            return states;
        }

        /// <summary>
        /// Replaces the whole table without disposing the old values. Pairs with a null key are not
        /// stored, yet every pair, that one included, is announced through OnValueChanged.
        /// </summary>
        public void Restore(SessionPairCollection sessionState)
        {
            if (sessionState == null)
                throw new Exception("ActionSession.Restore error: cannot restore session.");

            sessionObjects.Clear();

            foreach (SessionPair sp in sessionState)
            {
                if (sp.Key != null)
                    sessionObjects.Add(sp.Key, sp.Object);
                this.OnValueChanged(sp.Key, sp.Object);
            }
        }

        /// <summary>
        /// Обертка, возвращающая строку
        /// </summary>
        public string Eval(string template)
        {
            return ProcessTemplateToString(template);
        }
        /// <summary>
        /// Обертка, возвращающая строку
        /// </summary>
        public string ProcessTemplateToString(string template)
        {
            // Goes through ProcessTemplate(string), which resolves to the removeUnnecessarySymbols
            // overload.
            return this.ProcessTemplate(template).ToFormattedString();
        }

        public TextBlock ProcessTemplate(string template)
        {
            // C# prefers the overload that needs no default arguments, so this call reaches
            // ProcessTemplate(string, bool removeUnnecessarySymbols), not the one with
            // fParseNewLines and fTrim.
            return ProcessTemplate(template, true);
        }

        /// <summary>
        /// Reached only when all three arguments are given, since any two-argument call binds to
        /// the removeUnnecessarySymbols overload.
        /// </summary>
        public TextBlock ProcessTemplate(string template, bool fParseNewLines, bool fTrim = true)
        {
            return SessionHelper.ProcessTemplate(null, template, false, fParseNewLines, fTrim, this);
        }

        //раскомпилирует заданный шаблон согласно загруженной сессии

        public TextBlock ProcessTemplate(string template, bool removeUnnecessarySymbols)
        {
            return ProcessTemplate(null, template, removeUnnecessarySymbols);
        }

        public TextBlock ProcessTemplate(object source, string template, bool removeUnnecessarySymbols)
        {
            return SessionHelper.ProcessTemplate(source, template, removeUnnecessarySymbols, this);
        }

        public object FindTemplateValue(string name)
        {
            // Uses expressionGuaranteed false; the indexer passes true for braced names.
            return FindTemplateValue(name, false);
        }


        /// <summary>
        /// Ищет значение переменной по имени
        /// </summary>
        /// <param name="name"></param>
        public object FindTemplateValue(string name, bool expressionGuaranteed)
        {
            return this._FindTemplateValue(name, expressionGuaranteed);
        }

        public object _FindTemplateValue(string name, bool expressionGuaranteed)
        {
            return SessionHelper.FindTemplateValue(name, expressionGuaranteed, this);
        }

        /// <summary>
        /// Each tracked property write made during the evaluation is appended to lastChanges by
        /// SetPropertyValue, and that list is handed to SessionHelper.
        /// </summary>
        public AssignChange[] EvaluateCode(string code)
        {
            return SessionHelper.EvaluateCode(code, this, this.lastChanges);
        }
        /// <summary>
        /// Names resolve through the given scope, yet tracked changes are still collected into this
        /// session's lastChanges list.
        /// </summary>
        public AssignChange[] EvaluateCode(string code, ILocalScope localScope)
        {
            return SessionHelper.EvaluateCode(code, localScope, this.lastChanges);
        }

        public object EvaluateExpression(string expression)
        {
            return SessionHelper.EvaluateExpression(expression, this);
        }


        /// <summary>
        /// Изменить значение шаблонной переменной
        /// </summary>
        /// <param name="name">Имя параметра</param>
        /// <param name="value">значение</param>
        /// <remarks>Примечание: кидает исключения в случае невозможности присвоить.</remarks>
        public void SetTemplateValue(string name, object value, out AssignChange change)
        {
            // The value is parked in the table under "__value__" without events, then an
            // assignment expression is compiled and run against this session, so the target can be
            // any path: "{Document.Qty}" with 5 runs "Document.Qty = __value__". The change comes
            // from lastChange as set by SetPropertyValue, and failures are logged and rethrown.
            try
            {
                change = null;

                if (string.IsNullOrEmpty(name))
                    throw new ArgumentException(LR.Get("The path cannot be empty or null"));
                if (name == "{null}")
                    throw new ArgumentException(LR.Get("Value {null} cannot be changed"));

                // Only a name with braces at both ends loses them; "Qty" and "{Qty}" assign the
                // same target.
                if (name[0] == '{' && name[name.Length - 1] == '}')
                    name = name.Substring(1, name.Length - 2);

                this.sessionObjects["__value__"] = value;
                CompiledExpression.Compile(name + " = " + "__value__").Evaluate(this);
                change = lastChange;
            }
            catch (Exception e)
            {
                Log.Write(String.Format("ActionSession.SetTemplateValue({0}, {1}):", name, value), e);
                throw;
            }
        }

        /// <summary>
        /// Определить значение любой ячейки или объекта по имени
        /// gets a variable-object by name.
        /// This method essential to make an expression parser independent, part of the engine (not this internally classes).
        /// </summary>
        protected virtual object GetVariableValueInt(string name)
        {
            // Built-in names are matched first, ignoring case, so a session variable with the same
            // name, such as "Math", can only be read through the item, this or selectedproduct
            // cases or not at all. After them come Scanner, RFID, document types, tables, session
            // variables, global values and resource blocks; anything else yields null.
            if (sessionObjects == null) return name;  // У нас есть внутренние списки, которые подразумевают, что на выходе будет именно name (например, это значения для переключения дизайна элементов)

            switch (name.ToLowerInvariant())
            {
                case "item":
                case "this":
                case "selectedproduct":
                    return this.sessionObjects[name];
                // The description stands in only while no document object exists; with neither set
                // the result is null.
                case "document":
                    // The description is used only while no document object exists.
                    if (this.Document == null && this.DocumentDescription != null)
                        return this.DocumentDescription;
                    return this.Document;
                case "unknownproduct":
                    return ProductsManager.UnknownProduct;
                case "currentwarehouse":
                    return MainApp.CurrentWarehouse;
                case "currentuser":
                    return MainApp.CurrentUser;
                case "currentgroup":
                    return MainApp.CurrentGroup;
                case "server":
                    return Server.Current;
                // Read anew on every evaluation, so two references in one expression can differ.
                case "currentdate":
                    return DateTime.Now;
                case "emptydate":
                    return DateTime.MinValue;
                case "warehouses":
                    return Environment.Warehouses;
                case "globalvars":
                    return GlobalVars.GetOne();
                case "empty":
                    return string.Empty;
                case "null":
                    return null;
                case "true":
                    return true;
                case "false":
                    return false;
                case "products":
                    return ProductsAccessObject.GetObject();
                case "screen":
                    return CommonDevice.Current.Screen.Size;
                case "form":
                    return ActionSession.pseudoForm;
                case "app":
                    return MainApp.GetOne();
                case "device":
                    return CommonDevice.Current;
                case "deviceinfo":
                    return AdvancedOps.FillDeviceInfo(true);
                case "authorization":
                    // Resolved once through a global-qualified expression and cached in
                    // authorizationObj; a null result is looked up again next time.
                    if (this.authorizationObj == null)
                    {
                        this.authorizationObj = this.FindTemplateValue("global::Alnotor.Warehouse.Authorization", true);
                    }
                    return this.authorizationObj;
                case "documentstorage":
                    return DocumentStorageAccessObject.GetObject();
                case "go":
                    return GO.GetGO();
                case "stringoperations":
                    return Alnotor.StringOperations.Get();
                case "math":
                case "mathoperations":
                    return MathOps.GetMath();
                case "checkmark":
                    return CheckMark.Instance;
                case "buffer":
                    {
                        // Created on first use and stored without raising events, so later reads
                        // return the same collection.
                        var bufferValue = sessionObjects["buffer"];
                        if(bufferValue == null)
                        {
                            bufferValue = new DocumentItemCollection();
                            this.SetWithoutEvent("buffer", bufferValue);
                        }
                        return bufferValue;
                    }
                case "_to":
                    return EnvironmentTest.EnvironmentTestUtils.Instance;
                case "printing":
                    return PrintingAccessObject.GetPrintingAccessObject();
            }
            if (string.Equals(name, "Scanner", StringComparison.OrdinalIgnoreCase))
            {
                if (CommonDevice.Current == null) return null;
                return CommonDevice.Current.Scanner;
            }
            if (string.Equals(name, "RFID", StringComparison.OrdinalIgnoreCase))
            {
                // Tries to load the reader before returning the device's Rfid member; with no
                // current device the result is null.
                RfidAccessing.TryLoadRfidReader();
                if (CommonDevice.Current != null)
                    return CommonDevice.Current.Rfid;
                return null;
            }


            DocumentType docType = Environment.DocumentTypes.FindByName(name);
            if (docType != null)
                return docType;
            DocumentTableInfo tableInfo = Environment.Tables.FindByName(name);
            // Each lookup of a table name wraps it in a new HybridTable, so two reads do not
            // return the same object.
            if (tableInfo != null)
                return new HybridTable(tableInfo);

            if (this.sessionObjects.ContainsKey(name))
            {
                return this.sessionObjects[name];
            }
            if (globalVals.ContainsKey(name))
            {
                return globalVals[name];
            }

            if (ResourcesManager.ContainsResourceBlock(name))
                return ResourcesManager.GetAccessor(name);

            return null;
        }
        object ILocalScope.GetVariableValue(string name)
        {
            return GetVariableValueInt(name);
        }
        /// <summary>
        /// Scripts assign variables through SetWithoutEvent, so expression assignments raise no
        /// ValueChanged events.
        /// </summary>
        void ILocalScope.SetVariableValue(string name, object value)
        {
            this.SetWithoutEvent(name, value);
        }

        protected virtual object GetPropertyValueInt(object obj, string propertyName)
        {
            // Braces in the property name are stripped. IExpandable objects are read as fields,
            // all others through Reflection; a failed read yields null only when the object's type
            // carries IgnoreMissingMemberExceptionsAttribute, otherwise the exception is rethrown.
            if (obj == null) return null;

            if (propertyName.IndexOfAny(new char[] { '{', '}' }) != -1)
                propertyName = propertyName.Replace("{", "").Replace("}", "");
            try
            {
                IExpandable expandable = obj as IExpandable;
                if (expandable != null)
                    return expandable.GetField(propertyName);
                return Reflection.GetPropertyValue(obj, propertyName);
            }
            catch
            {
                var attrs = obj.GetType().GetCustomAttributes(typeof(IgnoreMissingMemberExceptionsAttribute), true);
                if (attrs != null && attrs.Length > 0)
                    return null;
                throw;
            }
        }
        object ILocalScope.GetPropertyValue(object obj, string propertyName)
        {
            return GetPropertyValueInt(obj, propertyName);
        }
        /// <summary>
        /// Writes are tracked as AssignChange only for a document's own fields, declared or current
        /// items and rows of a document table; other objects are written without a record.
        /// </summary>
        void ILocalScope.SetPropertyValue(object obj, string propertyName, object value)
        {
            if (propertyName.IndexOfAny(new char[] { '{', '}' }) != -1)
                propertyName = propertyName.Replace("{", "").Replace("}", "");
            // Documents and items must already have the field, or MissingFieldException is thrown
            // before anything is written; rows and other Expandable objects are set without that
            // check.
            if (obj is Expandable)
            {
                var expandable2 = obj as Expandable;
                if (obj is Document)
                {
                    if (!expandable2.ContainsField(propertyName)) throw new MissingFieldException(string.Format(LR.Get("When writing a value along the path ' {0}', the field '{1} ' was not found."), "", obj.GetType().FullName + "." + propertyName));
                    lastChange = new AssignChange(obj, propertyName, value);
                    lastChanges.Add(lastChange);
                }
                else if (obj is DocumentItem)
                {
                    if (!expandable2.ContainsField(propertyName)) throw new MissingFieldException(string.Format(LR.Get("When writing a value along the path ' {0}', the field '{1} ' was not found."), "", obj.GetType().FullName + "." + propertyName));
                    var item = obj as DocumentItem;
                    if (item.IsDeclaredItem || item.IsCurrentItem)
                    {
                        lastChange = new AssignChange(item, propertyName, value);
                        lastChanges.Add(lastChange);
                    }
                }
                else if (obj is Row)
                {
                    var row = obj as Row;
                    var table = row.ParentTable as DocumentTable;
                    if (table != null && table.IsTableInDocument)
                    {
                        lastChange = new AssignChange(row, propertyName, value, table);
                        lastChanges.Add(lastChange);
                    }
                }
                (obj as Expandable).SetField(propertyName, value);
                return;
            }
            // Writing a property on an item collection writes it on every item. A document-type
            // column is converted to the column's native type first; any other name must be a
            // public property of DocumentItem, or MissingFieldException is thrown.
            if (obj is DocumentItemCollection)
            {
                var collection = obj as DocumentItemCollection;
                //Конкретно поля не нужно присваивать всему, список лишь "пустое поле" для остальных значений  
                if (this.documentType != null && this.documentType.Columns.Contains(propertyName))
                {
                    var type = this.documentType.Columns[propertyName].FieldNativeType;
                    foreach (DocumentItem item in collection)
                    {
                        if (item.IsDeclaredItem || item.IsCurrentItem)
                        {
                            lastChange = new AssignChange(item, propertyName, value);
                            lastChanges.Add(lastChange);
                        }
                    }
                    (obj as DocumentItemCollection).SetFieldValue(propertyName, Convertion.Convert(value, type));
                }
                else if (typeof(DocumentItem).GetProperty(propertyName) == null)
                {
                    throw new MissingFieldException(string.Format(LR.Get("When writing a value along the path ' {0}', the field '{1} ' was not found."), "", obj.GetType().FullName + "." + propertyName));
                }
                else
                {
                    foreach (DocumentItem item in collection)
                    {
                        if (item.IsDeclaredItem || item.IsCurrentItem)
                        {
                            lastChange = new AssignChange(item, propertyName, value);
                            lastChanges.Add(lastChange);
                        }
                    }
                    (obj as DocumentItemCollection).SetFieldValue(propertyName, value);
                }
                return;
            }
            if (obj is IExpandable)
            {
                (obj as IExpandable).SetField(propertyName, value);
                return;
            }
            // The lookup ignores case and also finds static and non-public properties, but a value
            // is written only through a public setter, converted to the property's type; without
            // one the write is dropped without an error.
            PropertyInfo info = obj.GetType().GetProperty(propertyName, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            if (info != null && info.CanWrite && info.GetSetMethod(false) != null)
            {
                info.SetValue(obj, Convertion.Convert(value, info.PropertyType), null);
            }
        }

        /// <summary>
        /// CDATA is built directly from the arguments. Any other name is looked up
        /// case-insensitively among this session's public methods, so "is_of_type" calls
        /// Is_Of_Type. An overloaded name such as FindTemplateValue makes GetMethod throw
        /// AmbiguousMatchException, and InvokeMember then picks the overload from the arguments; an
        /// unknown name throws MissingMethodException.
        /// </summary>
        object ILocalScope.InvokeFunction(string name, object[] args)
        {
            if (string.Equals(name, "CDATA", StringComparison.OrdinalIgnoreCase))
            {
                return new CDATA(args);
            }
            MethodInfo method;
            try
            {
                method = GetType().GetMethod(name, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public);
            }
            catch (AmbiguousMatchException)
            {
                return GetType().InvokeMember(name, BindingFlags.InvokeMethod | BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public, null, this, args);
            }
            if (method == null)
                throw new MissingMethodException("unknown function '" + name + "'");
            return method.Invoke(this, args);
        }

        /// <summary>
        /// Static and shared by every session, with keys compared ignoring case;
        /// GetVariableValueInt checks it only after the session's own variables, so a session value
        /// with the same key hides it.
        /// </summary>
        private static Hashtable globalVals = Hashtable.Synchronized(new Hashtable(StringComparer.OrdinalIgnoreCase));
        public static void SetGlobalValue(string key, object val)
        {
            globalVals[key] = val;
        }

        /// <summary>
        /// A snapshot for the debugger: session variables first, then global values whose keys the
        /// session does not already hold, matching what a script would actually read.
        /// </summary>
        List<KeyValuePair<string, object>> IDebugLocalScope.GetSessionObjects()
        {
            List<KeyValuePair<string, object>> res = new List<KeyValuePair<string, object>>();
            lock (sessionObjects.SyncRoot)
            {
                foreach (DictionaryEntry entry in sessionObjects)
                {
                    res.Add(new KeyValuePair<string, object>((string)entry.Key, entry.Value));
                }
            }
            if (globalVals != null && globalVals.Count > 0)
            {
                foreach (DictionaryEntry entry in globalVals)
                {
                    var key = entry.Key as string;
                    if (key != null && !sessionObjects.ContainsKey(key))
                    {
                        res.Add(new KeyValuePair<string, object>(key, entry.Value));
                    }
                }
            }
            return res;
        }

        /// <summary>The session's error message (its value "ErrorMessage"; the scan statistics watch it). Written from its caller.</summary>
        public string ErrorMessage
        {
            // Yields null when the stored value is not a string or was never set, as in sessions
            // built by the private constructor.
            get { return this["ErrorMessage"] as string; }
        }
    }
}
