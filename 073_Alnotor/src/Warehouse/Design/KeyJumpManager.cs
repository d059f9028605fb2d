/*
 * Shows one key or barcode binding (a KeyToAction) as a tree node. Its caption is built from the
 * key combination, the barcode, the alias and the target action. Removal goes through the parent
 * VisualActionManager when there is one; otherwise only the node is removed. Pasting onto this
 * node is disabled.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraTreeList.Nodes;
using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// Summary description for KeyJumpManager.
	/// </summary>
	internal class KeyJumpManager: DcmtObjectManager
	{
		public KeyJumpManager(object editObject, DocumentTypesHost host) : base(editObject, host)
		{
		}

		public KeyToAction KeyJump 
		{
			get 
			{
				return Object as KeyToAction; 
			}
		}

		protected override bool ShouldPasteCommandBeEnabled()
		{
			return false;
		}

		public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
		{
			commands.Add(Commands.Remove);
			base.CollectCommands (commands, contextItem);
		}

		public override bool ExecuteCommand(Command command, IObjectManager contextItem)
		{
			if (command == Commands.Remove)
			{
				return Remove();
			}
			else
			{
				return base.ExecuteCommand(command, contextItem);
			}
		}

		private bool Remove()
		{
			// When the parent node's manager is a VisualActionManager, removal is delegated to its
			// RemoveKey and its result is returned.
			IObjectManager manager = Host.GetManager(ObjectNode.ParentNode);
			if (manager is VisualActionManager)
			{
				return (manager as VisualActionManager).RemoveKey(this);
			}
			Host.RemoveNode(ObjectNode);
			return true;
		}

		public override string GetDisplayText()
		{
			string res = "";
			// Uses the Keys enum text. For example, Modifiers Control and Key F5 give
			// "Control+F5". Key None leaves the key part empty.
			if (KeyJump.Key != System.Windows.Forms.Keys.None)
			{
				if (KeyJump.Modifiers != System.Windows.Forms.Keys.None)
				{
					res = KeyJump.Modifiers + "+";
				}
				res += KeyJump.Key;
			}
			if (KeyJump.Barcode != "" && KeyJump.Barcode != null)
			{
				// The special value "{any}" is shown as a translated phrase rather than as a
				// barcode.
				string barcode = KeyJump.Barcode == "{any}" ? MultiLang.TR.Translate("BLI4Lg-1990", "Scanning any barcode") : KeyJump.Barcode;

				// With both set, the text becomes, for example, "Control+F5 or 12345" through the
				// translated " or {0}" format.
				if (!string.IsNullOrEmpty(res))
				{
					res += string.Format(MultiLang.TR.Translate("BLI4NQ-1991", " or {0}"), barcode);
				}
				else
				{
					res = barcode;
				}
			}
			// With neither a key nor a barcode, the alias or "Not set" is returned and no action
			// is appended.
			if (string.IsNullOrEmpty(res))
				if(!string.IsNullOrEmpty(KeyJump.Alias))
					return KeyJump.Alias;
				else
					return MultiLang.TR.Translate("BLI4Ng-1992", "Not set");
			if (res != "" && KeyJump.Action != "" && KeyJump.Action != null)
			{
				//Если действие является действием операции проверка собственности
				EnvironmentHost environmentHost = GetEnvironmentHost();
				bool showScriptName = true;
				// If the parent's manager is not an ActionManager, the script name stays visible.
				ActionManager actionManager = environmentHost.GetManager(ObjectNode.ParentNode) as ActionManager;
				if (actionManager != null)
				{
					ObjectManager owner = environmentHost.GetActionOwnerManager(actionManager.Action);
					if (owner is OperationManager)
					{
						showScriptName = false;
					}
				}
				// The target is appended after a colon, and the script name is hidden when the
				// owning manager is an OperationManager.
				res += ":" + ActionReferenceTypeConverter.NameToDisplayName(KeyJump.Action, showScriptName);
			}

			return res;
		}
	
		public override string GetIconName()
		{
			return "Клавиша";
		}
	
		
	}
}
