/*
 * Interfaces the compact client codes against: workflows that take a session and a document and
 * receive scanner and key input, environment extensions, filterable lists, login, mobile printers
 * and cash registers, native pointers, and print actions.
 */
using System;
using System.Windows.Forms;
using Alnotor.Barcoding;
using Alnotor.Parsing;

namespace Alnotor.Warehouse.Compact
{
	public interface IActionWorkflow : IActivityAcceptor
	{
		void SetSession(SessionPairCollection sessionPairs);

		void SetDocument(Document document);

		Document GetDocument();

		void RequestUIContext();
	}

	public interface IActivityAcceptor
	{
		/// <summary>
		/// Takes Alnotor.Barcoding.ScanEventArgs, not the ScanArgs that ScanEventHandler carries.
		/// </summary>
		void AcceptScannerScan(Alnotor.Barcoding.ScanEventArgs e);

		void AcceptKeyDown(KeyEventArgs e);

		void AcceptKeyUp(KeyEventArgs e);

		void AcceptKeyPress(KeyPressEventArgs e);
	}

	public interface IEnvironmentExtension
	{
		void Initialize();

		string ExtensionUid { get; }

		string ExtensionName { get; }

		System.Version Version { get; }

		bool Protected { get; }

		DocumentTypeCollection DocumentTypes { get; }

		OperationCollection Operations { get; }

		void OnInitBase();

		void OnBeforeInitBase();
	}

	public interface IFilterableList : System.Collections.IList, System.Collections.ICollection, System.Collections.IEnumerable
	{
		void Filter(DocumentQuery query, ActionSession scope);
	}

	public interface ILogin
	{
		string LoginUserName { get; }
	}

	/// <summary>
	/// IMobileCashRegister and IMobilePrinter both extend IMobileDevice, so one device object can
	/// implement both tests and share a single ClassOfDevice.
	/// </summary>
	public interface IMobileCashRegister : IMobileDevice
	{
		bool IsMobileCashRegister();

		string GetMobileCashRegisterModel();
	}

	public interface IMobileDevice
	{
		uint ClassOfDevice { get; }
	}

	public interface IMobilePrinter : IMobileDevice
	{
		bool IsMobilePrinter();

		string GetMobilePrinterModel();
	}

	/// <summary>
	/// Also extends ICloneable. Free is declared on its own, and this interface does not extend
	/// IDisposable.
	/// </summary>
	public interface IPointer : ICloneable
	{
		long Length { get; }

		IntPtr ToIntPtr();

		LMAStream ToStream();

		void Free();
	}

	public interface IPrintAction
	{
		void SetSessionValue(string key, object value);

		void CheckPrint();

		/// <summary>
		/// The out string[] and object[] have the same types as the keys and values that
		/// IDataStorageService.PrintLabel and PrintLabelWithMapping take.
		/// </summary>
		void GetKeysValues(out string[] keyArr, out object[] valObjs, bool forServerPrint);

		string[] GetKeys(out string[] valObjs);
	}




}
