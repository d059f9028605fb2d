/*
 * Interfaces of the warehouse model: activities with their actions, cash registers both plain and
 * web-based, data page retrievers, expandable objects with named fields, lists with header rows,
 * and query elements.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using Alnotor.Warehouse.SQLite;

namespace Alnotor.Warehouse
{
	public interface IActivity
	{
		string Name { get; set; }

		ActionCollection Actions { get; }

		/// <summary>
		/// Compact.IActionWorkflow resolves to the child namespace Compact without a using.
		/// </summary>
		ActionCollection GetActionsForActivity(Compact.IActionWorkflow wf);

		bool FullscreenValue { get; }
	}

	public interface ICashRegister
	{
		string Id { get; }

		string CashRegisterName { get; }

		string AdminPassword { get; }

		string UserPassword { get; }

		string MessageOpenShift24 { get; }

		string MessageOpenShift { get; }

		string MessageCloseShift { get; }

		string GetHeaderText();

		string GetFooterText();

		Compact.CashRegister CreateCashRegister();
	}

	public interface ICollectionSupportPrefetchAdditionalData
	{
		void PrefetchAdditionalData(int itemIndex);
	}

	/// <summary>
	/// SupplyPageOfData returns one page as object[], given lowerPageBoundary and rowsPerPage.
	/// Retrievers are IDisposable.
	/// </summary>
	[ComVisible(false)]
	public interface IDataPageRetriever : IDisposable
	{
		object[] SupplyPageOfData(int lowerPageBoundary, int rowsPerPage);

		int GetCount();
	}


	public interface IExpandable
	{
		FieldValueCollection Fields { get; }

		PropertyInfo GetProperty(string propertyName, FieldInfoCollection declaredFields);

		PropertyInfo[] GetProperties(FieldInfoCollection declaredFields);

		object GetField(string fieldName);

		void SetField(string fieldName, object value);
	}

	/// <summary>
	/// Maps between positions that count header rows and positions that do not.
	/// GetByIndexInclHeaders also reports through isHeader whether the position is a header.
	/// </summary>
	public interface IListWithHeaders
	{
		object GetByIndexInclHeaders(int index, out bool isHeader);

		int GetIndex(int indexWithHeaders);

		int IndexWithHeadersOf(object value);

		int GetCountInclHeaders();
	}

	public interface IQueryElement
	{
		bool IsGroup { get; }

		bool IsValueItem { get; }
	}

	[ComVisible(false)]
	public interface ISQLiteDataPageRetriever : IDataPageRetriever, IDisposable
	{
		List<SQLiteField> GetFields();

		/// <summary>
		/// rowIndex is passed by ref, so the method can both read an index and write one back.
		/// </summary>
		List<SQLiteFieldValue> FindRowByFieldValue(string fieldName, object fieldValue, ref int rowIndex);
	}




	public interface IWebCashRegister : ICashRegister
	{
		string Login { get; }

		string Password { get; }

		string BaseURL { get; }

		CashRegisterDeviceView GetCashRegisterDeviceView();
	}
}
