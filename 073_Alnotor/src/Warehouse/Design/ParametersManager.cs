/*
 * Manages the parameter list of a procedure. Each FieldInfo in the collection becomes a
 * ParameterManager child. New parameters get a generated name and the String type, and pasted
 * fields are renamed when their name is taken. Both adding and pasting record the new node as a
 * paste for undo and then select it.
 */
using System;
using DevExpress.XtraTreeList.Nodes;
using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// Менеджер коллекции параметров. Тут нет ничего интересного - обычная коллекция
	/// </summary>
	class ParametersManager : FieldsManager, IParametersManager {

		/// <summary>
		/// Пустой конструктор для использования в "неиспользуемых" визардах
		/// </summary>
		public ParametersManager(FieldInfoCollection fields, DocumentTypesHost host): base(fields, host, null) {
		}

        /// <summary>
        /// Shared by all instances; only FieldInfo can be created as a child here.
        /// </summary>
        private static readonly Type[] _supportedChildTypes = new Type[] { typeof(FieldInfo) };

		public override string GetDisplayText() {
			return MultiLang.TR.Translate("BLIKXw-185", "Parameters");
		}

		public override Type[] SupportedChildTypes {
			get { return _supportedChildTypes;  }
		}

		public override void CollectCommands(CommandCollection commands, IObjectManager contextItem) {
			commands.Add(Commands.AddField);
			// The enabled state of the Paste command comes from ShouldPasteCommandBeEnabled.
			commands.Add(Commands.Paste, this.ShouldPasteCommandBeEnabled());
			base.CollectCommands(commands, contextItem);
		}

		public override IObjectManager[] CreateChildManagers() {
			ObjectManagerCollection col = new ObjectManagerCollection();
			// Uses the FieldInfo overload of Create for each item, so every child gets the plain
			// parameter wrapper.
			foreach (FieldInfo fi in this.Fields)
                col.Add(ParameterManager.Create(fi, this.Host));
			return col.ToArray();
		}

		public override bool ExecuteCommand(Command command, IObjectManager contextItem) {
			if (command == Commands.AddField)
				return this.AddParameter();
			else
				return base.ExecuteCommand(command, contextItem);
		}

		private bool AddParameter() {
			FieldInfo fi = new FieldInfo();
			fi.FieldName = FieldManager.FindNewName(this.ObjectNode.Nodes);
			fi.FieldType = "String";
            ParameterManager fm = ParameterManager.Create(fi, this.Host);
			TreeListNode tln = base.Host.AddNode(fm, this.ObjectNode);
			base.Host.EnvironmentHost.TreeList.undoRedo.AddPaste(Host.EnvironmentHost, tln);
			base.Host.SelectNewNode(tln);
			return true;
		}

		private TreeListNode PasteField(FieldInfo newField) {
            // Uniqueness is checked among this node's children, and a clashing name is replaced by
            // one from FieldManager.FindNewName.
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
			// A ReturnFieldInfo also passes this cast because it derives from FieldInfo; anything
			// else yields null and nothing is added.
			FieldInfo fi = obj as FieldInfo;
			if (fi != null)
				return PasteField(fi);
			else
				return null;
		}

		#region IParametersManager Members

		public IObjectManager CreateParameterManager(FieldInfo info) {
            return ParameterManager.Create(info, this.Host);
		}

		#endregion
    }
}
