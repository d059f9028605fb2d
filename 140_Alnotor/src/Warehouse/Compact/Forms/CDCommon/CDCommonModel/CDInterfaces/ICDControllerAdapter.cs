using System;
using System.Threading;

namespace Alnotor.Warehouse.Compact.Forms.CDCommon.CDCommonModel.CDInterfaces
{
    /// <summary>
    /// Sits between the controller and the view; it copies the view members, renames
    /// MainButtonClicked to ViewMainButtonClicked, and adds GetContext. Disposing it takes the
    /// place of the view's DisposeForm.
    /// </summary>
    internal interface ICDControllerAdapter: IDisposable
	{
		/// <summary>
		///  Get diagnostic context
		/// </summary>
		CDContext GetContext();
		/// <summary>
		///  Initialize view attributes
		/// </summary>
		bool InitializeForm();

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
		bool SetDiagnosticResultView(CancellationToken token, CDResponse data);

		/// <summary>
		///  Set aborted diagnostic data into view
		/// </summary>
		bool SetAbortedDiagnosticdData(CancellationToken token, CDResponse data);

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
		event Action<ButtonClickState> ViewMainButtonClicked;

		/// <summary>
		/// Action to perform when onWaitViewMainButtonClick
		/// </summary>
		event EventHandler WaitViewMainButtonClicked;

		/// <summary>
		/// Display main application message window
		/// </summary>
		bool ShowLastMessageBox();
	}
}
