/*
 * Provides the two tree managers for a document's basement rows. InfoMainManager wraps an
 * InfoStringCollection as the parent node and creates one InfoManager per InfoString when children
 * are built, pasted or added. Adding creates an InfoString with a generated key and a translated
 * prefix, then places its node through the host and selects it. InfoManager shows, renames and
 * removes a single row. A rename passes through Validate, which requires a non-empty key that is
 * unique among the nodes under the same parent, before the key is written and the host is
 * notified.
 */
using System;
using System.Collections;
using Alnotor.Warehouse;
using DevExpress.XtraTreeList.Nodes;


namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// Summary description for InfoMainManager.
	/// </summary>
	internal class InfoMainManager : DcmtObjectManager
	{
		public InfoMainManager(InfoStringCollection infos, DocumentTypesHost host) : base(infos, host)
		{
		}

		public InfoStringCollection Infos
		{
			// Returns null when the wrapped object is not an InfoStringCollection. ContentObject
			// and CreateChildManagers rely on this value.
			get { return Object as InfoStringCollection; }
		}

		public override object PropertiesObject
		{
			get { return null; }
		}

		public override Type[] SupportedChildTypes
		{
			// Only InfoString objects are accepted as children of this node.
			get { return new Type[] { typeof(InfoString) }; }
		}

		public override IList ContentObject	{ get { return Infos; } }

		protected override string GetAddText()
		{
			return MultiLang.TR.Translate("BLI4TA-1997", "basement row");
		}

		public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
		{
			commands.Add(Commands.Add);
			// Paste is registered with its enabled state from ShouldPasteCommandBeEnabled, while
			// Add is registered without a flag.
			commands.Add(Commands.Paste, ShouldPasteCommandBeEnabled());
			base.CollectCommands(commands, contextItem);
		}

		public override bool ExecuteCommand(Command command, IObjectManager contextItem)
		{
			// Only Add is handled here; Paste and all other commands go to the base manager.
			if (command == Commands.Add)
			{
				return AddInfo();
			}
			else
			{
				return base.ExecuteCommand(command, contextItem);
			}
		}

		private bool AddInfo()
		{
			InfoString ti = new InfoString();
			// The key is requested from the host with the base "key", checked against the KeyName
			// values of the current child nodes.
			ti.KeyName = Host.FindNewName("key", "KeyName", ObjectNode.Nodes);
			ti.Prefix = MultiLang.TR.Translate("BLIKfQ-1636", "Information:");
			InfoManager infoManager = new InfoManager(ti, Host);
			TreeListNode newNode = Host.AddNode(infoManager, ObjectNode);
			Host.SelectNewNode(newNode);
			return true;
		}

		public override TreeListNode PasteItem(object obj)
		{
			// The cast throws for anything other than an InfoString. The pasted row keeps its key
			// unchanged because no uniqueness check is made here.
			InfoString infoString = (InfoString)obj;
			InfoManager infoManager = new InfoManager(infoString, Host);
			return Host.AddNode(infoManager, ObjectNode);
		}

		public override string GetDisplayText()
		{
			return MultiLang.TR.Translate("BLI4VQ-2000", "Basement Lines");
		}

		public override string GetIconName()
		{
			return "Строки подвала";
		}

		public override IObjectManager[] CreateChildManagers()
		{
			ObjectManagerCollection children = new ObjectManagerCollection();
			// Child managers follow the order of the collection.
			foreach(InfoString ti in Infos)
			{
				children.Add(new InfoManager(ti, Host));
			}
			return children.ToArray();
		}

		

	}


	/// <summary>
	/// Summary description for InfoManager.
	/// </summary>
	internal class InfoManager : DcmtObjectManager
	{
		public InfoManager(object editObject, DocumentTypesHost host) : base(editObject, host)
		{
		}

		public InfoString InfoString
		{
			// Returns null when the wrapped object is not an InfoString. GetName and SetName use
			// this value without a null check.
			get { return Object as InfoString; }
		}

		public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
		{
			// Add, Up and Down are offered here but are executed by the base manager, because
			// ExecuteCommand handles only Remove.
			commands.Add(Commands.Add);
			commands.Add(Commands.Up);
			commands.Add(Commands.Down);
			commands.Add(Commands.Remove);
			base.CollectCommands(commands, contextItem);
		}

		public override bool ExecuteCommand(Command command, IObjectManager contextItem)
		{
			if (command == Commands.Remove)
			{
				return RemoveInfo();
			}
			else
			{
				return base.ExecuteCommand(command, contextItem);
			}
		}

		private bool RemoveInfo()
		{
			Host.RemoveNode(ObjectNode);
			return true;
		}

		public override string GetDisplayText()
		{
			InfoString infoString = Object as InfoString;
			if (infoString == null)
				return MultiLang.TR.Translate("BLI4Sg-1995", "error");
			else
				return infoString.Prefix + " " + infoString.KeyName;
		}

		public override string GetIconName()
		{
			return "Строка подвала";
		}

		public override bool NameEditable
		{
			get {	return true;	}
		}

		public override bool CanBeCopied
		{
			get { return true; }
		}
		
		protected override string GetAddText()
		{
			return MultiLang.TR.Translate("BLI4TA-1997", "basement row");
		}

		public override string GetName()
		{
			return InfoString.KeyName;
		}

		public override bool SetName(string name, string oldName)
		{
			// An unchanged name succeeds without validation, without a change notification and
			// without a view refresh.
			if (name == oldName)
				return true;
			if (Validate("KeyName", name, oldName))
			{
				InfoString.KeyName = name;
				Host.NotifyChanged(this);
				UpdateView();
				return true;
			}
			return false;
		}

		public override bool Validate(string propertyName, object newValue, object oldValue)
		{
			if (propertyName == "KeyName")
			{
				string stringValue = newValue as string;
				// Null and empty keys are rejected, but a key made only of spaces passes this
				// check.
				if (stringValue == null || stringValue == string.Empty)
				{
					Host.ShowBallon(ObjectNode, MultiLang.TR.Translate("BLI4TA-1999", "The key cannot be empty!"));
					return false;
				}

				// Uniqueness is checked against the nodes under this row's parent, and the row's
				// own object is passed along with them.
				if (!Host.IsUniqueName(Object, stringValue, "KeyName", ObjectNode.ParentNode.Nodes))
				{
					Host.ShowBallon(ObjectNode, MultiLang.TR.Translate("BLI4Rg-1994", "The key must be unique!"));
					return false;
				}
			}
			// Other properties, and KeyName values that pass both checks, still go through the
			// base validation.
			return base.Validate(propertyName, newValue, oldValue);
		}
	}

	
}
