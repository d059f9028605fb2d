/*
 * Hosts the print-processor service window. On Load it builds one ServiceFormAction, which writes
 * to the status strip and forwards register, unregister and list calls to RawPrinterApi. That
 * object goes to PrintProcessorUtil as both log and API, and the list box becomes its UpdateList
 * callback. The Add and Remove buttons then call the view model directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MelleVia.Printing.Management.ViewModel;

namespace MelleVia.Printing.Management
{
    public partial class ServiceForm : Form
    {
        /// <summary>
        /// Null until the Load handler runs; the button handlers depend on it having been set.
        /// </summary>
        PrintProcessorUtil _viewModel;

        public ServiceForm()
        {
            InitializeComponent();
        }

        class ServiceFormAction : Logger, IAppLog, IRawRegisterPrinterProcessor
        {
            RawPrinterApi _printerApi;
            StatusStrip _statusStrip;

            public ServiceFormAction(StatusStrip statusStrip)
            {
                _printerApi = new RawPrinterApi();
                _statusStrip = statusStrip;
            }

            public void FixError(string err, Exception ex)
            {
                AppLog.Write(err, ex, AppLog.LogType.Error);
                UpdateStatus(err);
            }

            /// <summary>
            /// Clears the strip first, so only the latest message is visible.
            /// </summary>
            public void UpdateStatus(string msg)
            {
                _statusStrip.Items.Clear();
                _statusStrip.Items.Add(msg);
            }

            public RawPrinterApiResult Register_Clrpprf()
            {
                return _printerApi.Register_Clrpprf();
            }

            public RawPrinterApiResult Unregister_Clrpprf()
            {
                return _printerApi.Unregister_Clrpprf();
            }

            public List<string> GetRegisteredPrintProcessors()
            {
                return _printerApi.GetRegisteredPrintProcessors();
            }
        }

        private void ServiceForm_Load(object sender, EventArgs e)
        {
            // One object serves as both the log and the raw API, so status output and printer
            // calls share the same status strip.
            var action = new ServiceFormAction(statusStrip);
            _viewModel = new PrintProcessorUtil(action, action);
            _viewModel.UpdateList = UpdateListBox;
            _viewModel.FormLoad();
        }

        private void UpdateListBox(List<string> list)
        {
            lb_List_PrintProc.Items.Clear();
            // Replaces the whole list box content with the given names, keeping their order.
            lb_List_PrintProc.Items.AddRange(list.ToArray());
        }

        private void btnAdd_WR_PrinterProcess_Click(object sender, EventArgs e)
        {
            _viewModel.AddPrinterProcessor();
        }

        private void btnRemove_WR_PrinterProcess_Click(object sender, EventArgs e)
        {
            _viewModel.RemovePrinterProcessor();
        }
    }

    public struct PrinterProps
    {
        public String Id;
        public String Name;
    }
}
