using Alnotor.Security;

namespace Alnotor.Warehouse.Compact.BaseMenu.Actions
{
  /// <summary>
  /// A menu action is itself a menu element, so it can sit in the main menu next to other elements.
  /// </summary>
  public interface IAction : IMenuElement
  {
    //identification

    /// <summary>Action name. The same as in config file.</summary>
    string ActionName { get; set; }

    /// <summary>Path to icon file</summary>
    string Icon { get; set; }

    string IconColor { get; set; }

    //methods

    /// <summary>Do main action</summary>
    /// <returns>True if action was successful and Main Menu must be closed</returns>
    bool DoAction();

    /// <summary>Does action need to be show in Main Menu</summary>
    /// <returns>True if action need to be show in Main Menu</returns>
    new bool NeedShow();
  }
}
