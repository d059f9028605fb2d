/*
 * Holds the settings of a visual action for choosing a cash register. These are the prompt shown
 * to the user and the name of the context variable meant to receive the chosen register's
 * identifier.
 */
using System;
using System.Runtime.InteropServices;
using Alnotor.Execution;

namespace Alnotor.Warehouse
{
	/// <summary>Действие выбора ККМ</summary>
	[ClassInterface( ClassInterfaceType.AutoDual ), ProgId( "Alnotor.Warehouse.CRSelectAction" ), Guid( "BD2DDC24-FD35-49D3-9EAA-48C2E254419D" )]
	public class CRSelectAction : VisualAction
	{
		/// <summary>Конструктор</summary>
		public CRSelectAction()
		{
		}

        private string welcomeText = "Выберите ККМ:";

        /// <summary>
        /// Defaults to a braced reference to a context variable named after the property.
        /// </summary>
        private string selectedCR = "{SelectedCashRegister}";

		/// <summary>Сообщение</summary>
        public string WelcomeText
        {
            get { return welcomeText; }
            set { welcomeText = value; }
        }

		/// <summary>Контекстная переменная для сохранения идентификатора выбранной ККМ</summary>
        public string SelectedCashRegister
        {
            get { return selectedCR; }
            set { selectedCR = value; }
        }
	}
}
