/*
 * Runs one data exchange in a modal window. It mirrors each state report from an AdvDataExchanger
 * into a progress bar and a message list, and lets the user abort the exchange or close the
 * window. The static Exchange and ExchangeOnline entry points do nothing when the application is
 * offline, when an exchange is running, or when a form is already open. They pause
 * ConnectionManager while the dialog is shown. Exchanger events are routed through Invoke so the
 * handlers run on the form's thread. In online style the form closes itself when the exchange
 * ends; otherwise the abort button becomes a Close button.
 */
using System;
using System.Windows.Forms;
using Alnotor.CompactForms;
using System.Drawing;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Форма обмена в онлайн-режиме
    /// </summary>
    public class OnlineExchangeForm : Alnotor.CompactForms.Form
    {
        /// <summary>
        /// Признак онлайн обмена
        /// </summary>
        static bool onlineStyle = false;

        bool closing = false;           //Флажок, указывающий, закрыта ли форма

        #region Внутренние элементы формы

        private System.Windows.Forms.ProgressBar progressBar;

        private Alnotor.CompactForms.Button undoButton;
        private Alnotor.CompactForms.ListBox messageBox;

        #endregion

        /// <summary>
        /// Конструктор формы
        /// </summary>
        protected OnlineExchangeForm()
        {
            InitializeComponent();

            // The delegates are built once here, and every later Invoke call reuses them.
            changeStateDelegate = new EventHandler(this.ExchangeStateChanged);
            finishDelegate = new EventHandler(this.Finished);
            abortDelegate = new EventHandler(this.Aborted);
        }

        /// <summary>
        /// Обработчик события при показе окна
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Mobile devices keep the Normal window state and other systems maximize. The exchange
            // starts only once the form has loaded, so the dialog is already on screen while it
            // runs.
            if (FormOptions.OSVersion == Alnotor.CompactForms.OSVersion.Mobile)
                this.WindowState = FormWindowState.Normal;
            else
                this.WindowState = FormWindowState.Maximized;

            Start();
        }

        /// <summary>
        /// Обработчик события после закрытия окна
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosed(EventArgs e)
        {
            closing = true;

            base.OnClosed(e);

            // Clearing these static fields lets the guards in Exchange and ExchangeOnline accept
            // the next call.
            currentForm = null;
            exchanging = false;
        }

        /// <summary>
        /// Обработчик события при активации окна
        /// </summary>
        /// <param name="e"></param>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            // Keeping focus on the button makes Return, its QuickKey, act on it.
            undoButton.Focus();
        }

        /// <summary>
        /// Обработчик события при деактивации окна
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
        }




        /// <summary>
        /// A non-null exchanger means the exchange is still running. In manual style, Finished and
        /// Aborted set it to null, which switches the button and Escape from aborting to closing.
        /// </summary>
        AdvDataExchanger exchanger;

        /// <summary>
        /// Запускает процесс обмена
        /// </summary>
        protected void Start()
        {
            exchanger = new AdvDataExchanger();
            exchanger.ExchangeStateChanged += new ExchangeEventHandler(exchanger_ExchangeStateChanged);
            exchanger.Finished += new EventHandler(exchanger_Finished);
            exchanger.Aborted += new EventHandler(exchanger_Aborted);

            // State values are used directly as progress values, so they run from 0 to count - 1.
            // For example, 7 states give a Maximum of 6.
            progressBar.Maximum = exchanger.ExchangeStatesCount - 1;
            messageBox.Items.Clear();

            // The handlers are attached before this call so that events raised during the exchange
            // reach the form.
            exchanger.Exchange();
        }






        private void InitializeComponent()
        {
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.undoButton = new Alnotor.CompactForms.Button();
            this.messageBox = new Alnotor.CompactForms.ListBox();
            this.SuspendLayout();
            //
            // progressBar
            //
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.Location = new System.Drawing.Point(2, 275);
            this.progressBar.Maximum = 6;
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(236, 18);
            //
            // undoButton
            //
            this.undoButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.undoButton.BackColor = System.Drawing.Color.White;
            this.undoButton.DialogResult = DialogResult.None;
            this.undoButton.ForeColor = System.Drawing.Color.Black;
            this.undoButton.Location = new System.Drawing.Point(2, 295);
            this.undoButton.Name = "undoButton";
            this.undoButton.QuickKey = Keys.Return;
            this.undoButton.Size = new System.Drawing.Size(236, 23);
            this.undoButton.TabIndex = 1;
            this.undoButton.Text = Alnotor.LR.Get("Abort");
            this.undoButton.Click += new EventHandler(undoButton_Click);
            //
            // messageBox
            //
            this.messageBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.messageBox.BackColor = System.Drawing.Color.White;
            this.messageBox.DrawBorder = true;
            this.messageBox.Font = new System.Drawing.Font("Tahoma", 7.5F, System.Drawing.FontStyle.Regular);
            this.messageBox.ForeColor = System.Drawing.Color.Black;
            this.messageBox.Location = new System.Drawing.Point(2, 2);
            this.messageBox.Name = "messageBox";
            this.messageBox.RecalcItems = false;
            this.messageBox.SelectedIndex = -1;
            this.messageBox.Size = new System.Drawing.Size(236, 271);
            this.messageBox.TabIndex = 0;
            this.messageBox.Text = "messageBox";
            this.messageBox.TextColor = System.Drawing.Color.Black;
            //
            // OnlineExchangeForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.messageBox);
            this.Controls.Add(this.undoButton);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OnlineExchangeForm";
            this.Text = Alnotor.LR.Get("Data exchange");
            this.TopMost = true;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnlineExchangeForm_KeyDown);
            this.ResumeLayout(false);

        }



        /// <summary>
        /// Признак выполнения обмена
        /// </summary>
        public static bool Exchanging
        {
            get
            {
                return exchanging;
            }
        }

        /// <summary>
        /// Выполнение обмена с ручным закрытием формы
        /// </summary>
        public static void Exchange()
        {
            // Both the offline check and the running check return silently, so the caller gets no
            // error.
            if (!MainApp.Online || exchanging)
                return;

            if (currentForm != null)
                return;

            try
            {
                exchanging = true;

                onlineStyle = false;

                // The connection manager stays paused for as long as the modal dialog blocks.
                // Exceptions are logged, and the finally block always clears exchanging.
                ConnectionManager.Pause();

                currentForm = new OnlineExchangeForm();
                currentForm.ShowDialog();

                ConnectionManager.Resume();
            }
            catch (Exception e)
            {
                Log.Write("OnlineExchangeForm.Exchange", e);
            }
            finally
            {
                exchanging = false;
            }
        }

        /// <summary>
        /// Выполнение обмена с автоматическим закрытием формы
        /// </summary>
        public static void ExchangeOnline()
        {
            if (!MainApp.Online || exchanging)
                return;

            if (currentForm != null)
                return;

            // This path does not set exchanging itself. The flag is cleared by Finished, Aborted
            // and OnClosed.
            onlineStyle = true;
            ConnectionManager.Pause();
            currentForm = new OnlineExchangeForm();

            currentForm.ShowDialog();

            ConnectionManager.Resume();
        }

        static bool exchanging = false;                         //Флажок выполнения обмена
        static OnlineExchangeForm currentForm = null;           //Открытая форма обмена


        void exchanger_ExchangeStateChanged(object sender, ExchangeEventArgs e)
        {
            // The event arguments are ignored. The UI-thread handler reads
            // exchanger.LastStateEventArgs instead.
            Invoke(changeStateDelegate);
        }

        EventHandler changeStateDelegate;
        void ExchangeStateChanged(object sender, EventArgs e)
        {
            try
            {
                // If State falls outside 0..Maximum, the progress bar throws. The exception is
                // logged and that message is not added.
                progressBar.Value = exchanger.LastStateEventArgs.State;

                ListItem item = new ListItem(exchanger.LastStateEventArgs.Message);
                
                // Error messages turn crimson with an error suffix, and OK messages get a
                // completed suffix. Any other state is shown as plain text.
                if (exchanger.LastStateEventArgs.MessageState == ExchangeMessageState.Error)
                {
                    Color c = Color.Crimson;
                    item.ForeColor = c;
                    item.Text += " " + LR.Get("- error");
                }
                else if (exchanger.LastStateEventArgs.MessageState == ExchangeMessageState.OK)
                {
                    item.Text += " " + LR.Get("- completed");
                }

                messageBox.Items.Add(item);
                // Selecting the last item keeps the newest message in view.
                messageBox.SelectedIndex = messageBox.Items.Count - 1;
            }
            catch (Exception ex)
            {
                Log.Write("ExchangeStateChanged", ex);
            }
        }

        /// <summary>
        /// Переопределенное отображение формы
        /// </summary>
        new public void ShowDialog()
        {
            base.ShowDialog();
        }

        /// <summary>
        /// Обработчик завершения обмена
        /// </summary>
        void exchanger_Finished(object sender, EventArgs e)
        {
            Invoke(finishDelegate);
        }

        EventHandler finishDelegate;
        void Finished(object sender, EventArgs e)
        {
            exchanging = false;

            if (onlineStyle)
            {
                // In online style the window closes as soon as the exchange finishes, so no Close
                // button is offered.
                Close();
                return;
            }

            // Once exchanger is null, the button and Escape close the form instead of aborting.
            exchanger = null;

            undoButton.Focus();
            undoButton.Text = LR.Get("Close");
        }

        /// <summary>
        /// Обработчик принудительного прерывания обмена
        /// </summary>
        void exchanger_Aborted(object sender, EventArgs e)
        {
            Invoke(abortDelegate);
        }

        EventHandler abortDelegate;
        void Aborted(object sender, EventArgs e)
        {
            // The interruption is written both to the log and, in manual style, to the message
            // list.
            Log.Write(LR.Get("Data exchange was interrupted by the user."));

            exchanging = false;

            if (onlineStyle)
            {
                Close();
                return;
            }

            exchanger = null;

            undoButton.Focus();
            messageBox.Items.Add(LR.Get("Data exchange was interrupted by the user."));
            messageBox.Invalidate();
            undoButton.Text = LR.Get("Close");
        }




        private void undoButton_Click(object sender, EventArgs e)
        {
            // While an exchange runs, the button only requests an abort. The form reacts later,
            // when the Aborted event arrives.
            if (exchanger != null)
            {
                exchanger.Abort();
                return;
            }

            Close();
        }

        private void OnlineExchangeForm_KeyDown(object sender, KeyEventArgs e)
        {
            // The key is accepted if it is plain Escape or if its full KeyData, modifiers
            // included, matches the configured FormOptions.EscapeKey.
            if (e.KeyCode != Keys.Escape && e.KeyData != FormOptions.EscapeKey)
                return;

            e.Handled = true;

            if (exchanger != null)
            {
                exchanger.Abort();
                return;
            }

            Close();

        }







        Rectangle oldRectangle = Rectangle.Empty;
        /// <summary>
        /// The form has no window border, so three nested 1-pixel rectangles draw a 3-pixel black
        /// frame just inside its edges.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            //Рисуем рамку по периметру формы
            e.Graphics.DrawRectangle(new Pen(Color.Black), 0, 0, this.Width - 1, this.Height - 1);
            e.Graphics.DrawRectangle(new Pen(Color.Black), 1, 1, this.Width - 3, this.Height - 3);
            e.Graphics.DrawRectangle(new Pen(Color.Black), 2, 2, this.Width - 5, this.Height - 5);
        }

    }
}
