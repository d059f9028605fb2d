/*
 * Shows MessageCenter's messages newest first and opens the chosen one in MessageWindow. The form
 * closes on Escape, on the exit button, or on Return when nothing is selected. UpdateOnShow fills
 * the list and subscribes to MessageCenter.Delivered, whose handler queues a refill through
 * FormStack.BeginInvoke. Close removes that subscription and clears
 * MessageCenter.MessagesViewFormShown.
 */
using System;
using System.Drawing;
using System.Threading;

using Alnotor;
using Alnotor.CompactForms;

namespace Alnotor.Warehouse.Compact
{
  public class MessagesViewForm : FormControl
  {
    private Alnotor.CompactForms.ListBox listBox;
    private Alnotor.CompactForms.Button exitButton;
    private Alnotor.CompactForms.Label advLabel1;

    /// <summary>
    /// Конструктор формы отображения сообщений
    /// </summary>
    public MessagesViewForm()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Добавить в список просмотра выбранные для отображения сообщения.
    /// </summary>
    public void FillItems()
    {
      // Locking on listBox keeps two refills from interleaving their Clear and Add steps.
      lock (listBox)
      {
        this.listBox.Items.Clear();
        // Walks backwards so the last message in MessageCenter.Messages lands at row 0; messages
        // [a, b, c] become rows c, b, a.
        for (int i = MessageCenter.Messages.Count - 1; i >= 0; i--)
        {
          Message msg = MessageCenter.Messages[i];
          ListItem item = new ListItem(itemFormat, msg);
          item.MaxLinesCount = 3;
          this.listBox.Items.Add(item);
        }

        // When there are rows, the newest is preselected. When the list is empty, focus goes to
        // the exit button, whose QuickKey is Return, so Return still closes the form.
        if (this.listBox.Items.Count > 0)
        {
          this.listBox.SelectedIndex = 0;
          this.listBox.Focus();
        }
        else
          this.exitButton.Focus();
      }
    }

    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.listBox = new Alnotor.CompactForms.ListBox();
      this.advLabel1 = new Alnotor.CompactForms.Label();
      this.exitButton = new Alnotor.CompactForms.Button();
      this.SuspendLayout();
      // 
      // listBox
      // 
      this.listBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.listBox.BackColor = System.Drawing.Color.White;
      this.listBox.DrawBorder = true;
      this.listBox.ForeColor = System.Drawing.Color.Black;
      this.listBox.Location = new System.Drawing.Point(4, 20);
      this.listBox.Name = "listBox";
      this.listBox.RecalcItems = false;
      this.listBox.SelectedIndex = -1;
      this.listBox.Size = new System.Drawing.Size(234, 224);
      this.listBox.TabIndex = 3;
      this.listBox.Text = "listBox";
      this.listBox.TextColor = System.Drawing.Color.Black;
      this.listBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listBox_KeyDown);
      this.listBox.ItemClick += new System.EventHandler(this.listBox_ItemClick);
      // 
      // advLabel1
      // 
      this.advLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.advLabel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      this.advLabel1.BorderColor = System.Drawing.Color.Transparent;
      this.advLabel1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
      this.advLabel1.Location = new System.Drawing.Point(3, 3);
      this.advLabel1.Name = "advLabel1";
      this.advLabel1.Size = new System.Drawing.Size(235, 16);
      this.advLabel1.TabIndex = 0;
      this.advLabel1.Text = LR.Get("Messages:");
      this.advLabel1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      // 
      // exitButton
      // 
      this.exitButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.exitButton.DialogResult = System.Windows.Forms.DialogResult.None;
      this.exitButton.ForeColor = System.Drawing.Color.Black;
      this.exitButton.Location = new System.Drawing.Point(4, 247);
      this.exitButton.Name = "exitButton";
      this.exitButton.QuickKey = System.Windows.Forms.Keys.Return;
      this.exitButton.Size = new System.Drawing.Size(234, 23);
      this.exitButton.TabIndex = 2;
      this.exitButton.Text = LR.Get("(esc) Close");
      this.exitButton.Click += new System.EventHandler(this.exitButton_Click);
      // 
      // MessagesViewForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      this.Controls.Add(this.exitButton);
      this.Controls.Add(this.advLabel1);
      this.Controls.Add(this.listBox);
      this.Name = "MessagesViewForm";
      this.Size = new System.Drawing.Size(240, 273);
      this.ResumeLayout(false);

    }
    #endregion

    public override void Form_KeyDown(System.Windows.Forms.KeyEventArgs e)
    {
      if (e.Handled)
        return;

      // Either the fixed Escape key or the configurable FormOptions.EscapeKey closes the form,
      // unless an earlier handler already marked the key as handled.
      if (e.KeyCode == System.Windows.Forms.Keys.Escape || e.KeyData == FormOptions.EscapeKey)
        this.Close();
    }

    private void exitButton_Click(object sender, EventArgs e)
    {
      this.Close();
    }

    protected override void OnGotFocus(EventArgs e)
    {
      base.OnGotFocus(e);
      this.listBox.Focus();
    }

    public override void UpdateOnShow()
    {
      base.UpdateOnShow();
      this.FillItems();
      this.listBox.Focus();

      // Each show adds a subscription, and Close removes it. Removing with a new delegate works
      // because delegates compare equal by target and method.
      MessageCenter.Delivered += new EventHandler(MessageCenter_Delivered);
    }

    private void MessageCenter_Delivered(object sender, EventArgs e)
    {
      // The refill is not run inside the Delivered call; FormStack.BeginInvoke runs FillItems
      // later.
      FormStack.BeginInvoke(new System.Threading.ThreadStart(this.FillItems));
    }

    private void listBox_ItemClick(object sender, EventArgs e)
    {
      OpenSelectedMessage();
    }

    private void OpenSelectedMessage()
    {
      if (listBox.SelectedItem != null && listBox.SelectedItem.Tag != null)
      {
        MessageWindow.ShowMessage(listBox.SelectedItem.Tag as Message);

        Message msg = MessageWindow.LastMessage;
        // Showing a message can leave MessageWindow.LastMessage pointing at a different message.
        // When it does, the selection moves to that message's row if the list finds it.
        if (msg != null && !Object.ReferenceEquals(listBox.SelectedItem.Tag, msg))
        {
          int index = listBox.Items.IndexOf(msg);
          if (index >= 0)
            listBox.SelectedIndex = index;
        }
      }
    }

    private void listBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      // Return or FormOptions.EnterKey opens the selected message; with no selection or no tag, it
      // closes the form.
      if (e.KeyCode == System.Windows.Forms.Keys.Return || e.KeyCode == FormOptions.EnterKey)
      {
        if (listBox.SelectedItem != null && listBox.SelectedItem.Tag != null)
          OpenSelectedMessage();
        else
          this.Close();
      }
    }

    public override void Close()
    {
      MessageCenter.Delivered -= new EventHandler(MessageCenter_Delivered);
      base.Close();

      // The shown flag is cleared only after the unsubscribe and base.Close have run.
      MessageCenter.MessagesViewFormShown = false;
    }

    /// <summary>
    /// Row template: an envelope image, the sending time as dd/MM/yy HH:mm:ss, the sender on its
    /// own line, a rule, then the message text.
    /// </summary>
    private static string itemFormat = @"<img tcolor=""yes"">stream:Images.envelope.png</img> <b size=""-1"">{Item.SendingTime:dd/MM/yy HH:mm:ss}</b><r size=""-1"">{Item.Sender:<br/>(0):}</r><hr size=""2""/><r size=""-1"">{Item.Text:(0)}</r>";

  }
}
