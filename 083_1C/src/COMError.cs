#region Ошибки операций с COM-объектами
/// <summary>
/// Ошибки операций с COM-объектами.
/// </summary>
internal class COMError
{
	/// <summary>
	/// Общая ошибка.
	/// </summary>
	public const uint E_UNEXPECTED = 0x8000FFFF;
	
	/// <summary>
	/// Ошибка в неуправляемом блоке коде вида:
	/// pSomeValue->SometValue.
	/// </summary>
	public const uint E_POINTER = 0x80004003;

	/// <summary>
	/// Ошибка выполнения операции.
	/// </summary>
	public const uint E_FAIL = 0x80004005 ;

	/// <summary>
	/// Запрошенное свойство не найдено.
	/// </summary>
	public const uint S_FALSE = 1;

	/// <summary>
	/// Успешное продолжение операции.
	/// </summary>
	public const uint S_OK = 0;
}
#endregion 
