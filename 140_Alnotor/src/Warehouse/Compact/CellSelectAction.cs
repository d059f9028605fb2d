using Alnotor.Barcoding;
using Label = Alnotor.CompactForms.Label;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// The client's storage step (in no part; written from its callers PalletSelectAction and ContainerSelectAction,
	/// which take a pallet only, and the storage AcceptInDocumentAction gives the line): the screen asks for a storage's
	/// barcode; the form's scan, a cell of the current warehouse (CanSelectCell) or a pallet of the book
	/// (CanSelectPallet, as AdvancedOps finds them), becomes the session's FirstStorage (a pallet is its SelectedPallet
	/// too) and the step finishes; any other code is refused and the step waits for the next one.
	/// </summary>
	public class CellSelectAction : VisualAction
	{
		private string welcomeText = LR.Get("Scan the barcode of the cell:");
		private string notExistedCellErrorText = LR.Get("wrong cell code");
		private bool canSelectCell = true;
		private bool canSelectPallet = true;
		private Label welcomeLabel;

		public string WelcomeText
		{
			get { return welcomeText; }
			set { welcomeText = value; }
		}

		public string NotExistedCellErrorText
		{
			get { return notExistedCellErrorText; }
			set { notExistedCellErrorText = value; }
		}

		public bool CanSelectCell
		{
			get { return canSelectCell; }
			set { canSelectCell = value; }
		}

		public bool CanSelectPallet
		{
			get { return canSelectPallet; }
			set { canSelectPallet = value; }
		}

		/// <summary> The step waits for the operator's scan (its screen takes the step's header and footer lines). </summary>
		public override bool Interactive
		{
			get { return true; }
		}

		public override bool NeedScanner
		{
			get { return true; }
		}

		protected override void BeginImpl(bool repeatedly)
		{
			if (welcomeLabel == null)
			{
				welcomeLabel = new Label();
				Flow.Controls.Add(welcomeLabel);
			}
			welcomeLabel.Text = Session.ProcessTemplateToString(welcomeText);
			welcomeLabel.Visible = true;
			welcomeLabel.SetBounds(2, 2, Flow.Width - 4, welcomeLabel.Height);
			Session.WorkspaceForm.BarcodeCaptured -= Form_BarcodeCaptured;
			Session.WorkspaceForm.BarcodeCaptured += Form_BarcodeCaptured;
			base.BeginImpl(repeatedly);
		}

		private void Form_BarcodeCaptured(object sender, ScanEventArgs e)
		{
			if (!Working || e.Handled)
				return;
			e.Handled = true;
			object storage = canSelectCell ? AdvancedOps.FindCell(e.Barcode) : null;
			Pallet pallet = storage == null && canSelectPallet ? AdvancedOps.FindPallet(e.Barcode) : null;
			if (storage == null && pallet == null)
			{
				AudioPlayer.PlayError();
				Baloon.ShowError(Session.ProcessTemplateToString(notExistedCellErrorText));
				return;
			}
			if (pallet != null)
			{
				storage = pallet;
				Session[SessionKeys.SelectedPallet] = pallet;
			}
			Session[SessionKeys.FirstStorage] = storage;
			OnFinished();
		}

		protected override void OnFinished(ActionEventArgs ea)
		{
			if (Session != null && Session.WorkspaceForm != null)
				Session.WorkspaceForm.BarcodeCaptured -= Form_BarcodeCaptured;
			base.OnFinished(ea);
		}

		/// <summary> The step is left: its prompt is hidden, as SimpleQuantityAction hides its controls, for the next step's screen. </summary>
		public override void BeforeLeave()
		{
			base.BeforeLeave();
			if (welcomeLabel != null)
				welcomeLabel.Visible = false;
		}

		protected override void DisposeInternalResources()
		{
			base.DisposeInternalResources();
			if (welcomeLabel != null)
				welcomeLabel.Dispose();
			welcomeLabel = null;
		}
	}
}
