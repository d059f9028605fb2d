/*
 * Builds the configuration for one operation and provides small typed setters and adders for
 * configuration objects. CreateOperation makes an Operation with one parameter field and one
 * return field, both typed as "Object". Its actions come from a CreateActionCollection2 delegate.
 * InitializeOperations puts that operation into a new collection held in the operations field,
 * which the constructor leaves null until then. Every static helper takes its target or collection
 * as object and casts it to one concrete Alnotor type before setting a property or calling Add, so
 * a wrong runtime type throws InvalidCastException at the cast.
 */
using System.Runtime.CompilerServices;
using System;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;
using Alnotor.CompactForms;
using Alnotor.Barcoding;
using System.Drawing;
using System.Windows.Forms;
namespace Jallaza.Printing
{
public partial class SolnoRixConfiguration : global::Alnotor.Warehouse.Compact.IEnvironmentExtension
{
/// <summary>
/// Builds a new Operation on each call and keeps no state of its own; InitializeOperations is its
/// only caller in this class.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
private Operation CreateOperation()
{
Operation operation = new Operation();
// The name is looked up from StringTable.LookupTable.W49clf3UP with an integer key, and the same
// lookup names the parameter and the return field below.
SetOperationName(operation, StringTable.LookupTable.W49clf3UP(5328));
// Only a delegate to CreateActionCollection2 is stored here, so no actions are built now; they are
// built only when something invokes ActionsCreateCall.
operation.ActionsCreateCall = new ActionsCreate(CreateActionCollection2);
// default(InheritableBool) is that type's zero default and is passed explicitly rather than
// chosen.
SetOperationFullscreen(operation, default(InheritableBool));

// The single input parameter for the operation, filled in before it is added to the parameters
// collection.
FieldInfo parameter = new FieldInfo();
SetFieldInfoFieldName(parameter, StringTable.LookupTable.W49clf3UP(9890));
// TypeCode.Object.ToString() yields the enum member name "Object", so the type is stored as that
// string and not as a Type.
parameter.FieldType = System.TypeCode.Object.ToString();
// The value template is set to the empty string instead of being left unset.
SetFieldInfoValueTemplate(parameter, "");
SetFieldInfoEanAI(parameter, default(Ean128AI));
// The parameter goes into the collection only after its name, type, template and EAN AI are set,
// so the collection never holds a half-filled field.
AddFieldInfoToCollection(GetOperationParameters(operation), parameter);

// The return field gets the same settings as the parameter, plus ReturnNull.
ReturnFieldInfo returnField = new ReturnFieldInfo();
// ReturnNull is set to false explicitly, ahead of the shared field settings.
returnField.ReturnNull = false;
SetFieldInfoFieldName(returnField, StringTable.LookupTable.W49clf3UP(18230));
((FieldInfo)returnField).FieldType = System.TypeCode.Object.ToString();
SetFieldInfoValueTemplate(returnField, "");
// The returns collection is cast to FieldInfoCollection and returnField to FieldInfo for the Add
// on the next line, so Add receives it as a plain FieldInfo.
SetFieldInfoEanAI(returnField, default(Ean128AI));
((FieldInfoCollection)GetOperationReturns(operation)).Add((FieldInfo)returnField);

// The result holds exactly one parameter and one return field.
return operation;
}
/// <summary>
/// Replaces whatever the operations field held with a new collection, so calling it twice leaves
/// one operation and not two.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
private void InitializeOperations()
{
// A fresh collection is created before CreateOperation runs, so operations is never left null once
// this method has started adding.
operations = new OperationCollection();
// CreateOperation runs fully before the add, so a failure inside it leaves operations as an empty
// collection.
AddOperationToCollection(this.operations, CreateOperation());
}

    /// <summary>
    /// Sets both configuration fields to null; operations stays null until InitializeOperations
    /// runs.
    /// </summary>
    public SolnoRixConfiguration()
    {
// Reference fields already default to null, so this assignment only restates the initial state.
documentTypes = null;
operations = null;

    }

        /// <summary>
        /// Casts both arguments, then returns the int result of DocumentTypeCollection.Add. For
        /// example, a null collection throws NullReferenceException when Add is called.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int AddDocumentType(object collection, object value) => ((DocumentTypeCollection)collection).Add((DocumentType)value);

        /// <summary>
        /// Every string setter casts value with (System.String). A null value passes the cast and
        /// is assigned as null. A non-string such as the int 5 throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetActionId(object target, object value) => ((global::Alnotor.Warehouse.Compact.Action)target).Id = (System.String)value;

