/*
 * Bindable view of one spreadsheet row, known only by its index, that reads data and selection
 * state from the owning Spreadsheet on each access. Every RowPropertyChanged from the spreadsheet
 * is raised again as PropertyChanged with the same property name, whichever row changed.
 */
using System;
using System.Windows;
using System.ComponentModel;

namespace Alnotor.Windows.Controls
{
  public class SpreadsheetRow : DependencyObject, INotifyPropertyChanged
  {
    private Spreadsheet spreadsheet;
    private int index;

    public SpreadsheetRow(Spreadsheet spreadsheet, int index)
    {
      this.spreadsheet = spreadsheet;
      this.spreadsheet.RowPropertyChanged += new SpreadsheetPropertyChangedEventHandler(spreadsheet_RowPropertyChanged);
      this.index = index;
    }

    private void spreadsheet_RowPropertyChanged(object sender, SpreadsheetPropertyChangedEventArgs e)
    {
      if (PropertyChanged != null)
        PropertyChanged(this, new PropertyChangedEventArgs(e.Property.Name));
    }

    public Spreadsheet Spreadsheet
    {
      get { return spreadsheet; }
    }

    public int Index
    {
      get { return index; }
    }

    public string DisplayName
    {
      // One-based label: index 0 displays as "1".
      get { return (index + 1).ToString(); }
    }

    public object Row
    {
      get 
      {
        // Null when no adapter is set or the row lies past the last data row, for example index 10
        // when LastDataSourceRowIndex is 9.
        if (spreadsheet.DataSourceAdapter == null)
          return null;
        else if (index > spreadsheet.LastDataSourceRowIndex)
          return null;
        else
          return spreadsheet.DataSourceAdapter.GetRow(spreadsheet, index);
      }
    }

    public Type RowDataType
    {
      get
      {
        object row = Row;
        if (row != null)
          return row.GetType();
        else
          return null;
      }
    }

    public bool Selected 
    {
      get { return spreadsheet.Selection.GetRowSelected(index); }
      set { spreadsheet.Selection.SelectRow(index, SelectionAction.Override); }
    }

    public bool Highlighted
    {
      get { return spreadsheet.Selection.GetRowHighlighted(index); }
    }

    public bool IsDataPresented
    {
      // The comparison is inclusive, so the row at exactly LastDataSourceRowIndex still holds
      // data.
      get { return spreadsheet.LastDataSourceRowIndex >= index; }
    }

    public event PropertyChangedEventHandler PropertyChanged;
  }
}
