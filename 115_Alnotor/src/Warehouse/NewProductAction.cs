/*
 * Declares the settings of a visual action for entering a new product card. It has the same
 * prompt, error text, default quantity and default-parameter flag as the packing action, plus a
 * separate default units name. No logic runs here beyond the field initializers.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Alnotor.Warehouse.Design;
using MultiLang;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
	/// <summary>Action ввода карточки</summary>
    [ComVisible(false)]
    [ml_DisplayTypeName("BMG5DQ-850", "New product")]
	public class NewProductAction : Alnotor.Warehouse.VisualAction
	{

		public NewProductAction()
		{
		}


        /// <summary>
        /// The prompt and error defaults come from TR.Translate, and the error text uses the same
        /// key as in NewPackingAction.
        /// </summary>
        string welcomeText = TR.Translate("AZA2xw-32", "Basic scan the barcode of the product:");
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string WelcomeText
		{
			get { return welcomeText; }
			set { welcomeText = value; }
		}


        string notFoundErrorText = TR.Translate("AZA2tg-31", "the item is not found");
		[Browsable(false)]
		public string NotFoundErrorText
		{
			get { return notFoundErrorText; }
			set { notFoundErrorText = value; }
		}


		/// <summary>Имя единицы измерения по умолчанию</summary>
        string defaultPackingName = TR.Translate("BT17_w-879", "units");
		public string DefaultPackingName
		{
			get { return defaultPackingName; }
			set { defaultPackingName = value; }
		}


		/// <summary>Количество по умолчанию</summary>
		double defaultQuantity = 1;
		public double DefaultQuantity
		{
			get { return defaultQuantity; }
			set { defaultQuantity = value; }
		}


		/// <summary>Имя единицы измерения по умолчанию</summary>
        string defaultUnits = TR.Translate("BT17_w-879", "units");
		/// <summary>
		/// DefaultPackingName and DefaultUnits are initialised from the same key, so both start
		/// with the same text. They are separate fields, however, and setting one leaves the other
		/// unchanged.
		/// </summary>
		public string DefaultUnits
		{
			get { return defaultUnits; }
			set { defaultUnits = value; }
		}

		/// <summary>Выполнять обработку без интерактивных действий пользователя и использовать параметры заданные по умолчанию</summary>
		bool useDefaultParams = false;
		/// <summary>
		/// UseDefaultParams starts false, so the interactive path applies until it is turned on.
		/// </summary>
		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool UseDefaultParams
		{
			get { return useDefaultParams; }
			set { useDefaultParams = value; }
		}
				
	}
}
