/*
 * A workflow step that adds an error record to the current document. In automatic mode it looks up
 * a configured error id and finishes at once. Otherwise Begin builds (or reuses) a label, a
 * barcode input and a list inside Flow, lays them out, fills the list from the document type's
 * errors, and remembers the current error count. Choosing an item calls SetError, which copies the
 * error, optionally asks for a description, resolves fields from session templates, saves the
 * document and flags fatal errors. BeforeLeave unhooks and hides the controls.
 */
using System;
using System.Drawing;
using Alnotor.CompactForms;
using Size = System.Drawing.Size;
namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Добавление ошибки
    /// </summary>
    public class ErrorAddAction : VisualAction
    {
        /// <summary>
        /// These three controls are created together in SetControls and reused across runs until
        /// StartupInitialize drops them.
        /// </summary>
        private Label infoLabel = null;
        private HardwareBarcodeScanner barcodeScaner = null;
        private ListBox listBox = null;
        /// <summary>
        /// Error count taken at Begin; parentForm_BarcodeHandled compares against it to see whether
        /// a barcode added a new error.
        /// </summary>
        private int errCount = 0;
        /// <summary>
        /// Сообщение, выводимое пользователю
        /// </summary>
        private string welcomeText = Alnotor.LocalizationResources.GetString("Core\\Actions\\ErrorAddAction.cs:43");
        /// <summary>
        /// Ответ при неправильном вводе
        /// </summary>
        private string notFoundErrorText = Alnotor.LocalizationResources.GetString("Core\\Actions\\ErrorAddAction.cs:57");
        /// <summary>
        /// Автоматически завершается без ввода пользователя
        /// </summary>
        private bool automatic = false;
        /// <summary>
        /// Id ошибки для автоматического режима
        /// </summary>
        private string autoErrorId = "";

        #region Constructors

        /// <summary>
        /// обычный конструктор
        /// </summary>
        public ErrorAddAction() { }

        #endregion

        /// <summary>
        /// Clearing the references makes the next SetControls create and add new controls to Flow.
        /// </summary>
        public override void StartupInitialize()
        {
            base.StartupInitialize();

            infoLabel = null;
            barcodeScaner = null;
            listBox = null;
        }

        /// <summary>
        /// Требуется ли действию взаимодействие с пользователем
        /// </summary>
        public override bool Interactive
        {
            // Automatic mode needs no user input, so the step reports itself as non-interactive.
            get { return !automatic; }
        }

        /// <summary>
        /// Сообщение, выводимое пользователю
        /// </summary>
        public string WelcomeText
        {
            get { return welcomeText; }
            set { welcomeText = value; }
        }

        /// <summary>
        /// Ответ при неправильном вводе
        /// </summary>
        public string NotFoundErrorText
        {
            get { return notFoundErrorText; }
            set { notFoundErrorText = value; }
        }

        /// <summary>
        /// Автоматически завершается без ввода пользователя
        /// </summary>
        public bool Automatic
        {
            get { return automatic; }
            set { automatic = value; }
        }

        /// <summary>
        /// Id ошибки для автоматического режима
        /// </summary>
        public string AutoErrorId
        {
            get { return autoErrorId; }
            set { autoErrorId = value; }
        }

        /// <summary>
        /// Поиск родительской формы
        /// </summary>
        /// <returns>Форма</returns>
        private FormControl FindParentForm()
        {
            // Walks up the Parent chain starting at the workspace itself and returns the first
            // FormControl, or null when the top is reached without one.
            System.Windows.Forms.Control current = Session.Workspace;
            while (true)
            {
                if (current == null)
                    return null;
                if (current is FormControl)
                    return current as FormControl;
                current = current.Parent;
            }
        }

        /// <summary>
        /// Действие запускается
        /// </summary>
        public override void Begin()
        {
            if (automatic)
            {
                // autoErrorId is expanded as a session template before the lookup. Only the first
                // match is recorded; with no match no error is added, but the step still finishes.
                ErrorCollection errs = Session.DocumentType.Errors.FindById(Session.ProcessTemplateToString(autoErrorId));
                if (errs.Count > 0)
                    SetError(errs[0]);

                OnFinished();
            }

            else
            {
                // base.Begin and all control setup happen only in the interactive path.
                base.Begin();

                SetControls();
                LocateControls();
                FillListBox();
                // The snapshot is taken after the list is filled, before any user choice can add
                // an error.
                errCount = Session.Document.Errors.Count;
            }
        }


        public override void BeforeLeave()
        {
            base.BeforeLeave();
            // Automatic mode never created controls, so there is nothing to unhook or hide.
            if (automatic)
                return;

            RemoveControls();
        }

        /// <summary>
        /// Отменяет сканирование или всю операцию
        /// </summary>
        private void ChancelScanningOrFull()
        {
            // The first call clears a partly entered barcode. A call with the field already empty
            // finishes the step with the "cancel" result.
            if (barcodeScaner.Barcode != "")
            {
                barcodeScaner.Barcode = "";
            }
            else
                OnFinished("cancel");
        }

        /// <summary>
        /// Создает страницу с элементами управления
        /// </summary>
        protected void SetControls()
        {
            Session.WorkspaceForm.SuspendLayout();

            // A null label means none of the three controls exist yet, since they are always
            // created together.
            if (infoLabel == null)
            {
                infoLabel = new Label();
                barcodeScaner = new HardwareBarcodeScanner();
                listBox = new ListBox();

                infoLabel.ForeColor = Color.Black;
                infoLabel.Font = new Font("Microsoft Sans Serif", 11, FontStyle.Bold);

                barcodeScaner.Font = new Font("Microsoft Sans Serif", 16, FontStyle.Bold);
                barcodeScaner.ForeColor = Color.Navy;

                listBox.DrawBorder = false;
                listBox.ForeColor = Color.Black;
                listBox.SelectedIndex = -1;
                listBox.SelectedItem = null;
                listBox.Enabled = true;
                listBox.TextColor = Color.Black;


                Flow.Controls.Add(infoLabel);
                Flow.Controls.Add(barcodeScaner);
                Flow.Controls.Add(listBox);
            }
            // The text and barcode are reset on every Begin so reused controls show the current
            // template and an empty input.
            infoLabel.Text = Session.ProcessTemplateToString(welcomeText);
            barcodeScaner.Barcode = "";

            infoLabel.Visible = true;
            barcodeScaner.Visible = true;
            listBox.Visible = true;

            barcodeScaner.BarcodeCaptured -= barcodeScaner_BarcodeCaptured;
            // Removing before adding keeps exactly one subscription when SetControls runs again on
            // reused controls. Removing a handler that is not attached does nothing.
            barcodeScaner.BarcodeCaptured += barcodeScaner_BarcodeCaptured;

            Flow.Resize -= flow_Resize;
            Flow.GotFocus -= Flow_GotFocus;
            Flow.KeyDown -= Flow_KeyDown;
            listBox.KeyDown -= listBox_KeyDown;
            listBox.ItemClick -= listBox_ItemClick;


            Flow.Resize += flow_Resize;
            Flow.GotFocus += Flow_GotFocus;
            Flow.KeyDown += Flow_KeyDown;
            listBox.KeyDown += listBox_KeyDown;
            listBox.ItemClick += listBox_ItemClick;


            // Without a parent FormControl, a barcode handled elsewhere cannot end this step.
            FormControl parentForm = FindParentForm();
            if (parentForm != null)
            {
                parentForm.BarcodeHandled -= parentForm_BarcodeHandled;
                parentForm.BarcodeHandled += parentForm_BarcodeHandled;
            }

        }

        /// <summary>
        /// Размещение компонентов на форме
        /// </summary>
        protected void LocateControls()
        {
            Session.WorkspaceForm.SuspendLayout();

            // Example: for a Flow 240 wide, width is 236. The label is 236 wide at x=2, the
            // scanner is 232 wide and 28 high at x=4, and the list is 236 wide at x=2.
            int width = Flow.Size.Width - 4;

            infoLabel.Location = new Point(2, 2);
            infoLabel.Size = new Size(width, infoLabel.Height);

            barcodeScaner.Size = new Size(width - 4, 28);
            barcodeScaner.Location = new Point(4, infoLabel.RealBottom + 4);

            listBox.Location = new Point(2, barcodeScaner.Bottom + 2);
            // The list fills the remaining height. For example, a Flow 300 high with the list's
            // Top at 60 gives 238, leaving 2 pixels below.
            listBox.Size = new Size(width, Flow.Height - listBox.Top - 2);

            Session.WorkspaceForm.ResumeLayout();
        }


        /// <summary>
        /// Убирает созданные компоненты
        /// </summary>
        protected void RemoveControls()
        {

            FormControl parentForm = FindParentForm();
            if (parentForm != null)
            {
                parentForm.SuspendLayout();
                // Unsubscribing stops a later barcode on the form from finishing a step that has
                // already been left.
                parentForm.BarcodeHandled -= parentForm_BarcodeHandled;

            }

            Flow.Resize -= flow_Resize;
            Flow.GotFocus -= Flow_GotFocus;
            Flow.KeyDown -= Flow_KeyDown;

            // The null checks cover leaving before the controls were ever built. Controls are
            // hidden rather than removed so SetControls can reuse them.
            if (barcodeScaner != null)
            {
                barcodeScaner.Barcode = "";
                barcodeScaner.BarcodeCaptured -= barcodeScaner_BarcodeCaptured;
                barcodeScaner.Visible = false;
            }

            if (infoLabel != null)
                infoLabel.Visible = false;

            if (listBox != null)
            {
                listBox.Visible = false;
                listBox.KeyDown -= listBox_KeyDown;
                listBox.ItemClick -= listBox_ItemClick;
            }
        }

        /// <summary>
        /// Заполнение списка ошибок
        /// </summary>
        private void FillListBox()
        {
            // The list is rebuilt on every Begin from the document type's error templates. Each
            // item is given its Error, which the Enter and click handlers read back from
            // SelectedItem.Tag.
            listBox.Items.Clear();
            ErrorCollection errs = Session.DocumentType.Errors;
            if (errs.Count > 0)
            {
                foreach (Error err in errs)
                {
                    MultiLineListItem item = new MultiLineListItem(err.Name, err);
                    listBox.Items.Add(item);
                }
                listBox.SelectedIndex = 0;
                listBox.Focus();
            }
            else
            {
                // With no templates, a single placeholder text is shown and the list is disabled.
                // Focus goes to the scanner, so only barcode input remains.
                listBox.Items.Add(Alnotor.LocalizationResources.GetString("Core\\Actions\\ErrorAddAction.cs:276"));
                listBox.Enabled = false;
                barcodeScaner.Focus();
            }
        }

        /// <summary>
        /// При измении размеров панели заного его ресайзим
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void flow_Resize(object sender, EventArgs e)
        {
            LocateControls();
        }

        /// <summary>
        /// Обраотка нажатия на enter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Only Enter is handled; other keys are left to the list's default behaviour.
            switch (e.KeyCode)
            {
                case System.Windows.Forms.Keys.Enter:
                    // Enter is ignored while the barcode field holds text, so it does not also
                    // pick a list item during barcode entry.
                    if (barcodeScaner.Barcode != "")
                        return;

                    if (listBox.SelectedItem != null)
                    {
                        // The "as Error" cast gives null for an item that carries no Error, and
                        // then Enter does nothing.
                        Error err = listBox.SelectedItem.Tag as Error;
                        if (err != null)
                        {
                            SetError(err);

                            OnFinished();
                        }
                    }


                    break;
            }
        }

        /// <summary>
        /// Получение фокуса флоу
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Flow_GotFocus(object sender, EventArgs e)
        {
            // Focus moves to the list when it is usable; otherwise it goes to the scanner.
            if (listBox.Enabled && listBox.Items.Count > 0)
                listBox.Focus();
            else
                barcodeScaner.Focus();
        }


        /// <summary>
        /// Обработка введенного штрихкода
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void barcodeScaner_BarcodeCaptured(object sender, BarcodeEventArgs e)
        {
            // A barcode already marked handled is left alone. Any other barcode is treated as
            // unknown: it plays the error sound, shows notFoundErrorText and clears the input.
            if (e.Handled)
                return;

            AudioPlayer.PlayError();
            Baloon.ShowError(notFoundErrorText, Session);

            barcodeScaner.Barcode = "";
        }

        /// <summary>
        /// Устанавливаем ошибку
        /// </summary>
        /// <param name="error"></param>
        private void SetError(Error error)
        {
            // The document gets its own copy, so the description dialog and resolved field values
            // do not change the template in DocumentType.Errors.
            Error err = new Error();
            err.Id = error.Id;
            err.Name = error.Name;
            err.Fatal = error.Fatal;
            err.Barcode = error.Barcode;
            err.AskDescription = error.AskDescription;
            err.Description = error.Description;
            // The modal dialog edits the copy before it is stored.
            if (error.AskDescription)
            {
                ErrorDescriptionForm decriptionForm = new ErrorDescriptionForm();
                decriptionForm.Error = err;
                decriptionForm.ShowDialog();
            }

            // Only string field values are resolved through the session. Non-string values and
            // values that resolve to null are dropped, so the copy can carry fewer fields than the
            // template.
            foreach (FieldValue fieldValue in error.Fields)
            {
                var stringValue = fieldValue.Value as string;
                if (stringValue == null)
                    continue;

                object replacedValue = Session.FindTemplateValue(stringValue);
                if (replacedValue == null)
                    continue;

                FieldValue newValue = new FieldValue();
                newValue.FieldName = fieldValue.FieldName;
                newValue.Value = replacedValue;
                err.Fields.Add(newValue);
            }

            Session.Document.Errors.Add(err);
            Session.Document.Modified = true;

            // The document is persisted immediately after the error is added and marked modified.
            DocumentStorage.Persist(Session.Document);

            // A fatal error sets the session flag and shows no balloon. A non-fatal one plays a
            // sound and shows a balloon with the error name. Finishing is left to the caller.
            if (error.Fatal)
            {
                Session[SessionKeys.WorkflowFinishedOnError] = true;
            }
            else
            {
                AudioPlayer.PlayCell();
                Baloon.ShowBaloon(string.Format(Alnotor.LocalizationResources.GetString("Core\\Actions\\ErrorAddAction.cs:374"),  err.Name), Session);
            }


        }

        #region Объявление обработчиков событий
        /// <summary>
        /// Обработчик нажатия клавиш на панели
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Flow_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
        }

        /// <summary>
        /// Обработчик добавления ошибки
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void parentForm_BarcodeHandled(object sender, EventArgs e)
        {
            // A count above the snapshot means a new error was appended, so the last element is
            // the one just added. A fatal one keeps the step open.
            if (Session.Document.Errors.Count > errCount)
            {
                // Завершаем форму, если была добавлена не фатальная ошибка
                if (!Session.Document.Errors[Session.Document.Errors.Count - 1].Fatal)
                    OnFinished();
            }
        }

        /// <summary>
        /// Обработка клика по пункту меню
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listBox_ItemClick(object sender, EventArgs e)
        {
            // Same path as Enter on the list, but without checking the barcode field.
            if (listBox.SelectedItem != null)
            {
                Error err = listBox.SelectedItem.Tag as Error;
                if (err != null)
                {
                    SetError(err);

                    OnFinished();
                }
            }
        }
        #endregion
    }
}