        /// <summary>
        /// Sets the Action's NextDirection string; the same cast rules apply as for SetActionId.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetActionNextDirection(object target, object value) => ((global::Alnotor.Warehouse.Compact.Action)target).NextDirection = (System.String)value;

        /// <summary>
        /// Target must be an AssignAction or a type derived from it, because the cast is to
        /// AssignAction and not to Action.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAssignActionExpression(object target, object value) => ((global::Alnotor.Warehouse.Compact.AssignAction)target).Expression = (System.String)value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetActionName(object target, object value) => ((global::Alnotor.Warehouse.Compact.Action)target).Name = (System.String)value;

        /// <summary>
        /// YesDirection and, in SetConditionActionNoDirection, NoDirection are the two string
        /// branches of a ConditionAction; each is set by its own helper.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetConditionActionYesDirection(object target, object value) => ((global::Alnotor.Warehouse.Compact.ConditionAction)target).YesDirection = (System.String)value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetConditionActionExpression(object target, object value) => ((global::Alnotor.Warehouse.Compact.ConditionAction)target).Expression = (System.String)value;

        /// <summary>
        /// Value is cast to the Alnotor Compact Action type, named in full so it does not clash
        /// with System.Action from the System import.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int AddAction(object collection, object value) => ((ActionCollection)collection).Add((global::Alnotor.Warehouse.Compact.Action)value);

        /// <summary>
        /// Returns the System.Drawing known color White, for use with the BackColor and ForeColor
        /// setters below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetWhiteColor() => Color.White;

        /// <summary>
        /// Color setters take a typed Color, so only the target is cast; the value needs no
        /// conversion.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFormattedPageActionBackColor(object target, Color value) => ((global::Alnotor.Warehouse.Compact.FormattedPageAction)target).BackColor = value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLabelPageBlockAlign(object target, ContentAlignment value) => ((global::Alnotor.Warehouse.Compact.LabelPageBlock)target).Align = value;

        /// <summary>
        /// Border setters take plain ints and pass them through unchanged. Each side and AllBorder
        /// is a separate property, so the order in which callers set them is left to the
        /// FormattedPageBlock type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFormattedPageBlockForeColor(object target, Color value) => ((global::Alnotor.Warehouse.Compact.FormattedPageBlock)target).ForeColor = value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFormattedPageBlockLeftBorder(object target, int value) => ((global::Alnotor.Warehouse.Compact.FormattedPageBlock)target).LeftBorder = value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFormattedPageBlockRightBorder(object target, int value) => ((global::Alnotor.Warehouse.Compact.FormattedPageBlock)target).RightBorder = value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFormattedPageBlockAllBorder(object target, int value) => ((global::Alnotor.Warehouse.Compact.FormattedPageBlock)target).AllBorder = value;

        /// <summary>
        /// Returns the Blocks collection as object. It is meant to be passed to
        /// AddFormattedPageBlock, which casts it back to FormattedPageBlockCollection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFormattedPageActionBlocks(object target) => ((global::Alnotor.Warehouse.Compact.FormattedPageAction)target).Blocks;

        /// <summary>
        /// Throws InvalidCastException if given any collection other than a
        /// FormattedPageBlockCollection, such as the result of GetRfidReadActionColumns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int AddFormattedPageBlock(object collection, object value) => ((FormattedPageBlockCollection)collection).Add((global::Alnotor.Warehouse.Compact.FormattedPageBlock)value);

        /// <summary>
        /// Height is passed through as given; the helper does not check the range.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEmptyPageBlockHeight(object target, int value) => ((global::Alnotor.Warehouse.Compact.EmptyPageBlock)target).Height = value;

        /// <summary>
        /// Returns the known color Black, the counterpart of GetWhiteColor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetBlackColor() => Color.Black;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFormattedPageBlockTopBorder(object target, int value) => ((global::Alnotor.Warehouse.Compact.FormattedPageBlock)target).TopBorder = value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFormattedPageBlockBottomBorder(object target, int value) => ((global::Alnotor.Warehouse.Compact.FormattedPageBlock)target).BottomBorder = value;

        /// <summary>
        /// LabelPageBlock and ButtonBlock each have their own Text setter, because each helper
        /// casts to exactly one block type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLabelPageBlockText(object target, object value) => ((global::Alnotor.Warehouse.Compact.LabelPageBlock)target).Text = (System.String)value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetButtonBlockText(object target, object value) => ((global::Alnotor.Warehouse.Compact.ButtonBlock)target).Text = (System.String)value;

