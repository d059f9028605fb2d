using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Alnotor.DataCollection;
using Alnotor.Warehouse.Design;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Screen action settings; all flags default to false and the exit text defaults to "Далее".
	/// </summary>
	[ProgId("Alnotor.Warehouse.DocumentInfoAction")]
	[Guid("b5857bd0-f1d3-4d24-9768-36451f62c4a3")]
	[ClassInterface(ClassInterfaceType.AutoDual)]	
	[Icon("Action - Информация о документе")]
	public class DocumentInfoAction : VisualAction
	{
		public DocumentInfoAction()
		{}

		#region Properties
		/// <summary>
		/// Текст на кнопке "Выход"
		/// </summary>
		private string ExitButtonText 
		{
			get { return exitButtonText; }
			set { exitButtonText = value; }
		}
		private string exitButtonText = "Далее";
		/// <summary>
		/// Признак исаользования фильтрации отображаемых элементов позиций документов по первому складу
		/// </summary>
		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]		
		public bool FilterByFirstStorage 
		{
			get { return filterByFirstStorage; }
			set { filterByFirstStorage = value; }
		}

		private bool filterByFirstStorage = false;

		/// <summary>
		/// Признак исаользования фильтрации отображаемых элементов позиций документов по второму складу
		/// </summary>
		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool FilterBySecondStorage
		{
			get { return filterBySecondStorage; }
			set { filterBySecondStorage = value; }
		}
		private bool filterBySecondStorage = false;

		/// <summary>
		/// Признак отображения текущих отображаемых элементов. Т.е. если задана одна из фильтраций, то показываем только отфильтрованные. Данные для полей не отбираются из базы, а выбираются из отфильтрованной таблицы.
		/// </summary>
		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool ShowCurrentItems 
		{
			get { return showCurrent; }
			set { showCurrent = value; }
		}
		private bool showCurrent = false;

		/// <summary>
		/// Признак отображения списка элементов позиций документов
		/// </summary>
		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool OpenContent 
		{
			get { return openContent ; }
			set { openContent = value; }
		}
		private bool openContent = false;
		#endregion
	}
}
