namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// Класс, представляющий редактор для тегов &lt;connector>
	/// </summary>
	class ConnectorEditor : ListableValueEditor
	{
		public ConnectorEditor() : base(null) { }

		/// <summary>
		/// Возвращает список перечисления
		/// </summary>
		/// <param name="filter">Фильтр</param>
		protected override object[] GetListValues(string filter = null)
		{
			// Connectors can only be read through a component wrapper; otherwise the base list is
			// used.
			if (this.EditingObject is EditorPropertiesWrapper)
			{
				var wrapper = this.EditingObject as EditorPropertiesWrapper;
				Alnotor.Connectivity.ConnectorCollection connectors = wrapper.EditorHost.GetConnectors();
				string[] retVal = new string[connectors.Count];
				for (int i = 0; i < connectors.Count; i++)
					retVal[i] = connectors[i].Id;
				return retVal;
			}
			return base.GetListValues();
		}
	}
}