        /// <summary>
        /// Direction is stored as a string on the ButtonBlock, in the same way as the direction
        /// strings on actions.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetButtonBlockDirection(object target, object value) => ((global::Alnotor.Warehouse.Compact.ButtonBlock)target).Direction = (System.String)value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetVisualActionTransactionNotch(object target, bool value) => ((global::Alnotor.Warehouse.Compact.VisualAction)target).TransactionNotch = value;

        /// <summary>
        /// Takes a typed InheritableBool, the same type CreateOperation passes as
        /// default(InheritableBool) for an Operation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetVisualActionFullscreen(object target, InheritableBool value) => ((global::Alnotor.Warehouse.Compact.VisualAction)target).Fullscreen = value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetVisualActionBackgroundImage(object target, object value) => ((global::Alnotor.Warehouse.Compact.VisualAction)target).BackgroundImage = (System.String)value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetConditionActionNoDirection(object target, object value) => ((global::Alnotor.Warehouse.Compact.ConditionAction)target).NoDirection = (System.String)value;

        /// <summary>
        /// The RfidReadAction setters from here down cast to RfidReadAction, so a plain
        /// VisualAction passed as target throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRfidReadActionCommand(object target, object value) => ((global::Alnotor.Warehouse.Compact.RfidReadAction)target).RfidCommand = (System.String)value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRfidReadActionScannedTag(object target, object value) => ((global::Alnotor.Warehouse.Compact.RfidReadAction)target).ScannedTag = (System.String)value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRfidReadActionScannedTags(object target, object value) => ((global::Alnotor.Warehouse.Compact.RfidReadAction)target).ScannedTags = (System.String)value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRfidReadActionOnTagScanned(object target, object value) => ((global::Alnotor.Warehouse.Compact.RfidReadAction)target).OnTagScanned = (System.String)value;

        /// <summary>
        /// Bool setters such as this one take a typed bool, so only the target cast can fail.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRfidReadActionUseRepetitiveTagReads(object target, bool value) => ((global::Alnotor.Warehouse.Compact.RfidReadAction)target).UseRepetitiveTagReads = value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRfidReadActionListBoxItems(object target, object value) => ((global::Alnotor.Warehouse.Compact.RfidReadAction)target).ListBoxItems = (System.String)value;

        /// <summary>
        /// Width takes a CompactForms Length value rather than an int, unlike the border setters
        /// that follow.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetItemsColumnWidth(object target, global::Alnotor.CompactForms.Length value) => ((global::Alnotor.Warehouse.Compact.ItemsColumn)target).Width = value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetItemsColumnLeftBorder(object target, int value) => ((global::Alnotor.Warehouse.Compact.ItemsColumn)target).LeftBorder = value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetItemsColumnTopBorder(object target, int value) => ((global::Alnotor.Warehouse.Compact.ItemsColumn)target).TopBorder = value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetItemsColumnBottomBorder(object target, int value) => ((global::Alnotor.Warehouse.Compact.ItemsColumn)target).BottomBorder = value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetItemsColumnAllBorder(object target, int value) => ((global::Alnotor.Warehouse.Compact.ItemsColumn)target).AllBorder = value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetItemsColumnBackColor(object target, Color value) => ((global::Alnotor.Warehouse.Compact.ItemsColumn)target).BackColor = value;

        /// <summary>
        /// Returns the Columns collection of an RfidReadAction as object, for AddItemsColumn to
        /// cast back to ItemsColumnCollection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRfidReadActionColumns(object target) => ((global::Alnotor.Warehouse.Compact.RfidReadAction)target).Columns;

        /// <summary>
        /// Returns the int result of ItemsColumnCollection.Add; value must be an ItemsColumn.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int AddItemsColumn(object collection, object value) => ((ItemsColumnCollection)collection).Add((global::Alnotor.Warehouse.Compact.ItemsColumn)value);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetItemsColumnAlign(object target, ContentAlignment value) => ((global::Alnotor.Warehouse.Compact.ItemsColumn)target).Align = value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRfidReadActionSelectedItem(object target, object value) => ((global::Alnotor.Warehouse.Compact.RfidReadAction)target).SelectedItem = (System.String)value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRfidReadActionPlaySuccessSounds(object target, bool value) => ((global::Alnotor.Warehouse.Compact.RfidReadAction)target).PlaySuccessSounds = value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRfidReadActionPlayFailSounds(object target, bool value) => ((global::Alnotor.Warehouse.Compact.RfidReadAction)target).PlayFailSounds = value;

