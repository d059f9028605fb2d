

namespace Alnotor.Warehouse.Compact
{
  /// <summary>
  /// Данный интерфейс подйдет для тех функций, что продолжают после ввода данных то что было до этого
  /// </summary>
  public interface IRfidActionImplementation
  {
    string WelcomeText { get; set; }

    string RfidCommand { get; set; }

    /// <summary>
    /// Kept as a string, so the value is passed on without being parsed here.
    /// </summary>
    string PowerValue  { get; set; }
  }
}
