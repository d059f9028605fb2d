/*
 * Declares the settings of a visual action for entering a new packing. These are the prompts, the
 * default unit name and quantity, a flag for running on defaults, a session variable name and a
 * list format. Only storage is here, and every property is a field with a plain getter and setter.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using MultiLang;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
	/// <summary>Action ввода карточки</summary>
    [ComVisible(false)]
    [ml_DisplayTypeName("BMG5Gg-852", "New packing")]
	public class NewPackingAction : Alnotor.Warehouse.VisualAction
	{

		public NewPackingAction()
		{
		}


		/// <summary>
		/// Unlike the error text below, this default is a literal string and does not pass through
		/// TR.Translate.
		/// </summary>
		string welcomeText = "Отсканируйте базовый штрихкод товара:";
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string WelcomeText
		{
			get { return welcomeText; }
			set { welcomeText = value; }
		}


		string notFoundErrorText = TR.Translate("AZA2tg-31", "the item is not found");
		/// <summary>
		/// Browsable(false) keeps NotFoundErrorText out of the property grid, but its default still
		/// comes from TR.Translate.
		/// </summary>
		[Browsable(false)]
		public string NotFoundErrorText
		{
			get { return notFoundErrorText; }
			set { notFoundErrorText = value; }
		}


		/// <summary>Имя единицы измерения по умолчанию</summary>
		string defaultPackingName = "шт";
		public string DefaultPackingName
		{
			get { return defaultPackingName; }
			set { defaultPackingName = value; }
		}


		/// <summary>Количество по умолчанию</summary>
		double defaultQuantity = 1;
		/// <summary>
		/// The quantity is stored as a double, so a fractional default such as 0.5 is kept as
		/// given. No range check rejects zero or negative values.
		/// </summary>
		public double DefaultQuantity
		{
			get { return defaultQuantity; }
			set { defaultQuantity = value; }
		}

		/// <summary>Выполнять обработку без интерактивных действий пользователя и использовать параметры заданные по умолчанию</summary>
		bool useDefaultParams = false;
		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool UseDefaultParams
		{
			get { return useDefaultParams; }
			set { useDefaultParams = value; }
		}
				
		
        /// <summary>
        /// ProductSessionVariable starts null and has no editor attribute, unlike the other strings
        /// here, which start empty.
        /// </summary>
        string productSessionVariable = null;
        public string ProductSessionVariable
        {
            get { return productSessionVariable; }
            set { productSessionVariable = value; }
        }

        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string SelectionListFormat
        {
            get { return selectionListFormat; }
            set { selectionListFormat = value; }
        }
        /// <summary>
        /// SelectionListFormat starts as an empty string.
        /// </summary>
        string selectionListFormat = "";
    }
}