        /// <summary>
        /// TriggerMode and Mode take typed Alnotor enums, so no conversion from object takes place.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRfidReadActionTriggerMode(object target, global::Alnotor.Warehouse.Compact.RfidTriggerMode value) => ((global::Alnotor.Warehouse.Compact.RfidReadAction)target).TriggerMode = value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRfidReadActionMode(object target, global::Alnotor.Warehouse.Compact.RfidReadMode value) => ((global::Alnotor.Warehouse.Compact.RfidReadAction)target).Mode = value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetVisualActionHeaderText(object target, object value) => ((global::Alnotor.Warehouse.Compact.VisualAction)target).HeaderText = (System.String)value;

        /// <summary>
        /// Keys is the Windows Forms flags enum. A combined value such as Keys.Control | Keys.F1 is
        /// kept as one value, and SetKeyToActionModifiers stores the modifier part in its own
        /// property.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetKeyToActionKey(object target, Keys value) => ((global::Alnotor.Warehouse.Compact.KeyToAction)target).Key = value;

        /// <summary>
        /// Action, Barcode and Condition on a KeyToAction are strings, each set by its own helper
        /// with the usual string cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetKeyToActionAction(object target, object value) => ((global::Alnotor.Warehouse.Compact.KeyToAction)target).Action = (System.String)value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetKeyToActionBarcode(object target, object value) => ((global::Alnotor.Warehouse.Compact.KeyToAction)target).Barcode = (System.String)value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetKeyToActionCondition(object target, object value) => ((global::Alnotor.Warehouse.Compact.KeyToAction)target).Condition = (System.String)value;

        /// <summary>
        /// Returns KeyJumps as object, for AddKeyToAction to cast back to KeyToActionCollection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetVisualActionKeyJumps(object target) => ((global::Alnotor.Warehouse.Compact.VisualAction)target).KeyJumps;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int AddKeyToAction(object collection, object value) => ((KeyToActionCollection)collection).Add((global::Alnotor.Warehouse.Compact.KeyToAction)value);

        /// <summary>
        /// AutoCloseTime is stored as given, including zero or negative values; any meaning is left
        /// to VisualAction.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetVisualActionAutoCloseTime(object target, int value) => ((global::Alnotor.Warehouse.Compact.VisualAction)target).AutoCloseTime = value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetVisualActionFooterText(object target, object value) => ((global::Alnotor.Warehouse.Compact.VisualAction)target).FooterText = (System.String)value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRfidReadActionWelcomeText(object target, object value) => ((global::Alnotor.Warehouse.Compact.RfidReadAction)target).WelcomeText = (System.String)value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRfidReadActionPowerValue(object target, object value) => ((global::Alnotor.Warehouse.Compact.RfidReadAction)target).PowerValue = (System.String)value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetItemsColumnFormat(object target, object value) => ((global::Alnotor.Warehouse.Compact.ItemsColumn)target).Format = (System.String)value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetItemsColumnRightBorder(object target, int value) => ((global::Alnotor.Warehouse.Compact.ItemsColumn)target).RightBorder = value;

        /// <summary>
        /// MaxTagsPerReading is passed through unchanged with no bounds check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRfidReadActionMaxTagsPerReading(object target, int value) => ((global::Alnotor.Warehouse.Compact.RfidReadAction)target).MaxTagsPerReading = value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetKeyToActionModifiers(object target, Keys value) => ((global::Alnotor.Warehouse.Compact.KeyToAction)target).Modifiers = value;

        /// <summary>
        /// OperationAction setters cast to OperationAction. OperationName is a string and is not
        /// checked here against the operations collection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOperationActionOperationName(object target, object value) => ((global::Alnotor.Warehouse.Compact.OperationAction)target).OperationName = (System.String)value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOperationActionAbortDirection(object target, object value) => ((global::Alnotor.Warehouse.Compact.OperationAction)target).AbortDirection = (System.String)value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOperationActionTransactionNotch(object target, bool value) => ((global::Alnotor.Warehouse.Compact.OperationAction)target).TransactionNotch = value;

        /// <summary>
        /// Returns the DocumentQuery held by the action. The SetDocumentQuery helpers below then
        /// change that object, not a copy made here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSelectDocumentLineActionQuery(object target) => ((global::Alnotor.Warehouse.Compact.SelectDocumentLineAction)target).Query;

        /// <summary>
        /// DocumentLines is a typed Alnotor value, so only the target cast applies.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDocumentQueryDocumentLines(object target, global::Alnotor.Warehouse.Compact.DocumentLines value) => ((global::Alnotor.Warehouse.Compact.DocumentQuery)target).DocumentLines = value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDocumentQueryCopySelection(object target, bool value) => ((global::Alnotor.Warehouse.Compact.DocumentQuery)target).CopySelection = value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDocumentQueryWhereExpression(object target, object value) => ((global::Alnotor.Warehouse.Compact.DocumentQuery)target).WhereExpression = (System.String)value;

