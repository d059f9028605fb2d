/*
 * Defines the action bar's display mode, colour theme and home-button style as enums. It also
 * declares a listener interface that receives search text changes, query submissions and changes
 * in search visibility.
 */
namespace Alnotor.CompactForms.ActionBar
{
    public enum ActionBarMode
    {
        Default = 0,
        Search = 1
    }

    public enum ActionBarTheme
    {
        Default = 0,
        Dark = 1,
        White = 2
    }

    public enum HomeButtonMode
    {
        MenuIndicator = 0,
        BackArrow = 1,
        Brand = 2,
        NoIcon = 3
    }

    public interface ISearchListener
    {
        bool OnQueryTextChange(string newText);
        bool OnQueryTextSubmit(string query);
        void OnSearchVisibleChanged(bool visible);
    }
}
