using System;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Действие для ввода дат
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual), ProgId("Alnotor.Warehouse.DateTimeAction"), Guid("b5857bd0-f1d3-4d24-9768-36451f62c4a9")]
    public class DateTimeAction : VisualAction
    {
        /// <summary>Конструктор</summary>
        public DateTimeAction()
        {
        }

	    /// <summary>
	    /// Defaults to 0, which the property documentation defines as entering only the first date.
	    /// </summary>
	    private int dateNumber;

	    private string welcomeText = "Введите дату:";

        private bool setRegistrationDate = true;

        private bool setExpiredDate = true;

        private bool setForBuffer = true;

        private bool setCurrent = true;

        /// <summary>
        /// Default format gives two-digit day, month and year with no separators, for example 5
        /// March 2024 becomes "050324".
        /// </summary>
        private string format = "ddMMyy";

        private bool rememberPreviousValue = true;

        /// <summary>Текст приглашения</summary>
        public string WelcomeText
        {
            get { return welcomeText; }
            set { welcomeText = value; }
        }

        /// <summary>Номер даты, которую надо ввести: 0 - первую, 1 - вторую, 2 - и первую и вторую</summary>
        public int DateNumber
        {
            get { return dateNumber; }
            set { dateNumber = value; }
        }

	    /// <summary>Признак того, что нужно ввести дату производства</summary>
        public bool SetRegisteredDate
        {
            get { return setRegistrationDate; }
            set { setRegistrationDate = value; }
        }

	    /// <summary>Признак того, что нужно ввести дату окончания</summary>
        public bool SetExpiredDate
        {
            get { return setExpiredDate; }
            set { setExpiredDate = value; }
        }

	    /// <summary>Записывать в буфер или в документ</summary>
        public bool SetForBuffer
        {
            get { return setForBuffer; }
            set { setForBuffer = value; }
        }

        /// <summary>Признак того, что установить текущую дату</summary>
        public bool SetCurrentDate
        {
            get { return setCurrent; }
            set { setCurrent = value; }
        }

		/// <summary>Форматная строка</summary>
        public string Format
        {
            get { return format; }
            set { format = value; }
        }

        /// <summary>Запоминать предыдущее значение как значение по умолчанию</summary>
        public bool RememberPreviousValue
        {
            get { return rememberPreviousValue; }
            set { rememberPreviousValue = value; }
        }
    }

}
