using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using TheArtOfDev.HtmlRenderer.Core;
using TheArtOfDev.HtmlRenderer.Core.Dom;

namespace Alnotor.CompactForms
{
	// Moved out of GlobacheAttributes.cs: the interfaces that name the forms (FormControl, MenuItem, ListBox) and 142's
	// CSS box tree, so that the text-markup interfaces there build before the forms do.
	[ComVisible(false)]
	public interface ICssBoxTreeCreator
	{
		/// <summary>
		/// cssData is by ref, so the creator may replace the caller's CssData. The value passed to
		/// Update should be the one returned through this parameter.
		/// </summary>
		CssBox CreateTree(HtmlContainerInt container, TextBlock rootBlock, Font fnt, ITextMarkup markuper, ref CssData cssData);
		void Update(CssBox box, ActiveCssDisplayParams dp, ITextMarkup markuper, CssData cssData);
	}
	public interface IFormStackable
	{
		void InitUI();
		void UpdateOnShow();
		void UpdateOnRestore(FormControl childForm);
		List<MenuItem> MenuItems { get; }
	}

	public interface ITextMarkupCoreUtils
	{
		/// <summary>
		/// pumpMaxRecordsCount caps how many records the filter returns.
		/// </summary>
		ICollection PerformFilter(object source, string where, string orderby, int pumpMaxRecordsCount);
		ListBox.ListItemCollection CreateComboBoxListItemCollection(ListBox listBox, IList items, string itemFormat);
		/// <summary>
		/// The extra arguments add an entry for "nothing selected" with the given text.
		/// </summary>
		ListBox.ListItemCollection CreateComboBoxListItemCollection(ListBox listBox, IList items, string itemFormat, bool withNonSelectedItem, string notSelectedText);
		void GoToDirection(string direction);
		/// <summary>
		/// fastFieldIndex is passed by ref so the callee can update it. Callers should keep the
		/// same variable across repeated lookups of one field.
		/// </summary>
		object GetExpandableFieldValue(object expandableObject, string fieldName, ref int fastFieldIndex);
		/// <summary>
		/// nchars is by ref and may be replaced by the callee. The bool return reports the outcome
		/// separately from the list.
		/// </summary>
		bool GetSQLNCharInCollection(object collection, string fieldName, int charIndex, ref IList<string> nchars);

		Alnotor.Parsing.ILocalScope ActiveSessionLocalScope { get; }
		Alnotor.Parsing.ILocalScope CreateTempSession(Alnotor.Parsing.ILocalScope parentSession, params string[] tempVarNames);

		void EvaluteCode(string code);
		bool ExecutionInDocument { get; }
		bool HasKeyboard { get; }
		bool HasNumericKeyboard { get; }
		bool IsCommonField(string fieldName);
	}
}
