/*
 * Enumerates four modes selectable for an action bar home button.
 */
namespace Alnotor.CompactForms.ActionBar;

public enum ActionBarHomeButtonMode
{
    MenuIndicator,
    BackArrow,
    Brand,
    NoIcon
}
