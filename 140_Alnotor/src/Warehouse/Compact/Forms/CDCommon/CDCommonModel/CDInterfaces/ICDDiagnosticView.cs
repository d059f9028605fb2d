using System;
using System.Threading;

namespace Alnotor.Warehouse.Compact.Forms.CDCommon.CDCommonModel.CDInterfaces
{
    /// <summary>
    /// Each bool return reports whether the view step succeeded; the methods that take a token can
    /// be cancelled when the user aborts.
    /// </summary>
    public interface ICDDiagnosticView<Data> where Data : CDResponse
	{
		/// <summary>
		///  Initialize view attributes
		/// </summary>
		bool InitializeView();

		/// <summary>
		///  Shows an waiting view during diagnostics
		/// </summary>
		bool ShowWaitView(CancellationToken token);

		/// <summary>
		///  Closes an waiting view when diagnostics has ended 
		/// </summary>
		bool CloseWaitView();

		/// <summary>
		///  Shows result view when diagnostics has ended 
		/// </summary>
		bool SetDiagnosticResultView(CancellationToken token, Data data);

		/// <summary>
		///  Set aborted diagnostic data into view
		/// </summary>
		bool SetAbortedDiagnosticdData(CancellationToken token, Data data);

		/// <summary>
		///  Perform node which run after complete diagnostic
		/// </summary>
		bool SetViewAfterCompleteDiagnostic(CancellationToken token);

		/// <summary>
		///  Closed last screen
		/// </summary>
		bool CloseForm();

		/// <summary>
		/// Action to perfom when onMainButtonClick
		/// </summary>
		event Action<ButtonClickState> MainButtonClicked;

		/// <summary>
		/// Action to perform when onWaitViewMainButtonClick
		/// </summary>
		event EventHandler WaitViewMainButtonClicked;

		/// <summary>
		/// Unregister MainButton, WaitMainButtonClick
		/// </summary>
		bool DisposeForm();

		/// <summary>
		/// Display main application message window
		/// </summary>
		bool ShowLastMessageBox();
	  
    }
}
