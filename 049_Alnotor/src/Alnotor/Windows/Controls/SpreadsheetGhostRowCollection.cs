/*
 * Holds SpreadsheetGhostRow items as an ordered, indexable list with no added behavior.
 */
using System.Collections.ObjectModel;

namespace Alnotor.Windows.Controls {
  /// <summary>
  /// Duplicate entries are accepted, since Collection performs no uniqueness checks.
  /// </summary>
  public class SpreadsheetGhostRowCollection : Collection<SpreadsheetGhostRow> {
  }
}
