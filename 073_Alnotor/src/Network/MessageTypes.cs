/*
 * Enumerations shared over the network: the packing compression modes and the command codes that
 * messages carry.
 */
namespace Alnotor.Network
{
    
    // define data packing compression modes
	public enum Compression
	{
        /// <summary>
        /// Implicit values: None is 0, IfSupported is 1 and ForceUse is 2.
        /// </summary>
        None,
        IfSupported,
        ForceUse
	}
    
	/// <summary>
	/// Members take implicit values from 0 in declaration order (Unknown 0, Connect 1,
	/// ConnectAccept 2 and so on). ObjectExchange writes an enum as its underlying integer, so
	/// inserting or reordering members changes what stored or transmitted numbers mean. Add new
	/// commands at the end.
	/// </summary>
	public enum MessageCommand
	{
		Unknown,
		Connect,
		ConnectAccept,
		ConnectReject,

		// Объект
		ObjectFieldGet,
		ObjectFieldSet,
		ObjectPropertyGet,
		ObjectPropertySet,

		// Действие (базовый объект процессора)
		SetActionSessionValue, // Устанавливает переменную сессии (тип Dictionary/Hashtable)
		Flow,
		ActionBegin,

		// Движок
		DocumentTypeAdd, // Добавляет тип документа в коллекцию
		DocumentTypeMove, // Перемещает тип документа относительно других
		DocumentTypeRemove, // Удаляет тип документа по ID

		ActionAdd, // Добавляет действие в документ
		ActionMove, // Перемещает действие относительно других
		ActionRemove, // Удаляет действие по ID

		DocumentGet, // Возвращает документ в том виде, в котором он хранится в памяти
		DocumentSet,
		Run, // Запускает выполнение
		Break, // тормозит выполнение
		Stop, // Срочно останавливает выполнение
		StepInto, // Шагает по действию текущего документа
		StepOver, // Шагает current-to-next документами
		StepOut, // Выполняет до конца текущий документ и переходит к следующему документу

		EnvironmentGet, // Получение настроек
		EnvironmentSet,

		// движок шлёт ивенты при выполнении действий, от него идут запросы через Method
		ActionSet, // Заменить в действии
		DocumentTypeSet, // Заменить тип документа


		//Engine+BL returns
		WorkflowFinished,
		Log,
		KeepAlive,

		//Document exchange
		SetTemplateValue,
		Evaluate,

		//Breakpoints
		Breakpoint,    //bp is reached-  this will come from the engine
		BreakpointSet, //client should send these from the UI
		BreakpointRemove
	}
}
