/*
 * Manages the return values of a procedure in the same way ParametersManager manages parameters.
 * Here the items are ReturnFieldInfo objects, and they get the returned-parameter wrapper. Adding,
 * pasting and child creation all build ParameterManager nodes. Added or pasted nodes are recorded
 * as pastes for undo and then selected.
 */
using System;
using DevExpress.XtraTreeList.Nodes;
using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// Менеджер коллекции возвращаемых значений. Тут нет ничего интересного - обычная коллекция
	/// </summary>
	class ReturnsManager : FieldsManager, IParametersManager {
		/// <summary>
		/// Shared by all instances; only ReturnFieldInfo can be created as a child here.
		/// </summary>
		static System.Type[] supportedChildTypes = new System.Type[] { typeof(ReturnFieldInfo) };

		/// <summary>
		/// Пустой конструктор для использования в "неиспользуемых" визардах
		/// </summary>
		public ReturnsManager(FieldInfoCollection fields, DocumentTypesHost host): base(fields, host, null) {
		}

		public override string GetDisplayText() {
			return MultiLang.TR.Translate("BLLnTQ-2437", "Return values");
		}

		public override Type[] SupportedChildTypes {
			get { return supportedChildTypes; }
		}

		/// <summary>
		/// Unlike the parameters list, no Paste command is added here, only AddField.
		/// </summary>
		public override void CollectCommands(CommandCollection commands, IObjectManager contextItem) {
			commands.Add(Commands.AddField);
			base.CollectCommands(commands, contextItem);
		}

		/// <summary>
		/// Each item goes through CreateParameterManager below, so ReturnFieldInfo items get the
		/// returned-parameter wrapper.
		/// </summary>
		public override IObjectManager[] CreateChildManagers() {
			ObjectManagerCollection col = new ObjectManagerCollection();
			foreach (FieldInfo fi in this.Fields)
                col.Add(this.CreateParameterManager(fi));
			return col.ToArray();
		}

		public override bool ExecuteCommand(Command command, IObjectManager contextItem) {
			if (command == Commands.AddField)
				return this.AddParameter();
			else
				return base.ExecuteCommand(command, contextItem);
		}

		private bool AddParameter() {
			ReturnFieldInfo fi = new ReturnFieldInfo();
			fi.FieldName = FieldManager.FindNewName(this.ObjectNode.Nodes);
			fi.FieldType = "String";
			// Because fi is typed as ReturnFieldInfo, this calls the Create overload that uses the
			// returned-parameter wrapper.
			ParameterManager fm = ParameterManager.Create(fi, this.Host);
			TreeListNode tln = base.Host.AddNode(fm, this.ObjectNode);
			base.Host.EnvironmentHost.TreeList.undoRedo.AddPaste(Host.EnvironmentHost, tln);
			base.Host.SelectNewNode(tln);
			return true;
		}

		private TreeListNode PasteField(ReturnFieldInfo newField) {
			// A name already used among this node's children is replaced with one from
			// FieldManager.FindNewName.
			if (!base.Host.IsUniqueName(this.Object, newField.FieldName, "FieldName", this.ObjectNode.Nodes)) {
				newField.FieldName = FieldManager.FindNewName(this.ObjectNode.Nodes);
			}
            ParameterManager wm = ParameterManager.Create(newField, this.Host);
			TreeListNode tln = base.Host.AddNode(wm, this.ObjectNode);
			base.Host.EnvironmentHost.TreeList.undoRedo.AddPaste(Host.EnvironmentHost, tln);
			base.Host.SelectNewNode(tln);
			return tln;
		}
		public override TreeListNode PasteItem(object obj) {
			// Only ReturnFieldInfo is accepted; a plain FieldInfo yields null and nothing is
			// added.
			ReturnFieldInfo fi = obj as ReturnFieldInfo;
			if (fi != null)
				return PasteField(fi);
			else
				return null;
		}

		#region IParametersManager Members

		public IObjectManager CreateParameterManager(FieldInfo field) {
			// Overloads are chosen by static type, so the field is cast to reach the
			// returned-parameter wrapper; other fields get the plain wrapper.
			if (field is ReturnFieldInfo)
                return ParameterManager.Create((field as ReturnFieldInfo), this.Host);
			else
                return ParameterManager.Create(field, this.Host);
		}

		#endregion
	}
}
