/*
 * Hosts a DocumentEditor in a window and asks whether to save unsaved changes before closing,
 * recording in IsClosed whether the close went ahead.
 */
using System;
using System.Windows;
using System.ComponentModel;
using System.Windows.Controls;

namespace Alnotor.Reporting
{
	/// <summary>
	/// Interaction logic for DocumentEditorWindow.xaml
	/// </summary>
	public partial class DocumentEditorWindow: Window
	{
		public DocumentEditorWindow()
		{
			this.InitializeComponent();
		}

		public DocumentEditor DocumentEditor
		{
			get { return documentEditor; }
		}

		public bool IsClosed
		{ 
			get;
			set; 
		}

		/// <summary>
		/// Cancel keeps the window open, No closes without saving, and Yes saves first. A save that
		/// throws shows the error with its stack trace and cancels the close.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			if (((IChangeTracking)documentEditor).IsChanged)
            {
                MessageBoxResult result = MessageBox.Show(this, "Сохранить изменения?", Title, MessageBoxButton.YesNoCancel);
                if (result != MessageBoxResult.Cancel)
				{
                    if (result == MessageBoxResult.Yes)
                    {
                        try
                        {
                            documentEditor.Save();
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(this, "Ошибка при сохранении файла:" + ex.Message + Environment.NewLine + Environment.NewLine + ex.StackTrace, Title);
                            e.Cancel = true;
                        }
                    }
				}
				else
					e.Cancel = true;
			}

			base.OnClosing(e);

			// This is set after base.OnClosing so that Closing event handlers that cancel are
			// reflected too.
			IsClosed = !e.Cancel;
		}
	}
}
