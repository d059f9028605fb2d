using System;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Режим применения отчета
    /// </summary>
    public enum ReportUsageMode
    {
        /// <summary>
        /// Cover is 0 and so the default mode.
        /// </summary>
        Cover,
        Context // Печать в момент регистрации документа
    }

    /// <summary>
    /// Режим выделения отчетов
    /// </summary>
    public enum ReportSelectionMode
    {
        Automatic, // Отчет выбирается автоматически в зависимости от вида документа
        UserChoice // Отчет выбирается пользователем при начале работы с документом
    }

	/// <summary>
	/// Режим применения дополнений к запроса, заданных в атрибутах таблиц (источникам документа).
	/// </summary>
	public enum TableAttributeUsage
	{
		/// <summary>
		/// Запрос 'как есть', атрибуты не применяются.
		/// </summary>
		Ignore,
		/// <summary> 
		/// Используются только запросы, определенные атрибутами, без запросов по умолчанию.
		/// </summary>
		UseOnly,
		/// <summary> 
		/// Атрибут применяется к запросу по умолчанию.
		/// </summary>
		Extend
	}


    /// <summary> 
    /// Типы изменений сущностей. Необходимо, чтобы через transfer.put сообщить фреймворку об изменениях.
    /// </summary>
    public enum SessionStateMode
    {
        /// <summary>
        /// NewObject is 0, so an unset field reads as a new object.
        /// </summary>
        NewObject,
        ObjectChanged,
        ObjectDeleted
    };

    /// <summary> 
    /// Типы состояния сущностей. 
    /// </summary>
    public enum SessionObjectState
    {
        New,
        Normal,
        Deleted
    };

    /// <summary> 
    /// Типы раздела информации.
    /// </summary>
    public enum SectionType
    {
        /// <summary>
        /// Header is 0 and so the default section.
        /// </summary>
        Header,
        Table
    };

    /// <summary>
    /// DocumentField is 0, the default.
    /// </summary>
    public enum FieldEditType
    {
        DocumentField,
        DocumentColumn,
        Session,
    }

    /// <summary> Course of the action - Сценарий развития события (транзита). Применяется к любому типу транзита</summary> 
    public enum CancelType
    {
        /// <summary>
        /// None is 0, so an unset field means not cancelled.
        /// </summary>
        None, // процесс отменен не был
        ToStart, // отменен с переходом в начало процесса
        OneAction, // отменена одна операция или сценарий на уровне одной операции + переход в начало
        EndSub, // отменен режим сбора штрихкодов + переход в начало
        AllDocument, // отменен весь документ - начинаем с чистого листа
    }

    /// <summary> Тип объединения условий для проверки {AND, OR} </summary> 
    public enum CombineType
    {
        /// <summary>
        /// And is 0 and so the default combination.
        /// </summary>
        And, 
        Or
    }

    /// <summary> 
    /// ComparisonType - Типы проверки условий
    /// Device Documents:	Equal, NotEqual
    /// Environment:		Equal, NotEqual
    /// ShopData:			Equal, NotEqual, 
    ///						Less, More, LessOrEqual, MoreOrEqual, 
    ///						Contains, StartsWith
    /// Advanced:			Equals, NotEquals,
    /// </summary>
    [ComVisible(false)]
    public enum ComparisonType
    {
        /// <summary>
        /// Equals is 0, so an unset field means Equals, not None.
        /// </summary>
        Equals,
        
        NotEquals,
        
        Less,
        
        More,
        
        LessOrEquals,
        
        MoreOrEquals,
        
        Contains,
        
        /// <summary>
        /// None is -1 even though it is listed last; it is not the default.
        /// </summary>
        StartsWith, None = -1
    }

	/// <summary> Режим доступа полей к редактированию</summary> 
    public enum ReadOnlyMode
    {
        /// <summary>
        /// Ignore is 0 and so the default.
        /// </summary>
        Ignore,
        On,
        Off
    }

	/// <summary> Источник создания строки таблицы</summary> 
    public enum CreatedBy
    {
        /// <summary>
        /// Unknown is 0, so an unset field reads Unknown.
        /// </summary>
        Unknown,
        Server,
        Device,
        ERP,
    }

    /// <summary> Тип сравнения дат для GetDateSearch - Регистрация или Просрочка</summary> 
    public enum DateTarget
    {
        /// <summary>
        /// RegistrationDate is 0 and so the default.
        /// </summary>
        RegistrationDate,
        ExpiredDate
    }

    /// <summary> Тип камеры </summary> 
    public enum CameraType
    {
        Imager,
        Camera
    }

    /// <summary> 
    /// Тип видимости строк таблицы: задекларированные строки, исправленные (фактические) строки, буфера строк
    /// </summary> 
    public enum DocumentLines
    {
        /// <summary>
        /// CurrentAndDeclared is its own value (3), not a bit mix of Declared (0) and Current (1).
        /// </summary>
        Declared,
        Current,
        Buffer,
        CurrentAndDeclared
    }

    /// <summary> 
    /// Тип коррекции наличных, можно задать: на сколько увеличивать, на сколько уменьшать остаток наличных в кассе.
    /// </summary> 
    public enum CBOperationType
    {
        /// <summary>
        /// Deposit is 0 and so the default.
        /// </summary>
        Deposit, // add
        Payout // reduce
    }

    /// <summary> 
    /// Тип коррекции чека: самостоятельно или по предписанию.
    /// </summary> 
    public enum CRCorrectionType
    {
        /// <summary>
        /// Own is 0, the default correction type.
        /// </summary>
        Own,
        Direction,
    }
}
