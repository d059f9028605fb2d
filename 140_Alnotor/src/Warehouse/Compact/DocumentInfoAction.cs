/*
 * Declares an interactive, read-only visual action that carries display options: two storage
 * filters, a show-current flag, an open-content flag and a localized exit button text. Begin does
 * not read any of these options; it signals completion at once.
 */
using System;
using Alnotor.DataCollection;
using Alnotor.Warehouse;
using Alnotor.CompactForms;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// Action
	/// </summary>
	public class DocumentInfoAction : VisualAction
	{
		/// <summary>
		/// Text is fetched from localization resources when the instance is created.
		/// </summary>
		string exitButtonText = LocalizationResources.GetString("Core\\Actions\\DocumentInfoAction.cs:84");
		private string ExitButtonText
		{
			get { return exitButtonText; }
			set { exitButtonText = value; }
		}

		bool filterByFirstStorage = false;
		public bool FilterByFirstStorage
		{
			get { return filterByFirstStorage; }
			set { filterByFirstStorage = value; }
		}

		bool filterBySecondStorage = false;
		public bool FilterBySecondStorage
		{
			get { return filterBySecondStorage; }
			set { filterBySecondStorage = value; }
		}

		bool showCurrent = false;
		public bool ShowCurrentItems
		{
			get { return showCurrent; }
			set { showCurrent = value; }
		}

		public bool OpenContent
		{
			get { return openContent; }
			set { openContent = value; }
		}
		private bool openContent = false;

		/// <summary>
		/// Constructor
		/// </summary>
		public DocumentInfoAction()
		{
		}


		public override void Begin()
		{
			OnFinished();
		}

		public override bool IsModifyData
		{
			get { return false; }
		}

		public override bool Interactive
		{
			get { return true; }
		}
	}
}
