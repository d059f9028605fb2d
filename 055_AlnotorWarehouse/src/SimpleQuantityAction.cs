using System;
using Alnotor.Parsing;
using Alnotor.Collections;
using Alnotor.Execution;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Запуск страницы выбора количества. Вывод количества в переменную. 
	/// </summary>
	[System.Runtime.InteropServices.Guid("b5857bd0-f1d3-4d24-9768-36451f62c4a2")]
	[System.Runtime.InteropServices.ProgId("Alnotor.Warehouse.SimpleQuantityAction")]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	public class SimpleQuantityAction : VisualAction
	{
		/// <summary>
		/// Default prompt is localized once, when the action is constructed.
		/// </summary>
		string welcomeText = LR.Get("Введите количество:");
		string _quantityObject = "";

		public SimpleQuantityAction()
			: base()
		{
		}

		/// <summary>
		/// Текст который выдается на экран после входа.
		/// </summary>
		public string WelcomeText
		{
			get { return this.welcomeText; }
			set { this.welcomeText = value; }
		}

		/// <summary>
		/// В пользовательской сессии должна быть входная переменная QuantityObject - кол-во которой вводим.
		/// </summary>
		public string QuantityObject
		{
			// Name of the session variable to read; empty by default, so it must be set for the
			// page to know which quantity it edits.
			get { return this._quantityObject; }
			set { this._quantityObject = value; }
		}
	}

}
