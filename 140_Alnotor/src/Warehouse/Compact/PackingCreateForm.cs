/*
 * Dialog that collects a name and a per-pack quantity for a new packing of the given product.
 * Enter in the name box moves to the quantity box. Enter in the quantity box, or the OK button,
 * runs the form's own Close, which parses the quantity and, on success, builds CreatedPacking and
 * sets DialogResult to OK. Escape in the name box closes the form without a result, and Escape in
 * the quantity box returns to the name box.
 */
using System;
using System.Windows.Forms;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Форма для ввода информации о новой упаковке
    /// </summary>
    public partial class PackingCreateForm : Form
    {
        /// <summary>
        /// The header shows the product name, and the default name is preselected so that typing
        /// replaces it.
        /// </summary>
        public PackingCreateForm(Product product, string defName, decimal defQuantity)
        {
            InitializeComponent();
            this.Text = "ZalvaVik";
            this.product = product;
            this.headerLabel.Text = product.Name;
            this.nameBox.Text = defName;
            this.quantityBox.Text = defQuantity.ToString();
            this.nameBox.SelectAll();
            nameBox.Focus();
        }

        protected override void OnLoad(EventArgs e)
        {
            // Mobile builds keep the normal window state; all other builds maximize.
            if (CompactForms.FormOptions.OSVersion == CompactForms.OSVersion.Mobile)
            {
                this.WindowState = FormWindowState.Normal;
            }
            else
            {
                this.WindowState = FormWindowState.Maximized;
            }

            base.OnLoad(e);
        }


        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            // Focus is restored to the name box each time the form is activated, not only on first
            // show.
            nameBox.Focus();
        }

        Product product;

        /// <summary>
        /// Stays null unless Close parsed the quantity, so callers should check DialogResult first.
        /// </summary>
        public Packing CreatedPacking;

        private void okButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Hides Form.Close and never calls it; the dialog ends by setting DialogResult to OK,
        /// which closes a form shown with ShowDialog. On a parse failure the form stays open with
        /// the quantity selected.
        /// </summary>
        public void Close()
        {
            decimal num = 0;
            try
            {
                num = Convertion.ToDecimal(quantityBox.Text);
            }
            catch (Exception)
            {
                AudioPlayer.PlayError();
                this.quantityBox.SelectAll();
                quantityBox.Focus();
                return;
            }

            this.CreatedPacking = new Packing();
            // Each call gets a unique Id with the "new_" prefix.
            this.CreatedPacking.Id = "new_" + Guid.NewGuid().ToString();
            this.CreatedPacking.Name = this.nameBox.Text;
            this.CreatedPacking.UnitsQuantity = num;
            this.DialogResult = DialogResult.OK; 
        }

        private void descriptionBox_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    Close();
                    break;

                case Keys.Escape:
                    base.Close();
                    break;
            }
        }

        private void nameBox_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    this.quantityBox.SelectAll();
                    quantityBox.Focus(); 
                    break;
                
                case Keys.Escape:
                    // base.Close is used because plain Close is the parsing method above.
                    base.Close();
                    break;

                default:
                    if (e.KeyData == CompactForms.FormOptions.EscapeKey)
                        base.Close();         
                    else if (e.KeyData == CompactForms.FormOptions.EnterKey)
                        goto case Keys.Return;
                    break;
            }
        }

        private void quantityBox_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    Close();
                    break;
                
                case Keys.Escape:
                    this.nameBox.SelectAll();
                    this.nameBox.Focus();
                    break;

                default:
                    // Platform-specific Escape and Enter keys are routed to the same cases as the
                    // standard keys.
                    if (e.KeyData == CompactForms.FormOptions.EscapeKey)
                        goto case Keys.Escape;
                    else if (e.KeyData == CompactForms.FormOptions.EnterKey)
                        goto case Keys.Return;
                    break;

            }
        }
    }
}