        /// <summary>
        /// SessionVariable is a plain string stored on the SelectDocumentLineAction.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSelectDocumentLineActionSessionVariable(object target, object value) => ((global::Alnotor.Warehouse.Compact.SelectDocumentLineAction)target).SessionVariable = (System.String)value;

        /// <summary>
        /// The AcceptInDocumentAction flags and messages that follow each set one property. None of
        /// them depends on another having been set first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAcceptInDocumentActionCheckQuantity(object target, bool value) => ((global::Alnotor.Warehouse.Compact.AcceptInDocumentAction)target).CheckQuantity = value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAcceptInDocumentActionNoProductInDocumentMessage(object target, object value) => ((global::Alnotor.Warehouse.Compact.AcceptInDocumentAction)target).NoProductInDocumentMessage = (System.String)value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAcceptInDocumentActionIgnoreFieldsInDocument(object target, bool value) => ((global::Alnotor.Warehouse.Compact.AcceptInDocumentAction)target).IgnoreFieldsInDocument = value;

        /// <summary>
        /// Returns ComparingFieldNames as object. AddString casts it to
        /// Alnotor.Warehouse.StringCollection, not the System.Collections.Specialized type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAcceptInDocumentActionComparingFieldNames(object target) => ((global::Alnotor.Warehouse.Compact.AcceptInDocumentAction)target).ComparingFieldNames;

        /// <summary>
        /// Both arguments are cast. A null string passes the cast and goes to Add as null, and the
        /// int result of Add is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int AddString(object collection, object value) => ((global::Alnotor.Warehouse.StringCollection)collection).Add((System.String)value);

        /// <summary>
        /// QuantityErrorDirection and NoProductErrorDirection are separate string branches, each
        /// set on its own.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAcceptInDocumentActionQuantityErrorDirection(object target, object value) => ((global::Alnotor.Warehouse.Compact.AcceptInDocumentAction)target).QuantityErrorDirection = (System.String)value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAcceptInDocumentActionNoProductErrorDirection(object target, object value) => ((global::Alnotor.Warehouse.Compact.AcceptInDocumentAction)target).NoProductErrorDirection = (System.String)value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAcceptInDocumentActionUseSelectedLine(object target, bool value) => ((global::Alnotor.Warehouse.Compact.AcceptInDocumentAction)target).UseSelectedLine = value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAcceptInDocumentActionCheckDocumentInfill(object target, bool value) => ((global::Alnotor.Warehouse.Compact.AcceptInDocumentAction)target).CheckDocumentInfill = value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAcceptInDocumentActionOnlyInCurrentItems(object target, bool value) => ((global::Alnotor.Warehouse.Compact.AcceptInDocumentAction)target).OnlyInCurrentItems = value;

        /// <summary>
        /// DeclaredExpression is stored as a string; the helper does not parse it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAcceptInDocumentActionDeclaredExpression(object target, object value) => ((global::Alnotor.Warehouse.Compact.AcceptInDocumentAction)target).DeclaredExpression = (System.String)value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetQuestionActionWelcomeText(object target, object value) => ((global::Alnotor.Warehouse.Compact.QuestionAction)target).WelcomeText = (System.String)value;

        /// <summary>
        /// Returns ButtonTexts as object. GetQuestionActionButtonDirections returns
        /// ButtonDirections separately, so the two are filled in through separate calls.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetQuestionActionButtonTexts(object target) => ((global::Alnotor.Warehouse.Compact.QuestionAction)target).ButtonTexts;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetQuestionActionButtonDirections(object target) => ((global::Alnotor.Warehouse.Compact.QuestionAction)target).ButtonDirections;

        /// <summary>
        /// Returns the Columns of a DynamicTableBlock as object. It throws InvalidCastException if
        /// the target is an RfidReadAction, whose Columns has its own getter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDynamicTableBlockColumns(object target) => ((global::Alnotor.Warehouse.Compact.DynamicTableBlock)target).Columns;

        /// <summary>
        /// SinglePage is a typed bool on FormattedPageAction, set with no other checks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFormattedPageActionSinglePage(object target, bool value) => ((global::Alnotor.Warehouse.Compact.FormattedPageAction)target).SinglePage = value;

        /// <summary>
        /// Message is cast to string and set on a QuestionYesNoAction; a QuestionAction target
        /// fails the cast unless it is that derived type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetQuestionYesNoActionMessage(object target, object value) => ((global::Alnotor.Warehouse.Compact.QuestionYesNoAction)target).Message = (System.String)value;
}
}
