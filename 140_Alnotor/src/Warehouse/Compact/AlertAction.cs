/*
 * Shows a modal message box as a flow step. The session processes the header and message
 * templates, the error sound plays, and the step finishes toward NextDirection when the user
 * presses OK or when AlertActionResult closes the dialog. The action reports that it changes no
 * data, is interactive, is transparent and needs no scanner.
 */
using Alnotor.Warehouse.Compact;
using System;
using Alnotor.Parsing;

using Alnotor.Platform.Metadata;
using Android.OS;
using Android.App;
using Android.Widget;
using Android.Views;
using Alnotor.CompactForms;
using Action = Alnotor.Warehouse.Compact.Action;

namespace Alnotor.Warehouse.Compact
{
	public class AlertAction : VisualAction
	{
        private Android.App.Dialog _dlg;
		public AlertAction() {}

		string message = "";
		public string Message
		{
			get { return message; }
			set { message = value; }
		}

		public override bool IsModifyData
		{
			get { return false; }
		}
		public override bool Interactive
		{
			get { return true; }
		}
		public override bool IsTransparent()
		{
			return true;
		}
		public override bool NeedScanner
		{
			get { return false; }
		}
		protected override void BeginImpl(bool repeatedly)
		{
            RaiseOnShowVisualAction();
            string caption = (string)Session.ProcessTemplate(this.HeaderText);
            string msgText = (string)Session.ProcessTemplate(this.Message);
            AudioPlayer.PlayError();
            // When the processed caption is blank or whitespace only, the message is shown alone;
            // otherwise the caption is bolded and followed by two line breaks. The OK callback
            // adds an AlertActionResult entry to the macro recorder before finishing the step.
            _dlg = MessageBox.Show(Flow.Context, String.IsNullOrWhiteSpace(caption) ? msgText : ("<b>" + caption + "</b><br/><br/>" + msgText), "", MessageBoxButtons.OK, res =>
            {
                Action.MacrosRecorder.AddTO("AlertActionResult");
                this.SetMarcosRecordNeedFinishedCall(false);
                OnFinished(base.NextDirection, false);
            }, 0.65f);

		}

		protected override void DisposeInternalResources()
		{
            _dlg = null;
		}

		internal override void DeinitializeMenu()
		{
		}

		internal override void InitializeMenu()
		{
		}

        /// <summary>
        /// Closes the dialog without the OK button and finishes the step the same way. It does
        /// nothing unless a dialog is still showing, and because _dlg is cleared here, a second
        /// call does nothing.
        /// </summary>
        public void AlertActionResult()
        {
            if ((_dlg != null) && _dlg.IsShowing)
            {
                _dlg?.Dismiss();
                _dlg = null;
                OnFinished(NextDirection, false);
            }
        }
	}
}
