/*
 * Holds the settings of a question screen: a prompt text, a list of buttons that each pair an
 * alias with a direction, a default button height and a message-box flag. The private constructor
 * rebuilds an instance from XML through the formatter, and WriteObjectData writes it back through
 * the two overridden write methods. Buttons is the single store of button data. The two obsolete
 * string-list properties are computed from it on every read, and those lists are also written to
 * XML and read back, so data saved in the older parallel-list form still loads.
 */
using System;
using System.Collections.Specialized;
using Alnotor.DataCollection;
using Alnotor.Execution;
using System.Runtime.InteropServices;
using Alnotor.DataCollection.Xml;

namespace Alnotor.Warehouse
{
	[Guid("828FBB0F-AFC9-46e3-95F6-D22A8B87AF5F"), ClassInterface(ClassInterfaceType.AutoDual), ProgId("Alnotor.Warehouse.QuestionAction")]
	[Alnotor.Warehouse.Design.Designer("Alnotor.Warehouse.Design.QuestionActionDesigner, Alnotor.ZalvaVik.Design")] // joined from 115's copy: the designer's question action node and property grid use it
	public class QuestionAction : VisualAction, IXmlSelfSerializable 
	{
		public QuestionAction() { }

		private string welcomeText = "";
		public string WelcomeText
		{
			get { return this.welcomeText; }
			set { this.welcomeText = value; }
		}

		/// <summary>
		/// Initialised here for instances created in code. The XML constructor replaces it with the
		/// deserialised collection or a fresh one, so it is never null.
		/// </summary>
		private KeyToActionCollection buttons = new KeyToActionCollection();
		public KeyToActionCollection Buttons
		{
            get { return this.buttons; }
		}

		/// <summary>
		/// Устаревшее свойство
		/// </summary>
        [Obsolete()]
		public StringCollection ButtonTexts
		{
            get
            {
                // A new collection is built on each read, so editing the returned list changes no
                // button. A null Alias becomes an empty string, which keeps exactly one entry per
                // button.
                StringCollection texts = new StringCollection();
                foreach (KeyToAction keyAction in this.buttons)
                {
                    texts.Add(keyAction.Alias != null ? keyAction.Alias : "");
                }
                return texts;
            }
		}

		/// <summary>
		/// Устаревшее свойство
		/// </summary>
        [Obsolete()]
		public StringCollection ButtonDirections
		{
            get
            {
                StringCollection directions = new StringCollection();
                foreach (KeyToAction keyAction in this.buttons)
                {
                    directions.Add(keyAction.Action != null ? keyAction.Action : "");
                }
                return directions;
            }
		}

		private Length defaultButtonHeight;
		public Length DefaultButtonHeight
		{
			get { return this.defaultButtonHeight; }
			set { this.defaultButtonHeight = value; }
		}

		public bool ShowAsMsgBox { get; set; }

		/// <summary>
		/// The base constructor reads the base data first. Missing attributes leave the field
		/// defaults: empty welcome text, unset height and ShowAsMsgBox false.
		/// </summary>
		private QuestionAction(XmlSerializationSchema schema, XmlSerializationFormatter formater)
			: base(schema, formater)
		{
			this.welcomeText = formater.ReadAttribute(schema, "welcomeText", false);

			string heighString = formater.ReadAttribute(schema, "defaultButtonHeight", false);
			if ((heighString != null) && (heighString != string.Empty))
				this.defaultButtonHeight = Length.Parse(heighString);

            // Convert.ToBoolean accepts only "True" or "False" in any letter case. Any other
            // non-empty text throws FormatException and aborts the load.
            string showModal = formater.ReadAttribute(schema, "showAsMsgBox", false);
            if (!string.IsNullOrEmpty(showModal))
                ShowAsMsgBox = Convert.ToBoolean(showModal);
			
			this.buttons = formater.ReadNode(this, schema, "Buttons", false) as KeyToActionCollection;

			StringCollection texts = formater.ReadNode(this, schema, "ButtonTexts", false) as StringCollection;
			StringCollection directions = formater.ReadNode(this, schema, "ButtonDirections", false) as StringCollection;

            // Older data has no Buttons node, only the parallel ButtonTexts and ButtonDirections
            // lists. Buttons are rebuilt one per text only when both lists exist: texts [Yes, No]
            // with directions [next] give Yes→next and No→"". With either list missing, the
            // collection stays empty.
            if (this.buttons == null)
            {
                this.buttons = new KeyToActionCollection();

                if (texts != null && directions != null)
                {
                    for (int index = 0; index < texts.Count; index++)
                    {
                        KeyToAction keyAction = new KeyToAction();
                        keyAction.Alias = texts[index];
                        keyAction.Action = index < directions.Count ? directions[index] : "";
                        buttons.Add(keyAction);
                    }
                }
            }
		}

		public void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			// Attributes are written before child nodes, and each override writes the base members
			// before its own.
			WriteXmlAttributes(schema, formater);
			WriteXmlNodes(schema, formater);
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
			formater.WriteNode(schema, "Buttons", this.Buttons, false);

            // для совместимости с более ранней версией
			formater.WriteNode(schema, "ButtonTexts", this.ButtonTexts, false);
			formater.WriteNode(schema, "ButtonDirections", this.ButtonDirections, false);

        }
	}
}
