/*
 * Shows one quantity text box per packing of the session's product, or a single box for a document
 * item, each seeded with the current quantity. Begin resolves the target object from the session,
 * builds or reuses the boxes and their labels, shows them in Flow and lays them out, in that
 * order. Enter on the last box, an "ok" direction or a submit button runs ProcessQuantities, which
 * parses the boxes back into the object and finishes the action. BeforeLeave hides the controls
 * and unhooks their handlers. The box and label lists persist across runs and are reused by
 * position.
 */
using System;
using Alnotor.CompactForms;
using Alnotor.DataCollection;
using System.Drawing;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse;
using Alnotor.DataCollection.Xml;
using System.Windows.Forms;
using System.Collections;
using System.Globalization;
using Alnotor.Barcoding;
using Label = Alnotor.CompactForms.Label;
using TextBox = Alnotor.CompactForms.TextBox;
using MessageBox = Alnotor.CompactForms.MessageBox;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Action to enter the quantity of a packing of the currently selected product.
    /// </summary>
    public class SimpleQuantityAction : VisualAction
    {
        /// <summary>
        /// Macro function name recorded with each box index and text; it matches the public
        /// SimpleQuantitySet method.
        /// </summary>
        private const string TO_FUNCTION_SET_QUANTITY_VALUE_NAME = "SimpleQuantitySet";
        /// <summary>
        /// Set by SimpleQuantitySet and cleared at each Begin; while set, OnFinished parses the
        /// boxes again before finishing.
        /// </summary>
        private bool _wasSettedQuantitytInTest = false;

        /// <summary>
        /// Target objects resolved in Begin; when both are set, product takes precedence in
        /// CreateInputControls, ProcessQuantities and Value.
        /// </summary>
        PackedProduct product = null;
        DocumentItem docItem = null;

        /// <summary>
        /// Parallel lists: box i pairs with label i and, under a quantity policy, with
        /// PackingIds[i]. They grow on demand and only shrink through Clear.
        /// </summary>
        ArrayList inputBoxes = new ArrayList();
        ArrayList packingLabels = new ArrayList();

        Label msgLabel = null;

        /// <summary>
        /// Passed through SetOrUpdateTemplatedText in LocateControls, so it may contain session
        /// templates.
        /// </summary>
        string welcomeText = LR.Get("Enter the quantity:");

        /// <summary>
        /// True from SetControls until RemoveControls; BeforeLeave removes controls only when it is
        /// set.
        /// </summary>
        bool controlsSetted = false;

        /// <summary>
        /// Boxes in use for the current object; it can be smaller than inputBoxes.Count when an
        /// earlier product had more packings.
        /// </summary>
        int currentQuantitiesCount = 0;

        /// <summary>
        /// Becomes true on the first read of Value; after that, text edits turn off the scanner and
        /// refresh the layout.
        /// </summary>
        bool valueUsed = false;

        /// <summary>
        /// False while Begin seeds the boxes, so TextChanged from seeding is ignored and Value
        /// reads the object instead of a box.
        /// </summary>
        bool initialized = false;

        /// <summary>
        /// Action creator.
        /// </summary>
        public SimpleQuantityAction()
        {
            // The field initializer has already set _quantityObject to an empty string, so
            // construction always takes this branch and uses the {SelectedProduct} template.
            if (string.IsNullOrEmpty(this.QuantityObject))
                this.HeaderText = "{SelectedProduct}";
            else
                this.HeaderText = this.QuantityObject;
        }

        /// <summary>
        /// Entered value
        /// </summary>
        public decimal Value
        {
            get
            {
                // Marks that a consumer depends on the value, enabling the side effects in
                // textBox_TextChanged.
                this.valueUsed = true;

                // Live text is used only when there is exactly one box overall, it is visible and
                // Begin has completed. Otherwise the quantity comes from the resolved object.
                if (inputBoxes.Count == 1 && (inputBoxes[0] as TextBox).Visible && initialized)
                {
                    try
                    {
                        return Convertion.ToDecimal((inputBoxes[0] as TextBox).Text);
                    }
                    catch
                    {
                        // Text that cannot be parsed yields zero instead of throwing.
                        return 0.0M;
                    }
                }
                else
                {
                    // Resolves the object the same way Begin does, keeping an already cached
                    // product.
                    if (String.IsNullOrEmpty(this.QuantityObject))
                    {
                        if (product == null)
                        {
                            product = this.Session[SessionKeys.SelectedProduct] as PackedProduct;
                        }
                    }
                    else
                    {
                        object templateValue = this.Session.FindTemplateValue(this.QuantityObject, true);
                        if (templateValue is PackedProduct)
                            product = (PackedProduct)templateValue;
                        else if (templateValue is DocumentItem)
                            docItem = (DocumentItem)templateValue;
                    }
                    // For a product this returns product.Quantity, which ProcessQuantities sets to
                    // zero when a quantity policy applies.
                    if (product != null)
                        return product.Quantity;
                    else if (docItem != null)
                        return docItem.CurrentQuantity;
                    else
                        return 0.0M;
                }
            }
        }

        /// <summary>
        /// Set only by the single-box TextChanged handler; reset by Begin and BeforeLeave.
        /// </summary>
        private bool valueChanged = false;

        /// <summary>
        /// Checks if the input elements have changed.
        /// </summary>
        public bool ValueChanged
        {
            get { return valueChanged; }
        }

        /// <summary>
        /// Starts the action.
        /// </summary>
        public override void Begin()
        {
            Begin(false);
        }

        /// <summary>
        /// Starts the action in the specified interactivity mode.
        /// </summary>
        /// <param name="repeatedly">- whether to process nested interactivity</param>
        public override void Begin(bool repeatedly)
        {
            // Clears any flag left from a previous run before macro playback can set it again.
            _wasSettedQuantitytInTest = false;

            // initialized stays false until the end of Begin, so handlers fired during setup do
            // nothing.
            base.Begin();
            initialized = false;
            valueChanged = false;

            if (string.IsNullOrEmpty(this.QuantityObject))
            {
                if (product == null)
                {
                    product = this.Session[SessionKeys.SelectedProduct] as PackedProduct;
                }

                // A missing product is shown to the user, logged and then thrown, so the action
                // does not continue without a target.
                if (product == null)
                {
                    MessageBox.Show(LR.Get("The product is not selected in the session."));
                    Log.Write(LR.Get("SimpleQuantityAction error: The product is not selected in the session."));
                    throw new Exception(LR.Get("The product is not selected in the session."));
                }

            }
            else
            {
                object templateValue = this.Session.FindTemplateValue(this.QuantityObject, true);
                // A pattern that resolves to nothing is reported, logged and thrown just like a
                // missing product.
                if (templateValue == null)
                {
                    MessageBox.Show(String.Format(LR.Get("Using the '{0}' pattern, the object was not found in the session."), this.QuantityObject));
                    Log.Write(String.Format(LR.Get("SimpleQuantityAction error: No object was found in the session using the '{0}' pattern."), this.QuantityObject));
                    throw new Exception(String.Format(LR.Get("Using the '{0}' pattern, the object was not found in the session."), this.QuantityObject));
                }

                // Only PackedProduct and DocumentItem are accepted; any other type is reported and
                // thrown.
                if (templateValue is PackedProduct)
                    product = (PackedProduct)templateValue;
                else if (templateValue is DocumentItem)
                    docItem = (DocumentItem)templateValue;
                else
                {
                    MessageBox.Show(String.Format(LR.Get("Using the '{0}' template, an object of the '{1} ' type was found, which is not supported. The PackedProduct and DocumentItem types are supported."), this.QuantityObject, templateValue.GetType().Name));
                    Log.Write(String.Format(LR.Get("SimpleQuantityAction error: Using the '{0}' pattern, an object of type '{1} ' was found, which is not supported. The PackedProduct and DocumentItem types are supported."), this.QuantityObject, templateValue.GetType().Name));
                    throw new Exception(String.Format(LR.Get("Using the '{0}' template, an object of the '{1} ' type was found, which is not supported. The PackedProduct and DocumentItem types are supported."), this.QuantityObject, templateValue.GetType().Name));
                }
            }


            // The boxes must exist before SetControls indexes them up to currentQuantitiesCount.
            CreateInputControls();

            // On a repeated start, SetControls runs and boxes left over from a product with more
            // packings are hidden.
            if (repeatedly && msgLabel != null)
            {
                SetControls();
                // For example, with currentQuantitiesCount 1 and three stored boxes, boxes 1 and 2
                // and their labels are hidden.
                for (int i = currentQuantitiesCount; i < inputBoxes.Count; i++)
                {
                    (inputBoxes[i] as TextBox).Visible = false;
                    (packingLabels[i] as Label).Visible = false;
                }
            }
            else
                SetControls();

            LocateControls();

            // Only single-box mode tracks text changes; removing before adding keeps exactly one
            // handler across repeated starts.
            if (currentQuantitiesCount == 1)
            {
                (inputBoxes[0] as TextBox).TextChanged -= textBox_TextChanged;
                (inputBoxes[0] as TextBox).TextChanged += textBox_TextChanged;
            }

            initialized = true;
        }

        /// <summary>
        /// Initializes the field at startup.
        /// </summary>
        protected override void OnStartupInitialize()
        {
            // Clearing the lists and msgLabel makes the next Begin create fresh controls.
            base.OnStartupInitialize();
            product = null;
            msgLabel = null;
            initialized = false;
            inputBoxes.Clear();
            packingLabels.Clear();
        }

        /// <summary>
        /// Indicates that the action is interactive in one of its modes.
        /// </summary>
        public override bool Interactive
        {
            get { return true; }
        }

        /// <summary>
        /// Label text on the entry form
        /// </summary>
        public string WelcomeText
        {
            get { return this.welcomeText; }
            set { this.welcomeText = value; }
        }

        string _quantityObject = "";

        /// <summary>
        /// Pattern for the variable storing the input value or link to the input value.
        /// </summary>
        public string QuantityObject
        {
            get { return _quantityObject; }
            set { _quantityObject = value; }
        }


        /// <summary>
        /// Action when leaving
        /// </summary>
        public override void BeforeLeave(bool temporarily)
        {
            // Resets the run state and drops the cached product before the controls are handled.
            base.BeforeLeave();
            this.valueChanged = false;
            this.initialized = false;
            this.product = null;

            // A temporary leave keeps the controls in place for the return.
            if (controlsSetted && !temporarily)
            {
                RemoveControls();
            }
            if (currentQuantitiesCount == 1 && inputBoxes != null && inputBoxes.Count > 0)
            {
                (inputBoxes[0] as TextBox).TextChanged -= textBox_TextChanged;
            }
        }

        /// <summary>
        /// Action when leaving
        /// </summary>
        public override void BeforeLeave()
        {
            BeforeLeave(false);
        }


        /// <summary>
        /// Only drops references and empties the lists.
        /// </summary>
        protected override void DisposeInternalResources()
        {
            product = null;
            msgLabel = null;
            inputBoxes.Clear();
            packingLabels.Clear();
        }

        /// <summary>
        /// With a policy, one box per policy packing is seeded from the first matching
        /// QuantityItem. For example, PackingIds [box, piece] with no quantities gives box 1 and
        /// piece 0; a stored box quantity of 3 gives box 3 and piece 0.
        /// </summary>
        private void CreateInputControls()
        {
            if (product != null)
            {
                if (product.Product.QuantityPolicy != null && product.Product.QuantityPolicy.PackingIds.Count > 0)
                {
                    currentQuantitiesCount = product.Product.QuantityPolicy.PackingIds.Count;
                    bool isFirst = true;
                    bool hasQuantities = (product.Quantities.Count > 0);
                    for (int i = 0; i < product.Product.QuantityPolicy.PackingIds.Count; i++)
                    {
                        string packId = product.Product.QuantityPolicy.PackingIds[i];
                        Packing packing = product.Product.Packings.FindById(packId);
                        // A policy packing id that the product does not define stops box creation
                        // with an exception.
                        if (packing == null)
                            throw new Exception(String.Format(LR.Get("Error in the item reference. Product id = '{0} ' is missing packaging id = '{1}'"), product.Product.Id, packId));
                        QuantityItemCollection qItems = product.Quantities.FindByPacking(packing);
                        if (qItems.Count > 0)
                            CreateInputControls(packing, qItems[0].Quantity, i);
                        else if (isFirst && !hasQuantities)
                            CreateInputControls(packing, 1, i);
                        else
                            CreateInputControls(packing, 0, i);
                        isFirst = false;
                    }
                }
                else
                {
                    // Without a policy there is one box with the product's quantity, or 1 when
                    // that quantity is zero.
                    currentQuantitiesCount = 1;
                    if (product.Quantity != 0)
                        CreateInputControls(product.Packing, product.Quantity, 0);
                    else
                        CreateInputControls(product.Packing, 1, 0);
                }
            }
            else if (docItem != null)
            {
                // A document item always gets one box seeded with its current quantity, even when
                // that is zero.
                currentQuantitiesCount = 1;
                CreateInputControls(docItem.Packing, docItem.CurrentQuantity, 0);
            }
        }

        /// <summary>
        /// Callers pass positions in ascending order from 0, so a new box and label are appended
        /// exactly at pos; otherwise the existing pair is reused.
        /// </summary>
        private void CreateInputControls(Packing packing, decimal defaultQuantity, int pos)
        {
            TextBox tb;
            Label packingLabel;

            if (pos >= inputBoxes.Count)
            {
                tb = new TextBox();
                tb.Font = new Font("Tahoma", 18, FontStyle.Regular);

                inputBoxes.Add(tb);

                packingLabel = new Label();
                packingLabel.Font = new Font("Tahoma", 14, FontStyle.Regular);

                packingLabels.Add(packingLabel);
            }
            else
            {
                tb = inputBoxes[pos] as TextBox;
                packingLabel = packingLabels[pos] as Label;
            }

            // Invariant format with up to seven decimals and no trailing zeros: 2.50 becomes "2.5"
            // and 3 becomes "3".
            tb.Text = defaultQuantity.ToString("0.#######", CultureInfo.InvariantCulture);
            if (packing == null)
                packingLabel.Text = "(null)";
            else
                packingLabel.Text = packing.Name;
        }

        void textBox_TextChanged(object sender, EventArgs e)
        {
            // Ignores changes during setup and while another action is current.
            if (!initialized) return;
            if (ActionsApplication.GlobalCurrentAction != this)
                return;
            valueChanged = true;
            if (valueUsed)
            {
                CommonDevice.Current.TurnOffScanner();
                RefreshElementsLocation();
            }
        }

        private void SetControls()
        {
            // Begin calls LocateControls next, which ends with ResumeLayout.
            Session.WorkspaceForm.SuspendLayout();
            controlsSetted = true;
            // msgLabel is created once and then reused; OnStartupInitialize resets it to null.
            if (msgLabel == null)
            {
                msgLabel = new Label();
                msgLabel.Font = FormStyle.CurrentStyle.BiggerFont;

                Flow.Controls.Add(msgLabel);
            }
            
            // Focus on Flow is redirected to the first box; removing before adding avoids
            // duplicate handlers.
            Flow.GotFocus -= Flow_GotFocus;
            Flow.GotFocus += Flow_GotFocus;

            msgLabel.Visible = true;

            for (int i = 0; i < currentQuantitiesCount; i++)
            {
                TextBox tb = inputBoxes[i] as TextBox;

                // Reused boxes and labels already have a parent, so they are only made visible
                // again.
                if (tb.Parent == null)
                    Flow.Controls.Add(tb);

                tb.Visible = true;

                Label packingLabel = packingLabels[i] as Label;

                if (packingLabel.Parent == null)
                    Flow.Controls.Add(packingLabel);

                packingLabel.Visible = true;


                tb.KeyDown -= inputBox_KeyDown;
                tb.KeyDown += inputBox_KeyDown;
            }
        }

        /// <summary>
        /// Recalculates the control coordinates so that they look up to date.
        /// </summary>
        public override void LocateControls()
        {
            LocateControls(true);
        }

        /// <summary>
        /// Recalculates the control coordinates so that they look up to date.
        /// </summary>
        public void LocateControls(bool focus)
        {
            // For example, with Flow.Width 240 and scale 1, each box is 120 wide at x 48, its
            // label sits at x 172 with width 64, and rows are 36 apart below the message.
            Session.WorkspaceForm.SuspendLayout();

            msgLabel.SetOrUpdateTemplatedText(welcomeText);
            msgLabel.Location = new Point(2, 2);

            msgLabel.Size = new Size(Flow.Width - 4, msgLabel.Height);
            int y = msgLabel.RealBottom + 4;

            for (int i = 0; i < currentQuantitiesCount; i++)
            {
                TextBox tb = inputBoxes[i] as TextBox;

                tb.Size = new Size(Flow.Width / 2, 30 * FormOptions.Scale);
                tb.Location = new Point(Flow.Width / 5, y);

                Label packingLabel = packingLabels[i] as Label;
                packingLabel.Location = new Point(tb.Right + 4, y);
                packingLabel.Size = new Size(Flow.Width - packingLabel.Left - 4, 30 * FormOptions.Scale);

                y += 36 * FormOptions.Scale;
            }

            // Selecting all text lets the first keystroke replace the seeded quantity.
            if (focus)
            {
                (inputBoxes[0] as TextBox).Focus();
                (inputBoxes[0] as TextBox).SelectAll();
            }

            Session.WorkspaceForm.ResumeLayout();
        }

        /// <summary>
        /// Controls are hidden and unhooked rather than removed from Flow, so a later SetControls
        /// can show them again.
        /// </summary>
        private void RemoveControls()
        {
            if (Flow != null)
                Flow.GotFocus -= Flow_GotFocus;

            if (msgLabel != null)
            {
                FormControl f = msgLabel.ParentForm;
                if (f != null)
                    f.SuspendLayout();

                controlsSetted = false;
                msgLabel.Visible = false;

                // Loops over every stored box, not just the current count, so leftovers are
                // unhooked as well.
                for (int i = 0; i < inputBoxes.Count; i++)
                {
                    (inputBoxes[i] as TextBox).Visible = false;
                    (inputBoxes[i] as TextBox).KeyDown -= inputBox_KeyDown;
                    (inputBoxes[i] as TextBox).TextChanged -= textBox_TextChanged;
                    (packingLabels[i] as Label).Visible = false;
                }
            }
        }

        /// <summary>
        /// Enter moves to the next box or processes all boxes on the last one; Down and Up cycle
        /// through the boxes; Right at the end of the text runs the calculator.
        /// </summary>
        private void inputBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (ActionsApplication.GlobalCurrentAction != this)
                return;
            TextBox tb = sender as TextBox;
            if (tb == null)
                return;
            // Keys already handled, or arriving while BarcodeProcessed is set, are ignored.
            if (e.Handled || this.BarcodeProcessed)
                return;
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    int currentPos = inputBoxes.IndexOf(tb);
                    // Hidden leftover boxes beyond the current count do not react.
                    if (currentPos < 0 || currentPos >= currentQuantitiesCount)
                        return;

                    if (currentPos == currentQuantitiesCount - 1)
                    {
                        ProcessQuantities();
                    }
                    else
                    {
                        TextBox nextTb = inputBoxes[currentPos + 1] as TextBox;
                        if (nextTb == null)
                            return;
                        nextTb.Focus();
                        nextTb.SelectAll();
                    }
                    break;

                case Keys.Down:
                    int currentPosForDown = inputBoxes.IndexOf(tb);
                    if (currentPosForDown < 0 || currentPosForDown >= currentQuantitiesCount)
                        return;
                    // Down and Up wrap around: with three boxes, Down from box 2 goes to box 0 and
                    // Up from box 0 goes to box 2.
                    int nextPosForDown = 0;
                    if (currentPosForDown == currentQuantitiesCount - 1)
                        nextPosForDown = 0;
                    else
                        nextPosForDown = currentPosForDown + 1;

                    TextBox nextTbDown = inputBoxes[nextPosForDown] as TextBox;
                    if (nextTbDown == null)
                        return;
                    nextTbDown.Focus();
                    nextTbDown.SelectAll();

                    break;

                case Keys.Up:
                    int currentPosForUp = inputBoxes.IndexOf(tb);
                    if (currentPosForUp < 0 || currentPosForUp >= currentQuantitiesCount)
                        return;
                    int nextPosForUp = 0;
                    if (currentPosForUp == 0)
                        nextPosForUp = currentQuantitiesCount - 1;
                    else
                        nextPosForUp = currentPosForUp - 1;

                    TextBox nextTbUp = inputBoxes[nextPosForUp] as TextBox;
                    if (nextTbUp == null)
                        return;
                    nextTbUp.Focus();
                    nextTbUp.SelectAll();
                    break;
                case Keys.Right:
                    // Only when the caret is at the end of the text; the calculator starts from
                    // the parsed value, or 0 if parsing fails, and its result replaces the text.
                    if (tb.SelectionStart == tb.TextLength)
                    {
                        e.Handled = true;
                        double v;
                        try
                        {
                            v = Convertion.ToDouble(tb.Text);
                        }
                        catch
                        {
                            v = 0;
                        }
                        v = Calculator.Calculate(v);
                        tb.Text = v.ToString("0.#######", CultureInfo.InvariantCulture);
                        tb.Focus();
                        tb.SelectAll();
                    }
                    break;
            }
        }

        /// <summary>
        /// Writes a box's text through FormStack.Invoke and sets the flag, so OnFinished applies
        /// the text even though no key was pressed.
        /// </summary>
        public void SimpleQuantitySet(int tbIndex, string value)
        {
            _wasSettedQuantitytInTest = true;
            Alnotor.CompactForms.FormStack.Invoke(new System.Threading.ThreadStart(() =>
            {
                (inputBoxes[tbIndex] as TextBox).Text = value;
            }));
        }


        void ProcessQuantities()
        {
            ProcessQuantities(true);
        }

        /// <summary>
        /// On any parse failure the offending box is refocused and the method returns without
        /// finishing, so the user can correct it.
        /// </summary>
        void ProcessQuantities(bool finish)
        {
            if (product != null && product.Product != null)
            {

                // Without a policy or policy packings one box sets the product's single quantity.
                if (product.Product.QuantityPolicy == null || product.Product.QuantityPolicy.PackingIds.Count == 0)
                {
                    var tb = inputBoxes[0] as TextBox;
                    try
                    {
                        product.Quantity = Convertion.ToDecimal(tb.Text);
                        // Recorded only after a successful parse.
                        Alnotor.Warehouse.Compact.Action.MacrosRecorder.AddTO(TO_FUNCTION_SET_QUANTITY_VALUE_NAME, 0, tb.Text);
                    }
                    catch
                    {
                        tb.Focus();
                        tb.SelectAll();
                        return;
                    }
                }
                else
                {
                    // The quantity list is rebuilt from scratch; a failure partway leaves it
                    // holding only the boxes before the failing one.
                    product.Quantity = 0;
                    product.Quantities.Clear();

                    for (int i = 0; i < currentQuantitiesCount; i++)
                    {
                        TextBox tb = inputBoxes[i] as TextBox;
                        try
                        {
                            string quantityText = tb.Text;
                            // Recorded before parsing, so empty or invalid text is recorded too.
                            Alnotor.Warehouse.Compact.Action.MacrosRecorder.AddTO(TO_FUNCTION_SET_QUANTITY_VALUE_NAME, i, quantityText);
                            // Empty boxes are skipped and get no QuantityItem.
                            if (string.IsNullOrEmpty(quantityText)) continue;
                            decimal q = 0;
                            // Ean128.GetQty is tried first; plain number parsing is used only when
                            // it returns zero.
                            q = (decimal)Ean128.GetQty(quantityText);
                            if (q == 0)
                                q = Convertion.ToDecimal(quantityText);

                            Packing packing = product.Product.Packings.FindById(product.Product.QuantityPolicy.PackingIds[i]);
                            if (packing == null)
                                throw new Exception("Packing with id = " + product.Product.QuantityPolicy.PackingIds[i] + " for product " + product.Product.Name + " is not found.");

                            QuantityItem qItem = new QuantityItem();
                            qItem.Packing = packing;
                            qItem.Quantity = q;


                            product.Quantities.Add(qItem);
                        }
                        catch (Exception e)
                        {
                            Log.Write("SimpleQuantityAction.ProcessQuantities error:", e);
                            tb.SelectAll();
                            tb.Focus();
                            return;
                        }
                    }
                }

                // Reports the change under SelectedProduct, even when the product came from a
                // QuantityObject template.
                if (ActionSession.ActiveSession != null)
                    ActionSession.ActiveSession.OnValueChanged(SessionKeys.SelectedProduct, this.product);
            }
            else if (docItem != null)
            {
                TextBox tb = inputBoxes[0] as TextBox;
                try
                {
                    // Set through CurrentQuantityWithBinding rather than CurrentQuantity.
                    docItem.CurrentQuantityWithBinding = Convertion.ToDecimal(tb.Text);
                    Alnotor.Warehouse.Compact.Action.MacrosRecorder.AddTO(TO_FUNCTION_SET_QUANTITY_VALUE_NAME, 0, tb.Text);
                }
                catch
                {
                    tb.Focus();
                    tb.SelectAll();
                    return;
                }
            }
            // finish is false when called from OnFinished, which avoids finishing twice.
            if (finish)
                OnFinished();
        }

        public override void ProcessDirection(string strDirection)
        {
            // "ok" is matched case-insensitively; other directions go to the base action.
            if (!string.IsNullOrEmpty(strDirection) &&
                String.Equals(strDirection, "ok", StringComparison.OrdinalIgnoreCase))
            {
                ProcessQuantities();
            }
            else
                base.ProcessDirection(strDirection);
        }

        void Flow_GotFocus(object sender, EventArgs e)
        {
            // Gives the first box focus and selects its text whenever Flow itself receives focus.
            if (inputBoxes != null && inputBoxes.Count > 0)
            {
                TextBox tb = inputBoxes[0] as TextBox;
                tb.Focus();
                tb.SelectAll();
            }
        }

        protected override void OnFinished(ActionEventArgs ea)
        {
            // After macro playback the boxes are parsed once more without finishing; otherwise the
            // EditingQty session entry is cleared without raising an event.
            if (_wasSettedQuantitytInTest)
                ProcessQuantities(false);
            else
                this.Session.SetWithoutEvent("EditingQty", null);

            base.OnFinished(ea);
        }

        /// <summary>
        /// Handler of keyboard events, user buttons, etc.
        /// </summary>
        /// <param name="direction">Specified action (Forward, Backward, OnOk, etc.)</param>
        /// <param name="actionType">Type of user action (Submit or Default)</param>
        public override void ProcessDirection(string direction, string actionType)
        {
            if (IsActionTypeSubmit(actionType))
            {
                // Submit actions go through ProcessSubmitButton, which receives a callback that
                // decides whether processing also finishes the action.
                ProcessSubmitButton(direction, (finish) => ProcessQuantities(finish));
            }
            else
                base.ProcessDirection(direction,  actionType);
        }
    }
}
