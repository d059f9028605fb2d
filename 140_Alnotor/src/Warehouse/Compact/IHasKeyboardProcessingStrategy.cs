/*
 * Maps one incoming KeyEvent to zero or more KeyEvents to handle.
 */
using Android.Views;
using Java.Lang;

namespace Alnotor.Warehouse.Compact
{
  public interface IHasKeyboardProcessingStrategy
  {
    System.Collections.Generic.IEnumerable<KeyEvent> GetActualEvents(KeyEvent inputEvent);
  }
}
