/*
 * Adapts a diagnostic view of CDLocalResponse to the ICDControllerAdapter contract. Most members
 * forward straight to the view, and the controller's two events relay the view's button clicks to
 * whoever subscribes. The main-button click is routed through OnMainButtonClicked, which
 * InitializeForm wires up. The wait-view handler is attached directly to the view in ShowWaitView
 * and detached in CloseWaitView and Dispose. GetContext builds the starting context for a run from
 * the stored request.
 */
using Android.OS;
using Android.Runtime;
using Alnotor.Warehouse.Compact.Forms.CDCommon.CDCommonModel;
using Alnotor.Warehouse.Compact.Forms.CDCommon.CDCommonModel.CDInterfaces;
using System;
using System.Threading;

namespace Alnotor.Warehouse.Compact.Forms.CDLocalModel
{
    internal class CDLocalController : ICDControllerAdapter, IDisposable
    {
        private readonly CDLocalResponse _data;
        private readonly ICDDiagnosticView<CDLocalResponse> _view;
        private readonly CDLocalRequest _request;

        public event Action<ButtonClickState> ViewMainButtonClicked;
        public event EventHandler WaitViewMainButtonClicked;

        /// <summary>
        /// Stores the view and request as given without null checks, so GetContext needs a non-null
        /// request and the forwarding methods need a non-null view.
        /// </summary>
        public CDLocalController(ICDDiagnosticView<CDLocalResponse> view, CDLocalRequest request)
        {
            _view = view;
            _request = request;
        }

        public void CloseForm()
        {
            _view.CloseForm();
        }

        public void CloseWaitView()
        {
            _view.WaitViewMainButtonClicked -= WaitViewMainButtonClicked;
            _view.CloseWaitView();
        }

        public void InitializeForm()
        {
            // Removing before adding keeps a repeated InitializeForm from subscribing twice and
            // raising ViewMainButtonClicked twice per click.
            _view.MainButtonClicked -= OnMainButtonClicked;
            _view.MainButtonClicked += OnMainButtonClicked;
            _view.InitializeView();
        }

        public void SetAbortedDiagnosticData(CancellationToken token, CDResponse data)
        {
            // The as-cast yields null when data is some other CDResponse type, and the view then
            // receives null.
            _view.SetAbortedDiagnosticData(token, data as CDLocalResponse);
        }

        public bool SetDiagnosticResultView(CancellationToken token, CDResponse data)
        {
            // Same cast as above: a response of another type reaches the view as null.
            return _view.SetDiagnosticResultView(token, data as CDLocalResponse);
        }

        public void SetViewAfterCompleteDiagnostic(CancellationToken token)
        {
            _view.SetViewAfterCompleteDiagnostic(token);
        }

        public void ShowWaitView(CancellationToken token)
        {
            // Attaches whatever delegate WaitViewMainButtonClicked holds at this moment. Handlers
            // added to the event afterwards are not reached until ShowWaitView runs again.
            _view.WaitViewMainButtonClicked -= WaitViewMainButtonClicked;
            _view.WaitViewMainButtonClicked += WaitViewMainButtonClicked;
            _view.ShowWaitView(token);
        }

        public void Dispose()
        {
            if (_view == null)
            {
                return;
            }

            _view.WaitViewMainButtonClicked -= WaitViewMainButtonClicked;
            _view.MainButtonClicked -= ViewMainButtonClicked;
            _view.DisposeForm();
        }

        public CDContext GetContext()
        {
            // Each call returns a new context whose fresh response carries the request's App, with
            // AppId null when App is null.
            var context = new CDContext();
            context.Response = new CDLocalResponse();
            context.Response.App = _request.App;
            context.Response.AppId = _request.App?.Id;
            context.Request = _request;
            return context;
        }

        private void OnMainButtonClicked(ButtonClickState state)
        {
            ViewMainButtonClicked?.Invoke(state);
        }

        public bool ShowLastMessageBox()
        {
            return _view.ShowLastMessageBox();
        }
    }
}
