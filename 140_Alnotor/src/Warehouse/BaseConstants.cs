namespace Alnotor.Warehouse
{
	/// <summary>
	/// Kinds of field access within scripting.
	/// </summary>
	internal enum FieldAccessPlanKind
	{
		Property = 0,
		MetadataField = 1,
		TemplateField = 2,
		FieldGroup = 3,
		RawField = 4,
	}

	/// <summary>
	/// Only Completed and Failed are final states.
	/// </summary>
	public enum AsyncTaskStatus
	{
		///<summary>Задача не запущена.</summary>
		Pending = 0,
		///<summary>Задача выполняется.</summary>
		Running = 1,
		///<summary>Задача успешно завершилась.</summary>
		Completed = 2,
		///<summary>Задача завершилась, но при выполнении были ошибки.</summary>
		Failed = 3,
	}
}
