
/*
 * Extends IAction with Init, which hands the implementer a MainForm.
 */
namespace Alnotor.Warehouse.Compact.BaseMenu.Actions
{
  public interface IMainFormAction : IAction, IMenuElement
  {
    void Init(MainForm form);
  }
}
