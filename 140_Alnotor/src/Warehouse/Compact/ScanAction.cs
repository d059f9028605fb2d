using System;
using Alnotor.Barcoding;
using Alnotor.CompactForms;
using Label = Alnotor.CompactForms.Label;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// The client's scan step (in no part; written from the configuration's ScanAction and the session keys the next
	/// steps read): the screen asks for a product's barcode; the form's scan (the device scanner or the keyboard
	/// wedge) is looked up in the products (ProductsManager) and the product found becomes the session's
	/// SelectedProduct, and the step finishes; an unknown code is refused and the step waits for the next one. With
	/// AutoShowSelectionList the products list (ProductSelectForm) shows first: the product chosen there is the step's.
	/// </summary>
	public class ScanAction : VisualAction
	{
		private string welcomeText = LR.Get("Scan the product barcode:");
		private string notFoundErrorText = LR.Get("the item is not found");
		private bool ignoreBaseBarcodes;
		private bool ignoreQuantityPolicy;
		private bool autoShowSelectionList;
		private string selectionListFormat = "";
		private string productsListHeaderText = "";
		private Label welcomeLabel;

		public string WelcomeText
		{
			get { return welcomeText; }
			set { welcomeText = value; }
		}

		public string NotFoundErrorText
		{
			get { return notFoundErrorText; }
			set { notFoundErrorText = value; }
		}

		/// <summary> The products' own barcodes are not searched, only their packings'. </summary>
		public bool IgnoreBaseBarcodes
		{
			get { return ignoreBaseBarcodes; }
			set { ignoreBaseBarcodes = value; }
		}

		public bool IgnoreQuantityPolicy
		{
			get { return ignoreQuantityPolicy; }
			set { ignoreQuantityPolicy = value; }
		}

		public bool AutoShowSelectionList
		{
			get { return autoShowSelectionList; }
			set { autoShowSelectionList = value; }
		}

		public string SelectionListFormat
		{
			get { return selectionListFormat; }
			set { selectionListFormat = value; }
		}

		public string ProductsListHeaderText
		{
			get { return productsListHeaderText; }
			set { productsListHeaderText = value; }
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
			if (autoShowSelectionList)
				ShowProductsList();
		}

		/// <summary>
		/// The products list on the forms' thread: the book's products, their packings from the data server while the client
		/// works online against it. A product chosen finishes the step; a code scanned over the list is taken as a scan;
		/// leaving the list leaves the step waiting for a scan.
		/// </summary>
		private void ShowProductsList()
		{
			PackedProduct product = null;
			string barcode = null;
			FormStack.Invoke(new System.Threading.ThreadStart(() =>
			{
				using (var form = new ProductSelectForm())
				{
					form.KeyJumps = KeyJumps;
					form.HeaderText = Session.ProcessTemplateToString(productsListHeaderText);
					if (MainApp.Online && MainApp.GetOne().ServerSearchAvailable)
						form.InitializeForServer(selectionListFormat, true);
					else
						form.InitializeForTrie(selectionListFormat, true);
					if (form.ShowAsDialog() == System.Windows.Forms.DialogResult.OK)
						product = form.SelectedProduct;
					barcode = form.ScannedBarcode;
				}
			}));
			if (product != null)
				SelectProduct(product);
			else if (!string.IsNullOrEmpty(barcode))
				Form_BarcodeCaptured(this, new ScanEventArgs(barcode, true));
		}

		private void Form_BarcodeCaptured(object sender, ScanEventArgs e)
		{
			if (!Working || e.Handled)
				return;
			e.Handled = true;
			PackedProduct product = ProductsManager.FindOneEverywhere(e.Barcode, ignoreBaseBarcodes, ignoreQuantityPolicy, true);
			if (product == null)
			{
				AudioPlayer.PlayError();
				Baloon.ShowError(Session.ProcessTemplateToString(notFoundErrorText));
				return;
			}
			SelectProduct(product);
		}

		private void SelectProduct(PackedProduct product)
		{
			Session[SessionKeys.SelectedProduct] = product;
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
