using Alnotor.Warehouse.Compact.BaseMenu.EntitySelectForm;
using Alnotor.Warehouse.Compact.BaseMenu.EntitySelectForm.MassDocumentsSelectForm;
using Alnotor.Warehouse.Compact.BaseMenu.EntitySelectForm.SelectableForm;
using Alnotor.Warehouse.Compact.BaseMenu.EntitySelectForm.StackForm;
using Alnotor.Warehouse.Compact.BaseMenu.EntitySelectForm.TreeForm;


namespace Alnotor.Warehouse.Compact
{
  /// <summary>
  /// Hooks a data-entry form calls at startup, on submit, on leaving and on disposal.
  /// </summary>
  public interface IEntitySelectFormWrapper
  {
    /// <summary>
    /// Дополнительная обработка в случае выхода с формы ввода данных
    /// </summary>
    /// <param name="temp"> true - выход с использованием Forward; false - выход с использованием Backward</param>
    void ActionBeforeLeave(bool temp);

    /// <summary>
    /// Дополнительная обработка для уничтожения ресурсов формы с данными
    /// </summary>
    void ActionDisposeInternalResources();
    
    /// <summary>
    /// Дополнительная обработка в случае подтверждения ввода данных
    /// </summary>
    bool ActionExternalSubmit();
    
    /// <summary>
    /// Дополнительная обработка для инициализации формы с данными
    /// </summary>
    void ActionStartupInitialize();
  }
}
