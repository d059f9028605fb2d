/*
 * A visual action that holds only settings: a prompt text, a not-found text, a classifier type id
 * chosen in the designer, and four flags for what the choice applies to. No behaviour is defined
 * here. The four flags are independent booleans, so several can be true at once, unlike the single
 * target used by SetClassificatorAction.
 */
using System;
using Alnotor.Warehouse.Design;
using Alnotor.Support;
using Alnotor.Security.Cryptography;
using System.ComponentModel;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Alnotor.DataCollection.DataAccess;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Действие, выбор признака.
    /// </summary>
    [ProgId("Alnotor.Warehouse.ClassificatorUsingAction")]
    [ClassInterface(ClassInterfaceType.AutoDual), Guid("b5857bd0-f1d3-4d24-9768-36451f62c4b0")]
    [DisplayTypeName("Выбор признака")]
    [Icon("Action - Выбор признака")]
	public class ClassificatorUsingAction : VisualAction
	{
		public ClassificatorUsingAction ()
		{

		}

        /// <summary>
        /// Default prompt, edited in the designer through StringEditor.
        /// </summary>
        string welcomeText = "Выберите признак из списка или отсканируйте штрихкод:";
        /// <summary>
        /// Default not-found text; it is a bare fragment rather than a full sentence.
        /// </summary>
        string notFoundErrorText = "не найден";
        /// <summary>
        /// Empty means no classifier type has been picked yet. The designer sets it through
        /// SingleClassifierSelector and shows it through ClassifierTypeConverter.
        /// </summary>
        string typeId = "";
        /// <summary>
        /// All four flags start false and are separate fields, so setting one never clears another.
        /// </summary>
        bool setForProduct = false;
        bool setForFirstStorage = false;
        bool setForSecondStorage = false;
        bool setForDocument = false;

        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string WelcomeText
        {
            get { return welcomeText; }
            set { welcomeText = value; }
        }

        public string NotFoundErrorText
        {
            get { return notFoundErrorText; }
            set { notFoundErrorText = value; }
        }

		[TypeConverter("Alnotor.Warehouse.Design.ClassifierTypeConverter, Alnotor.ZalvaVik.Design")]
		[Editor("Alnotor.Warehouse.Design.SingleClassifierSelector, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string TypeId
		{
			get { return typeId; }
			set { typeId = value; }
		}

		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool SetForProduct
		{
			get { return setForProduct; }
			set { setForProduct = value; }
		}

		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool SetForFirstStorage
		{
			get { return setForFirstStorage; }
			set { setForFirstStorage = value; }
		}

		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool SetForSecondStorage
		{
			get { return setForSecondStorage; }
			set { setForSecondStorage = value; }
		}

		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool SetForDocument
		{
			get { return setForDocument; }
			set { setForDocument = value; }
		}
	}
}
