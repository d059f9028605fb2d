/*
 * Dialog that lets the user pick an Excel template and a result file. The known-template list can
 * be filled from *.xls files in the ExcelTemplates folder under the application base directory, is
 * shown through the list's DataContext, and is edited by the delete command and by OnClosing; each
 * change raises KnownTemplateFilesChanged. Confirming sets DialogResult, which closes the window
 * and runs OnClosing, where the save dialog and the append-or-overwrite question happen; setting
 * e.Cancel there keeps the window open. After the dialog returns, the caller reads
 * TemplateFilePath, UseTemplate, ResultFilePath and AppendSheet.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using System.Windows.Forms;
using Alnotor.Eaf.Client.WPF;
using MessageBox = Alnotor.Eaf.Client.WPF.MessageBox;
using Alnotor.Windows.Controls;

namespace Alnotor.Windows.Controls
{
	/// <summary>
	/// Interaction logic for SaveToExcelTemplateWindow.xaml
	/// </summary>
	public partial class SaveToExcelTemplateWindow : Window
	{
		/// <summary>
		/// Result path chosen in the save dialog; a value set before showing the window pre-fills
		/// that dialog.
		/// </summary>
		private String strResultFilePath = string.Empty;
		/// <summary>
		/// True when the user chose to add a sheet to an existing file, false for a new or fully
		/// overwritten file.
		/// </summary>
		private bool bAppendSheet;
		private StringCollection sKnowFilesList = new StringCollection();


		public SaveToExcelTemplateWindow() : this(true)
		{
		}

		public SaveToExcelTemplateWindow(bool autoFill)
		{
			InitializeComponent();

            // Create a new collection without a duplicate entry
            // Создание новой коллекции без дупликата
            StringCollection newColl = new StringCollection();
            foreach (String strVal in sKnowFilesList)
            {
                String file = strVal;
                if (!newColl.Contains(file))
                    newColl.Add(file);
            }
            
            // Добавление файлов из папки с ExcelTemplates
			if (autoFill)
			{
				// The folder is looked up under AppDomain.CurrentDomain.BaseDirectory, not the
				// working directory; if it is missing, the list keeps only the entries copied
				// above.
				if (Directory.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ExcelTemplates")))
				{
					foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ExcelTemplates"), "*.xls"))
					{
                        String file1 = file;
                        if (!newColl.Contains(file1))
                            newColl.Add(Path.Combine("ExcelTemplates", Path.GetFileName(file1)));
					}
				}
				// Assigning through the property binds the list and raises
				// KnownTemplateFilesChanged; with autoFill false none of this runs, and the list
				// stays unbound until a caller sets KnownTemplateFiles.
				KnownTemplateFiles = newColl;
			}
        }

		public string TemplateFilePath
		{
			get
			{
				// Rooted paths are used as typed; a relative entry such as "ExcelTemplates\\a.xls"
				// becomes the base directory combined with that text.
				if (Path.IsPathRooted(templateBox.Text))
					return templateBox.Text;
				else
					return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, templateBox.Text);
			}
		}

		public bool UseTemplate
		{
			get
			{
				// True only for non-empty text that names an existing file, so a typed path to a
				// missing file counts as no template.
				return (!(templateBox.Text == null || templateBox.Text.Length == 0) && File.Exists(TemplateFilePath));
			}
		}

		public bool OnlyTemplateMode
		{
			get
			{
				// The mode is read back from which help block is visible, so the setter's
				// visibility changes are the only state behind it.
				return (onlyTemplateHelpBlock.Visibility == Visibility.Visible);
			}
			set
			{
				if (value)
				{
					helpBlock.Visibility = Visibility.Collapsed;
					onlyTemplateHelpBlock.Visibility = Visibility.Visible;
					// Selecting the first entry fires ListBox_SelectionChanged, which copies that
					// entry into templateBox.
					templateFilesList.SelectedIndex = 0;
				}
				else
				{
					helpBlock.Visibility = Visibility.Visible;
					onlyTemplateHelpBlock.Visibility = Visibility.Collapsed;
				}
			}
		}

		public string ResultFilePath
		{
			get
			{
				return strResultFilePath;
			}
			set
			{
				strResultFilePath = value;
			}
		}

		public bool AppendSheet
		{
			get
			{
				return bAppendSheet;
			}
			set
			{
				bAppendSheet = value;
			}
		}
		public StringCollection KnownTemplateFiles
		{
			get
			{
				return sKnowFilesList;
			}
			set
			{
				// A null value is ignored, so the list and its binding always keep a collection.
				if (value != null)
				{
					sKnowFilesList = value;
					templateFilesList.DataContext = value;
					OnKnownTemplateFilesChanged();

					// Keeps a template selected in only-template mode after the list is replaced.
					if (OnlyTemplateMode)
						templateFilesList.SelectedIndex = 0;
				}
			}
		}

		#region event KnownTemplateFilesChanged

		public event EventHandler KnownTemplateFilesChanged;

		protected void OnKnownTemplateFilesChanged()
		{
			if (KnownTemplateFilesChanged != null)
				KnownTemplateFilesChanged(this, EventArgs.Empty);
		}

		#endregion //event KnownTemplateFilesChanged

		private void templateButton_Click(object sender, RoutedEventArgs e)
		{
			// Both file dialogs are WinForms dialogs taken from the window's resources, so their
			// filters and other settings come from the XAML.
			OpenFileDialog openFileDlg = this.FindResource("OpenFileDialog") as OpenFileDialog;

			System.Windows.Forms.DialogResult fileResult = openFileDlg.ShowDialog();
			if (fileResult == System.Windows.Forms.DialogResult.OK)
			{
				templateBox.Text = openFileDlg.FileName;
			}
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
            // Only a confirmed close runs this block; a cancelled close goes straight to the base
            // handler.
            if (DialogResult == true)
            {
                //Add to list
                if (templateBox.Text.Length > 0)
                    if (!templateFilesList.Items.Contains(templateBox.Text))
                    {
                        sKnowFilesList.Add(TemplateFilePath);
                        OnKnownTemplateFilesChanged();
                    }
                SaveFileDialog savedlg = this.FindResource("SaveFileDialog") as SaveFileDialog;
                // An existing ResultFilePath pre-fills the save dialog.
                if (!string.IsNullOrEmpty(ResultFilePath)) savedlg.FileName = ResultFilePath;
                System.Windows.Forms.DialogResult saveFileRes = savedlg.ShowDialog();
                if (saveFileRes == System.Windows.Forms.DialogResult.OK)
                {
                    strResultFilePath = savedlg.FileName;
                    if (File.Exists(ResultFilePath))
                    {
                        // The result is the index of the pressed button in this array: 0 appends a
                        // sheet, 2 cancels and keeps the window open, and anything else overwrites
                        // the file.
                        var result = MessageBox.Show("Файл уже существует. Добавить ведомость в существующий файл отдельной закладкой?", "Cохранение в Excel", new[] {"Добавить", "Переписать полностью", "Отмена"}, 1);
                        if (result == 2) e.Cancel = true;  //отмена
                        else if (result == 0)bAppendSheet = true;  //добавить закладку
                        else bAppendSheet = false; //перезаписать файл полностью
                    }
                    else
                        bAppendSheet = false;
                } 
				else 
					e.Cancel = true;
            }
			// The base handler runs in every case, so other Closing handlers see e.Cancel exactly
			// as set here.
			base.OnClosing(e);
		}

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
        }

		private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Whatever is selected in the list is written straight into the template box.
			templateBox.Text = templateFilesList.SelectedItem as string;
		}

		private void DeleteCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = (templateFilesList.SelectedItems.Count > 0);
		}
		private void DeleteCommand_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			string file = templateFilesList.SelectedItem as string;
			// The entry is removed from both the backing collection and the list's Items, and then
			// listeners are notified; an entry that is not in the collection is left alone.
			if (sKnowFilesList.Contains(file))
			{
				sKnowFilesList.Remove(file);
				templateFilesList.Items.Remove(file);
				OnKnownTemplateFilesChanged();
			}
		}

		private void CloseWindow_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// In only-template mode, OK stays disabled until the box names an existing template.
			if (OnlyTemplateMode && !UseTemplate)
				e.CanExecute = false;
			else
				e.CanExecute = true;
		}
		private void CancelWindow_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}
		/// <summary>
		/// Setting DialogResult closes the modal window, which runs OnClosing before the window is
		/// actually closed.
		/// </summary>
		private void CloseWindow_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			//Window_Closing
			DialogResult = true;
		}
		private void CancelWindow_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			//Window_Closing
			DialogResult = false;
		}

		private void templateFilesList_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			if (templateFilesList.SelectedItem != null)
			{
				// A double-click confirms the dialog like OK and follows the same only-template
				// rule.
				if (OnlyTemplateMode && !UseTemplate)
					return;
				DialogResult = true;
			}
		}
	}
}
