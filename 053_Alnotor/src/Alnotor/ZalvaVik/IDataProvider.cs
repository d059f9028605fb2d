using System;

using Alnotor.IO;
using Alnotor.ZalvaVik;
using Alnotor.Parsing;

namespace Alnotor.ZalvaVik {
	/// <summary>
	/// Represents data provider that connected to exchanging loop
	/// </summary>
	public interface IDataProvider: IDisposable {
		
		/// <summary>
		/// Perform initialization for exchange operation
		/// In direction = Import [Initialization can't be null, some valid data should be provided]
		/// In direction = Export see example of usage cases
		/// </summary>
		/// 
		///<returns>False if error</returns>
		bool InitExchange(string initializationString, ExchangeDirection direction, Int32 firstRow = 0, FirstLastColumn firstLastColumn = null);

		/// <summary>
		/// Returns the first and last columns the provider will use, matching the firstLastColumn
		/// that InitExchange accepts.
		/// </summary>
		FirstLastColumn GetFirstAndLastColumn();


		/// <summary>
		/// Checks if exchange performed 
		/// </summary>
		bool IsInited { get; }
		/// <summary>
		/// Represents position of last data row (skipping all useless trailing rows)
		/// If there is not mentioned such property than it is equal reader.RowCount
		/// </summary>
		int LastDataPosition { get; }
		/// <summary>
		/// Closing exchange turn of reader, excel, files, etc.
		/// </summary>
		void CloseExchange();
		/// <summary>
		/// Takes data if is exchange Direction == Export (we are exporting into our data source)
		/// </summary>
		/// <returns></returns>
		object RetrieveData(params object[] paramenters);
		/// <summary>
		/// Sends data if is exchange Direction == Import(we are importing into our data source)
		/// </summary>
		bool SendData(object data, params object[] parameters);
		/// <summary>
		/// Should be a way to reset it to use later on.
		/// </summary>
		bool ResetExchange();
		/// <summary>
		/// It is exchange direction can be changed until parameterless constructor provided. Like N-Schema(Export) converter to XEI
		/// In such cases set Direction = Export or Direction = Import to change it in run-time scope
		/// </summary>
		ExchangeDirection Direction { get; }
		/// <summary>
		/// Identificator of connector
		/// </summary>
		String Id { get; }
	}
}
