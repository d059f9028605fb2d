namespace Alnotor.Warehouse
{
	/// <summary>
	/// Содержит информацию об обращении к сервису для последующего выполнения
	/// </summary>
	public class InvokeInfo
	{
		string id;
		string methodName;
		System.Collections.ArrayList argsList = new System.Collections.ArrayList();

		/// <summary>
		/// Parameterless constructor leaves Id and MethodName null and Args empty; the properties
		/// fill them afterwards.
		/// </summary>
		public InvokeInfo()
		{
		}
		
		/// <summary>
		/// Создает экземпляр запроса
		/// </summary>
		/// <param name="id">Идентификатор запроса</param>
		/// <param name="methodName">Имя вызываемого метода</param>
		/// <param name="args">Список параметров. Если нет параметров - указать null</param>
		public InvokeInfo(string id, string methodName, object[] args)
		{
			this.id = id;
			this.methodName = methodName;
			// A null args array leaves Args empty rather than failing in AddRange.
			if (args != null)
				argsList.AddRange(args);
		}

		public string Id { get { return id; } set { id = value;} }
		public string MethodName { get { return methodName; } set { methodName = value; } }
		/// <summary>
		/// Args has no setter, so callers always change the same list in place.
		/// </summary>
		public System.Collections.ArrayList Args { get{ return argsList; } }
	}
}
