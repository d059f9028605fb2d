/*
 * An abstract base for screen actions. It holds display texts, cancel behaviour, fullscreen mode,
 * a background image, an auto-close timer and key-to-action jumps. Values come either from setters
 * or from the XML constructor, which reads each attribute and the KeyJumps node.
 * WriteXmlAttributes and WriteXmlNodes write them back under the same names, so a saved action
 * reloads with the same settings. CancelText and HeaderText call overridable hooks when their
 * value changes.
 */
using System;
using Alnotor.DataCollection.Xml;
using Alnotor.Execution;
using Alnotor.Parsing;
using Alnotor.DataCollection;
using System.ComponentModel;
using System.Drawing.Design;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Обобщающий класс для всех действий с графикой.
	/// </summary>
	[Alnotor.Warehouse.Design.Designer("Alnotor.Warehouse.Design.VisualActionDesigner, Alnotor.ZalvaVik.Design")] // joined from 115's copy: the designer's property grid takes this class's designer from it
	public abstract class VisualAction : Action
	{
		/// <summary>
		/// Never null: the initializer sets it, and the XML constructor falls back to an empty
		/// collection.
		/// </summary>
		protected KeyToActionCollection keyJumps = new KeyToActionCollection();
		private string backgroundImage = "";
		private string cancelText;
		private string headerText;
		private string title;

		/// <summary>
		/// The two constructors give different defaults: the parameterless one sets true, while the
		/// XML one uses false when the attribute is absent.
		/// </summary>
		private bool transactionNotch;
		/// <summary>
		/// Left at the enum default when the attribute is absent; it is written back only when it
		/// is not Inherit.
		/// </summary>
		private InheritableBool fullscreen;
		private CancelType cancelType;

		/// <summary>
		/// Stays 0 when the attribute is missing or cannot be parsed.
		/// </summary>
		private int autoCloseTime;
		private string autoCloseDirection;
		private string footerText;

		public VisualAction()
			: base()
		{
			TransactionNotch = true;
		}

		protected VisualAction(XmlSerializationSchema schema, XmlSerializationFormatter formater)
			: base(schema, formater)
		{
			cancelText = formater.ReadAttribute(schema, "cancelText", false);
			headerText = formater.ReadAttribute(schema, "headerText", false);
			footerText = formater.ReadAttribute(schema, "footerText", false);
			title = formater.ReadAttribute(schema, "title", false);
			string notch = formater.ReadAttribute(schema, "transactionNotch", false);
			// Convert.ToBoolean accepts "true" or "false" in any case; any other text throws
			// FormatException and stops construction.
			if (notch != null)
				transactionNotch = Convert.ToBoolean(notch);
			else
				transactionNotch = false;
			
			string strCancelType = formater.ReadAttribute(schema, "cancelType", false);
			if (strCancelType == null)
				cancelType = CancelType.None;
			else
				cancelType = (CancelType)System.Enum.Parse(typeof(CancelType), strCancelType, true);

			string strInh = formater.ReadAttribute(schema, "fullscreen", false);
			if (strInh != null)
				fullscreen = (InheritableBool)System.Enum.Parse(typeof(InheritableBool), strInh, true);

			// Replaces the "" initializer and may become null.
			this.backgroundImage = formater.ReadAttribute(schema, "backgroundImage", false);

			string autoCloseValue = formater.ReadAttribute(schema, "autoCloseTime", false);
			if (!string.IsNullOrEmpty(autoCloseValue))
			{
				try
				{
					// Parse errors are swallowed, so text such as "abc" leaves the time at 0.
					this.autoCloseTime = Int32.Parse(autoCloseValue);
				}
				catch { }
			}
			this.autoCloseDirection = formater.ReadAttribute(schema, "autoCloseDirection", false);
			// The cast yields null if the node is missing or of another type, in which case an empty
			// collection is used instead.
			this.keyJumps = formater.ReadNode(this, schema, "KeyJumps", false) as KeyToActionCollection ?? new KeyToActionCollection();
		}

		protected override void WriteXmlAttributes(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			// Base attributes are written first; the names below match those the XML constructor
			// reads.
			base.WriteXmlAttributes(schema, formater);
			formater.WriteAttribute(schema, "cancelText", cancelText, false);
			formater.WriteAttribute(schema, "headerText", headerText, false);
			formater.WriteAttribute(schema, "footerText", footerText, false);
			formater.WriteAttribute(schema, "title", title, false);
			formater.WriteAttribute(schema, "transactionNotch", transactionNotch, true);
			formater.WriteAttribute(schema, "cancelType", cancelType, false);

			// Skipping Inherit keeps the attribute absent, so reloading leaves the field at its
			// default.
			if (fullscreen != InheritableBool.Inherit)
				formater.WriteAttribute(schema, "fullscreen", fullscreen, false);

			formater.WriteAttribute(schema, "backgroundImage", backgroundImage, false);
			formater.WriteAttribute(schema, "autoCloseTime", autoCloseTime, false);
			formater.WriteAttribute(schema, "autoCloseDirection", autoCloseDirection, false);
		}

		protected override void WriteXmlNodes(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			// Only the key jumps are written as child nodes.
			formater.WriteNode(schema, "KeyJumps", keyJumps, false);
		}

		[LocalizedName("CancelText", "")]
		[Summary("Текст сообщения, выдаваемого на экран при отмене действия. Если не задан - сообщение не выводится.", "")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.Warehouse.Com.Design", typeof(UITypeEditor))]
		public string CancelText
		{
			get { return this.cancelText; }
			set
			{
				// The hook runs only on a real change, so assigning the same text again triggers
				// nothing.
				if (cancelText != value)
				{
					cancelText = value;
					OnCancelTextChanged();
				}
			}
		}


		protected virtual void OnCancelTextChanged()
		{
		}


		[LocalizedName("HeaderText", "")]
		[Summary("Информационный текст, отображаемый в заглавии страницы при выполнении действия. могут применятсья шаблоны. Подробнее смотрите Руководство разработчика.", "")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.Warehouse.Com.Design", typeof(UITypeEditor))]
		public string HeaderText
		{
			get { return this.headerText; }
			set
			{
				// Same rule as CancelText: OnHeaderTextChanged runs only when the text differs.
				if (this.headerText != value)
				{
					this.headerText = value;
					OnHeaderTextChanged();
				}
			}
		}

		protected virtual void OnHeaderTextChanged()
		{
		}


		[LocalizedName("Title", "")]
		[Summary("Текст, отображаемый в заголовке при выполнении действия. Могут применятсья шаблоны.", "")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string Title
		{
			get { return this.title; }
			set
			{
				if (title != value)
				{
					// An empty string is stored as null, so the getter returns null and never "".
					if (string.IsNullOrEmpty(value))
					{
						title = null;
						return;
					}

					this.title = value;
				}
			}
		}

		public bool TransactionNotch
		{
			get
			{
				return transactionNotch;
			}
			set
			{
				this.transactionNotch = value;
			}
		}

		public InheritableBool Fullscreen
		{
			get { return this.fullscreen; }
			set { this.fullscreen = value; }
		}

		public virtual CancelType CancelType
		{
			get { return this.cancelType; }
			set
			{
				cancelType = value;
			}
		}

		public KeyToActionCollection KeyJumps
		{
			get { return this.keyJumps; }
		}

		public string BackgroundImage
		{
			get { return backgroundImage; }
			set { backgroundImage = value; }
		}

		public int AutoCloseTime
		{
			get { return autoCloseTime; }
			set { autoCloseTime = value; }
		}

		public string AutoCloseDirection
		{
			get { return autoCloseDirection; }
			set { autoCloseDirection = value; }
		}

		public string FooterText
		{
			get { return footerText; }
			// Unlike the other texts, it calls no change hook.
			set { if (footerText != value) footerText = value; }
		}
	}
}
