/*
 * Defines a menu-style visual action with a welcome text, a list of buttons that each pair an
 * Alias with an Action, a default button height and a message-box flag. Its state is kept through
 * the XML serialization formatter. The private constructor reads attributes and child nodes, and
 * WriteObjectData writes attributes first and nodes second. The button list holds the real data.
 * ButtonTexts and ButtonDirections are obsolete read-only projections of it that are still written
 * out, and on reading they are used to rebuild the list when no Buttons node is found.
 */
using System;
using System.Runtime.InteropServices;
using Alnotor.Warehouse.Design;
using MultiLang;
using Alnotor.DataCollection.Xml;
using System.ComponentModel;
using Alnotor.Forms;

namespace Alnotor.Warehouse
{
	[ComVisible(false)]
	[ml_DisplayTypeName("BLL8Bg-493", "Menu")]
	[Icon("Action - Меню")]
	[Alnotor.Warehouse.Design.Designer("Alnotor.Warehouse.Design.QuestionActionDesigner, Alnotor.ZalvaVik.Design")]
	[ml_DisplayGroup("BLL74A-485", "Visual")]
	public class QuestionAction: VisualAction, IXmlSelfSerializable
	{
		public QuestionAction()
		{ }
		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string WelcomeText
		{
			get { return welcomeText; }
			set { welcomeText = value;}
		}
		private string welcomeText = "";

        [System.Obsolete]
		[TypeConverter("Alnotor.Warehouse.Design.CollectionTypeConverter, Alnotor.ZalvaVik.Design")]
		public StringCollection ButtonTexts
		{
			// Builds a new collection on every call, with one entry per button in order and a null
			// Alias written as an empty string. Changes to the returned collection never reach the
			// buttons.
			get
			{
				StringCollection rv = new StringCollection();
				foreach (KeyToAction button in buttons)
				{
					rv.Add(button.Alias != null ? button.Alias : "");
				}
				return rv;
			}
		}

        [System.Obsolete]
		[TypeConverter("Alnotor.Warehouse.Design.CollectionTypeConverter, Alnotor.ZalvaVik.Design")]
		public StringCollection ButtonDirections
		{
			// Same projection as ButtonTexts but over Action, so entry i here belongs to the same
			// button as entry i in ButtonTexts.
			get
			{
				StringCollection tmp = new StringCollection();
				foreach (KeyToAction button in buttons)
				{
					tmp.Add(button.Action != null ? button.Action : "");
				}
				return tmp;
			}
		}
		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.ButtonActionsEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		[TypeConverter("Alnotor.Warehouse.Design.CollectionTypeConverter, Alnotor.ZalvaVik.Design")]
		public KeyToActionCollection Buttons { get { return buttons; } }
		private KeyToActionCollection buttons = new KeyToActionCollection();

		[Browsable(false)]
		public override string NextDirection
		{
			get
			{
				return base.NextDirection;
			}
			set
			{
				base.NextDirection = value;
			}
		}
        public Length DefaultButtonHeight
        {
            get { return defaultButtonHeight; }
            set { defaultButtonHeight = value; }
        }
        private Length defaultButtonHeight;

        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool ShowAsMsgBox { get; set; }
        /// <summary>
        /// The base read runs first, then the attributes owned by this class. An empty or absent
        /// height keeps the default Length, and an empty flag leaves ShowAsMsgBox false. A
        /// non-empty flag goes through Convert.ToBoolean, which throws FormatException for any text
        /// other than true or false, in any casing.
        /// </summary>
        private QuestionAction(XmlSerializationSchema schema, XmlSerializationFormatter formater)
			: base(schema, formater)
		{
			welcomeText = formater.ReadAttribute(schema, "welcomeText", false);
            string height = formater.ReadAttribute(schema, "defaultButtonHeight", false);
            if (!String.IsNullOrEmpty(height))
                defaultButtonHeight = Length.Parse(height);
            string showAsMsgBox = formater.ReadAttribute(schema, "showAsMsgBox", false);
            if (!String.IsNullOrEmpty(showAsMsgBox))
                ShowAsMsgBox =Convert.ToBoolean(showAsMsgBox);
			
			buttons = (formater.ReadNode(this, schema, "Buttons", false) as KeyToActionCollection);
            StringCollection buttonTexts = (formater.ReadNode(this, schema, "ButtonTexts", false) as StringCollection);
            StringCollection buttonActions = (formater.ReadNode(this, schema, "ButtonDirections", false) as StringCollection);

            // A missing Buttons node, or one that is not a KeyToActionCollection, falls back to
            // the legacy parallel lists. The text list sets the count, and a missing action
            // becomes empty: texts ["Yes","No","Back"] with actions ["A","B"] give three buttons,
            // and the last has action "". If either list is absent, the result is an empty
            // collection.
            if (buttons == null)
            {
                buttons = new KeyToActionCollection();
                if (buttonTexts != null && buttonActions != null)
                    for (int i = 0; i < buttonTexts.Count; i++)
                    {
                        KeyToAction keyToAction = new KeyToAction();
                        keyToAction.Alias = buttonTexts[i];
                        keyToAction.Action = i < buttonActions.Count ? buttonActions[i] : "";
                        buttons.Add(keyToAction);
                    }
            }
		}

		public void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			this.WriteXmlAttributes(schema, formater);
			this.WriteXmlNodes(schema, formater);
		}

		protected override void WriteXmlAttributes(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			base.WriteXmlAttributes(schema, formater);
			formater.WriteAttribute(schema, "welcomeText", this.welcomeText, false);
            formater.WriteAttribute(schema, "defaultButtonHeight", this.defaultButtonHeight, false);
            formater.WriteAttribute(schema, "showAsMsgBox", this.ShowAsMsgBox, false);
		}

		protected override void WriteXmlNodes(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			base.WriteXmlNodes(schema, formater);
			formater.WriteNode(schema, "Buttons", Buttons, false);
			
			// Both projections are written next to Buttons, so a reader that finds no Buttons node
			// can still rebuild the list through the constructor fallback.
			formater.WriteNode(schema, "ButtonTexts", ButtonTexts, false);
			formater.WriteNode(schema, "ButtonDirections", ButtonDirections, false);
		}
	}
}
