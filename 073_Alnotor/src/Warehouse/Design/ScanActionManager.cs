/*
 * Describes a scan action in the action list as plain text and as colourised text, and adds the
 * barcode session variable to the variables the action declares. Both text builders follow the
 * same decision tree. The target list starts with SelectedProduct, and a selection storage
 * variable is added when cells or containers can be picked. The final text then depends on whether
 * the session barcode is processed and whether a selection list is shown automatically.
 */
using System;
using System.Collections.Generic;
using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Design
{
	internal class ScanActionManager : VisualActionManager
	{
		public ScanActionManager(ScanAction action, DocumentTypesHost host) : base(action, host)
		{
		}
		public override List<VarDescription> GetActionVariables()
		{
			var list = base.GetActionVariables();
			// VarDescription trims the name, so BarcodeSessionVariable must not be null here.
			list.Add(new VarDescription((Action as ScanAction).BarcodeSessionVariable, MultiLang.TR.Translate("BLLpYg-2496", "the value of the scanned SHK"), "String"));
			return list;
		}
		public override string GetDisplayText()
		{
			ScanAction action = Object as ScanAction;
			if (action == null)
				throw new Exception("ScanAction cannot be null.");
			string display = "";
			string variabs = "SelectedProduct";
			string selectKind = MultiLang.TR.Translate("BLLpPg-2490", "inventory");
			// The storage variable counts only when cell selection or pallet selection is enabled.
			// Otherwise the kind stays plain inventory.
			if(!String.IsNullOrEmpty(action.SelectionStorageVariable))
			{
				if(action.CanSelectCell || action.CanSelectPallet)
				{
					variabs += String.Format(", {0}", action.SelectionStorageVariable);
					if (action.CanSelectCell && action.CanSelectPallet)
						selectKind = MultiLang.TR.Translate("BLLpOg-2489", "items, cells, or containers");
					else if (action.CanSelectCell)
						selectKind = MultiLang.TR.Translate("BLLpOg-2488", "items or cells");
					else
						selectKind = MultiLang.TR.Translate("BLLpOQ-2487", "items or containers");
				}
			}
			if (!action.ProcessSessionBarcode)
			{
				// An automatic list ignores the collected variables and kind and shows a fixed
				// text.
				if (action.AutoShowSelectionList)
				{
					display = MultiLang.TR.Translate("BLLpWg-2495", "SelectedProduct = Selecting an item from the list");
				}
				else
				{
					if (!String.IsNullOrEmpty(action.BarcodeSessionVariable))
						variabs += ", BarcodeData, " + action.BarcodeSessionVariable;
					// More than one variable gets parentheses. With storage variable Loc, only
					// cells selectable and barcode variable Bc, the default texts give
					// (SelectedProduct, Loc, BarcodeData, Bc) = items or cells search by scanning.
					if (variabs.Contains(","))
						variabs = String.Format("({0})", variabs);
					display = String.Format(MultiLang.TR.Translate("BLLpWA-2494", "{0} = {1} search by scanning"), variabs, selectKind);
				}
			}
			else
			{
				// When the session barcode is processed, BarcodeData is not added, and the code is
				// read from the barcode session variable through FormatVariable.
				if (variabs.Contains(","))
					variabs = String.Format("({0})", variabs);
				display = String.Format(MultiLang.TR.Translate("BLLpQA-2491", "{0} = {1} search by code from {2}"), variabs, selectKind, FormatVariable(action.BarcodeSessionVariable));
			}
			return display;
		}
		public override string GetColorizedDisplayText()
		{
			ScanAction action = Object as ScanAction;
			if (action == null)
				throw new Exception("ScanAction cannot be null.");
			string display = "";
			// Follows the same logic as GetDisplayText, but each variable name goes through
			// ColorizeVarAuto and the phrase goes through ColorizeBold.
			string variabs = TextColorizer.Current.ColorizeVarAuto("SelectedProduct");
			string selectKind = MultiLang.TR.Translate("BLLpPg-2490", "inventory");
			if(!String.IsNullOrEmpty(action.SelectionStorageVariable))
			{
				if(action.CanSelectCell || action.CanSelectPallet)
				{
					variabs += String.Format(", {0}", TextColorizer.Current.ColorizeVarAuto(action.SelectionStorageVariable));
					if (action.CanSelectCell && action.CanSelectPallet)
						selectKind = MultiLang.TR.Translate("BLLpOg-2489", "items, cells, or containers");
					else if (action.CanSelectCell)
						selectKind = MultiLang.TR.Translate("BLLpOg-2488", "items or cells");
					else
						selectKind = MultiLang.TR.Translate("BLLpOQ-2487", "items or containers");
				}
			}
			if (!action.ProcessSessionBarcode)
			{
				if (action.AutoShowSelectionList)
				{
					display = String.Format("{0} = {1}", TextColorizer.Current.ColorizeVarAuto("SelectedProduct"), TextColorizer.Current.ColorizeBold(MultiLang.TR.Translate("BLLpQg-2492", "Selecting an item from the list"), true));
				}
				else
				{
					if (!String.IsNullOrEmpty(action.BarcodeSessionVariable))
						variabs += String.Format(", {0}, {1}", TextColorizer.Current.ColorizeVarAuto("BarcodeData"), TextColorizer.Current.ColorizeVarAuto(action.BarcodeSessionVariable));
					if (variabs.Contains(","))
						variabs = String.Format("({0})", variabs);
					display = variabs + " = " + TextColorizer.Current.ColorizeBold(String.Format(MultiLang.TR.Translate("BLLpRA-2493", "{0} search by scanning"), selectKind), true);
				}
			}
			else
			{
				if (variabs.Contains(","))
					variabs = String.Format("({0})", variabs);
				// The default format text uses only arguments 1 and 2, the kind and the colourised
				// source variable. The variable list is added in front separately.
				display = variabs + " = " + TextColorizer.Current.ColorizeBold(String.Format(MultiLang.TR.Translate("BLLpMQ-2486", "Search for {1} by code from {2}"), variabs, selectKind, TextColorizer.Current.ColorizeVarAuto(FormatVariable(action.BarcodeSessionVariable))), false);
			}
			return display;
		}
	}
}
