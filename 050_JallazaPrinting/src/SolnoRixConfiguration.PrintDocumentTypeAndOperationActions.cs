/*
 * Builds the configuration for one document type and for one flow of actions used by
 * SolnoRixConfiguration. CreatePrintDocumentType returns a new DocumentType with its switches set,
 * six columns appended in a fixed order, and a delegate to CreatePrintActions stored for later
 * use. CreateActionCollection2 returns a new ActionCollection of condition and assign actions
 * whose names, ids, expressions and directions come from StringTable.LookupTable by index. Neither
 * method keeps fields of its own, and each call allocates fresh objects, so callers get
 * independent instances.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;

using Alnotor.Barcoding;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;

namespace Jallaza.Printing
{
	public partial class SolnoRixConfiguration : IEnvironmentExtension
	{
		/// <summary>
		/// Builds a new DocumentType on every call, with nothing cached. NoInlining keeps the JIT
		/// from folding this long setup into its caller.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private DocumentType CreatePrintDocumentType()
		{
			DocumentType documentType = new DocumentType();
			// The same string entry, 15052, is used for both the name and the alias set below, so
			// the two match.
			SetDocumentTypeName(documentType, StringTable.LookupTable.GetString(15052));
			// Client creation is enabled, while every auto-create, auto-start and auto-open switch
			// that follows is set to false.
			documentType.ClientCreating = true;
			SetDocumentTypeAutoCreateNewDocument(documentType, false);
			SetDocumentTypeAutoStartNewDocumentCreation(documentType, false);
			documentType.AutoStartNewDocumentCreationForEmptyList = false;
			SetDocumentTypeAutoOpenSingleDocument(documentType, false);
			documentType.InaccessibleForDocumentAbsence = false;
			SetDocumentTypeShowDeclaredQuantities(documentType, false);
			SetDocumentTypeAlias(documentType, StringTable.LookupTable.GetString(15052));
			// Input and Output are both false, and the type is marked Virtual further down.
			SetDocumentTypeInput(documentType, false);
			SetDocumentTypeOutput(documentType, false);
			// Manual and barcode selection are both enabled, along with the server barcode check.
			SetDocumentTypeManualDocumentSelection(documentType, true);
			SetDocumentTypeBarcodeDocumentSelection(documentType, true);
			SetDocumentTypeCheckServerBarcodes(documentType, true);
			// Only a delegate is stored here. CreatePrintActions runs when something holding this
			// DocumentType invokes ActionsCreateCall, not while this method runs.
			documentType.ActionsCreateCall = new ActionsCreate(CreatePrintActions);
			SetDocumentTypeCyclic(documentType, false);
			SetDocumentTypeFullscreen(documentType, false);
			documentType.ManualExit = false;

			// Six columns are appended in this order. Five are typed String, and only the fifth
			// (index 4) is typed Int32.
			FieldInfo fieldInfo = new FieldInfo();
			SetFieldInfoFieldName(fieldInfo, StringTable.LookupTable.GetString(6330));
			SetFieldInfoFieldType(fieldInfo, TypeCode.String);
			fieldInfo.ValueTemplate = "";
			// default(Ean128AI) is the enum's zero value. It is passed through the helper here and
			// cast to int where EanAI is assigned directly, as in the next column.
			SetFieldInfoEanAI(fieldInfo, default(Ean128AI));
			AddFieldInfoToCollection(GetDocumentTypeColumns(documentType), fieldInfo);

			FieldInfo fieldInfo1 = new FieldInfo();
			SetFieldInfoFieldName(fieldInfo1, StringTable.LookupTable.GetString(10022));
			SetFieldInfoFieldType(fieldInfo1, TypeCode.String);
			SetFieldInfoValueTemplate(fieldInfo1, "");
			fieldInfo1.EanAI = (int)default(Ean128AI);
			((FieldInfoCollection)GetDocumentTypeColumns(documentType)).Add(fieldInfo1);

			FieldInfo fieldInfo2 = new FieldInfo();
			SetFieldInfoFieldName(fieldInfo2, StringTable.LookupTable.GetString(10030));
			SetFieldInfoFieldType(fieldInfo2, TypeCode.String);
			SetFieldInfoValueTemplate(fieldInfo2, "");
			SetFieldInfoEanAI(fieldInfo2, default(Ean128AI));
			AddFieldInfoToCollection(GetDocumentTypeColumns(documentType), fieldInfo2);

			FieldInfo fieldInfo3 = new FieldInfo();
			SetFieldInfoFieldName(fieldInfo3, StringTable.LookupTable.GetString(10044));
			// FieldType is given the text form of TypeCode.String when the property is assigned
			// directly.
			fieldInfo3.FieldType = TypeCode.String.ToString();
			SetFieldInfoValueTemplate(fieldInfo3, "");
			fieldInfo3.EanAI = (int)default(Ean128AI);
			AddFieldInfoToCollection(GetDocumentTypeColumns(documentType), fieldInfo3);

			FieldInfo fieldInfo4 = new FieldInfo();
			// This is the one Int32 column.
			fieldInfo4.FieldName = StringTable.LookupTable.GetString(6340);
			SetFieldInfoFieldType(fieldInfo4, TypeCode.Int32);
			SetFieldInfoValueTemplate(fieldInfo4, "");
			SetFieldInfoEanAI(fieldInfo4, default(Ean128AI));
			AddFieldInfoToCollection(GetDocumentTypeColumns(documentType), fieldInfo4);

			FieldInfo fieldInfo5 = new FieldInfo();
			SetFieldInfoFieldName(fieldInfo5, StringTable.LookupTable.GetString(10054));
			fieldInfo5.FieldType = TypeCode.String.ToString();
			// This is the only column with a non-empty value template, taken from string entry
			// 15084.
			SetFieldInfoValueTemplate(fieldInfo5, StringTable.LookupTable.GetString(15084));
			fieldInfo5.EanAI = (int)default(Ean128AI);
			AddFieldInfoToCollection(documentType.Columns, fieldInfo5);

			// Both the removing delay and the server-list refresh time are set to zero.
			SetDocumentTypeRemovingDelay(documentType, 0);
			SetDocumentTypeRunDataExchangeOnDocumentCompleted(documentType, true);
			SetDocumentTypeDocumentSelectionText(documentType, "");
			SetDocumentTypeVirtual(documentType, true);
			SetDocumentTypeRemoveAfterFinish(documentType, false);
			SetDocumentTypeWriteChangeInfoToDocument(documentType, false);
			// Server documents are kept out of the list: neither finished nor in-process ones are
			// shown.
			SetDocumentTypeShowDocumentsFromServerInList(documentType, false);
			SetDocumentTypeRefreshTimeForServerList(documentType, 0);
			SetDocumentTypeShowFinishedServerDocuments(documentType, false);
			SetDocumentTypeShowInProcessServerDocuments(documentType, false);
			SetDocumentTypeAskWarehouseBeforeDocumentSelection(documentType, false);
			documentType.AllowRemoveDocuments = true;
			documentType.DefaultMainButtonHeight = 60;
			SetDocumentTypeItemFormat(documentType, "");
			return documentType;
		}

		/// <summary>
		/// Static, so it reads no instance state. It builds sixteen actions, five ConditionAction
		/// and eleven AssignAction, added in the order below. Directions reuse the string entries
		/// given to other actions' Name. For example, the first condition's NoDirection (15768) is
		/// the Name of the fourth action.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private static ActionCollection CreateActionCollection2()
		{
			ActionCollection actionCollection = new ActionCollection();

			// Only the No branch names a target here; YesDirection and NextDirection are left
			// empty.
			ConditionAction conditionAction = new ConditionAction();
			SetConditionActionYesDirection(conditionAction, "");
			SetConditionActionNoDirection(conditionAction, StringTable.LookupTable.GetString(15768));
			conditionAction.NextDirection = "";
			SetConditionActionExpression(conditionAction, StringTable.LookupTable.GetString(15794));
			// This action gets an Id but no Name, and no direction in this collection uses its Id
			// entry.
			SetActionId(conditionAction, StringTable.LookupTable.GetString(15852));
			AddAction(actionCollection, conditionAction);

			AssignAction assignAction = new AssignAction();
			SetAssignActionExpression(assignAction, StringTable.LookupTable.GetString(15928));
			SetActionId(assignAction, StringTable.LookupTable.GetString(16010));
			// Named with entry 16086, the same entry that conditionAction3 later uses as its
			// NoDirection, which makes it a backward reference.
			assignAction.Name = StringTable.LookupTable.GetString(16086);
			SetActionNextDirection(assignAction, "");
			actionCollection.Add(assignAction);

			AssignAction assignAction1 = new AssignAction();
			SetAssignActionExpression(assignAction1, StringTable.LookupTable.GetString(16130));
			assignAction1.Id = StringTable.LookupTable.GetString(16180);
			// NextDirection 16256 matches the Name of assignAction9; assignAction8 points there as
			// well.
			SetActionNextDirection(assignAction1, StringTable.LookupTable.GetString(16256));
			AddAction(actionCollection, assignAction1);

			AssignAction assignAction2 = new AssignAction();
			SetAssignActionExpression(assignAction2, StringTable.LookupTable.GetString(16270));
			SetActionId(assignAction2, StringTable.LookupTable.GetString(16378));
			// Name 15768 is the target of the first condition's NoDirection.
			SetActionName(assignAction2, StringTable.LookupTable.GetString(15768));
			SetActionNextDirection(assignAction2, "");
			AddAction(actionCollection, assignAction2);

			ConditionAction conditionAction1 = new ConditionAction();
			SetConditionActionYesDirection(conditionAction1, "");
			// NoDirection 438 matches the Name given to conditionAction2 below, which makes it a
			// forward reference.
			SetConditionActionNoDirection(conditionAction1, StringTable.LookupTable.GetString(438));
			conditionAction1.NextDirection = "";
			conditionAction1.Expression = StringTable.LookupTable.GetString(16454);
			conditionAction1.Id = StringTable.LookupTable.GetString(16504);
			// Name 16580 is not used as a direction anywhere in this collection.
			SetActionName(conditionAction1, StringTable.LookupTable.GetString(16580));
			AddAction(actionCollection, conditionAction1);

			AssignAction assignAction3 = new AssignAction();
			// Reuses expression entry 15928 from the first assign action, but with its own Id and
			// no Name.
			SetAssignActionExpression(assignAction3, StringTable.LookupTable.GetString(15928));
			SetActionId(assignAction3, StringTable.LookupTable.GetString(16586));
			assignAction3.NextDirection = "";
			actionCollection.Add(assignAction3);

			ConditionAction conditionAction2 = new ConditionAction();
			SetConditionActionYesDirection(conditionAction2, "");
			// NoDirection 7394 points to conditionAction3, which takes that Name further down.
			SetConditionActionNoDirection(conditionAction2, StringTable.LookupTable.GetString(7394));
			SetActionNextDirection(conditionAction2, "");
			SetConditionActionExpression(conditionAction2, StringTable.LookupTable.GetString(16662));
			SetActionId(conditionAction2, StringTable.LookupTable.GetString(16754));
			conditionAction2.Name = StringTable.LookupTable.GetString(438);
			actionCollection.Add(conditionAction2);

			AssignAction assignAction4 = new AssignAction();
			assignAction4.Expression = StringTable.LookupTable.GetString(16830);
			SetActionId(assignAction4, StringTable.LookupTable.GetString(16928));
			SetActionNextDirection(assignAction4, "");
			AddAction(actionCollection, assignAction4);

			AssignAction assignAction5 = new AssignAction();
			assignAction5.Expression = StringTable.LookupTable.GetString(17004);
			assignAction5.Id = StringTable.LookupTable.GetString(17054);
			SetActionName(assignAction5, StringTable.LookupTable.GetString(1912));
			// NextDirection 7388 matches assignAction8's Name; assignAction6 also jumps there.
			SetActionNextDirection(assignAction5, StringTable.LookupTable.GetString(7388));
			AddAction(actionCollection, assignAction5);

			ConditionAction conditionAction3 = new ConditionAction();
			SetConditionActionYesDirection(conditionAction3, "");
			// NoDirection 16086 leads back to the first assign action.
			SetConditionActionNoDirection(conditionAction3, StringTable.LookupTable.GetString(16086));
			SetActionNextDirection(conditionAction3, "");
			SetConditionActionExpression(conditionAction3, StringTable.LookupTable.GetString(17130));
			SetActionId(conditionAction3, StringTable.LookupTable.GetString(17220));
			SetActionName(conditionAction3, StringTable.LookupTable.GetString(7394));
			actionCollection.Add(conditionAction3);

			ConditionAction conditionAction4 = new ConditionAction();
			SetConditionActionYesDirection(conditionAction4, "");
			// NoDirection 11810 matches assignAction7's Name. This condition has no Name of its
			// own.
			SetConditionActionNoDirection(conditionAction4, StringTable.LookupTable.GetString(11810));
			SetActionNextDirection(conditionAction4, "");
			SetConditionActionExpression(conditionAction4, StringTable.LookupTable.GetString(17296));
			SetActionId(conditionAction4, StringTable.LookupTable.GetString(17366));
			actionCollection.Add(conditionAction4);

			AssignAction assignAction6 = new AssignAction();
			SetAssignActionExpression(assignAction6, StringTable.LookupTable.GetString(17442));
			assignAction6.Id = StringTable.LookupTable.GetString(17492);
			// Name 3282 is not referenced by any direction in this collection.
			assignAction6.Name = StringTable.LookupTable.GetString(3282);
			assignAction6.NextDirection = StringTable.LookupTable.GetString(7388);
			AddAction(actionCollection, assignAction6);

			AssignAction assignAction7 = new AssignAction();
			SetAssignActionExpression(assignAction7, StringTable.LookupTable.GetString(17568));
			SetActionId(assignAction7, StringTable.LookupTable.GetString(17618));
			assignAction7.Name = StringTable.LookupTable.GetString(11810);
			SetActionNextDirection(assignAction7, "");
			AddAction(actionCollection, assignAction7);

			AssignAction assignAction8 = new AssignAction();
			SetAssignActionExpression(assignAction8, StringTable.LookupTable.GetString(17694));
			SetActionId(assignAction8, StringTable.LookupTable.GetString(17816));
			SetActionName(assignAction8, StringTable.LookupTable.GetString(7388));
			// Goes on to assignAction9 (16256), the same target that assignAction1 uses.
			SetActionNextDirection(assignAction8, StringTable.LookupTable.GetString(16256));
			actionCollection.Add(assignAction8);

			AssignAction assignAction9 = new AssignAction();
			SetAssignActionExpression(assignAction9, StringTable.LookupTable.GetString(17892));
			SetActionId(assignAction9, StringTable.LookupTable.GetString(17976));
			SetActionName(assignAction9, StringTable.LookupTable.GetString(16256));
			SetActionNextDirection(assignAction9, "");
			AddAction(actionCollection, assignAction9);

			// This is the final action. It has no Name and an empty NextDirection, so no direction
			// in this collection leads to it by name.
			AssignAction assignAction10 = new AssignAction();
			assignAction10.Expression = StringTable.LookupTable.GetString(18052);
			SetActionId(assignAction10, StringTable.LookupTable.GetString(18154));
			SetActionNextDirection(assignAction10, "");
			AddAction(actionCollection, assignAction10);

			return actionCollection;
		}
	}
}
