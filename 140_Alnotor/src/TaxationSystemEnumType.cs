/// <summary>
/// Система налогообложения.
/// </summary>
public enum TaxationSystemEnumType
{
    /// <summary>
    /// Общая.
    /// </summary>
    Common = 0,

    /// <summary>
    /// Упрощенная (доходы).
    /// </summary>
    Simplified = 1,

    /// <summary>
    /// Упрощенная (доходы минус расходы).
    /// </summary>
    SimplifiedMinusOutlay = 2,

    /// <summary>
    /// Единый налог на вмененный доход.
    /// </summary>
    UnifiedImputedIncome = 3,

    /// <summary>
    /// Единый сельскохозяйственынй налог.
    /// </summary>
    UnifiedAgricultural = 4,

    /// <summary>
    /// Патентная.
    /// </summary>
    Patent = 5
}
