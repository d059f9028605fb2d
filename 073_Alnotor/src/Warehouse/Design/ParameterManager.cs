/*
 * Wraps one procedure parameter or return value in a tree node. The static Create overloads pick a
 * properties wrapper by field kind, and the manager shows that wrapper in the property grid.
 * Renaming goes through Validate, which checks for an empty name, allowed characters and
 * uniqueness before the name is written and the host is notified. CanDrop checks the name against
 * the nodes it would join.
 */
using System;
using System.Collections.Generic;

using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// Описывает менеджера параметров процедур и функция.
	/// </summary>
	class ParameterManager : ObjectManager
	{
		/// <summary>
		/// Property name used for validation, for writing the name through NamePropertyAccessor and
		/// for uniqueness checks.
		/// </summary>
		private const string FIELD_NAME = "FieldName";

        /// <summary>
        /// Инициализация менеджера параметра
        /// </summary>
        /// <param name="fieldInfo">Описание поля и его параметров</param>
        public static ParameterManager Create(FieldInfo fieldInfo, DesignHost host) {
            ParameterPropertiesWrapper wrapper = new ParameterPropertiesWrapper(fieldInfo, host);
            return new ParameterManager(wrapper);
        }
		/// <summary>
		/// Инициализация менеджера параметра
		/// </summary>
		/// <param name="fieldInfo">Описание поля и его параметров</param>
		public static ParameterManager Create(ReturnFieldInfo fieldInfo, DesignHost host) {
            // Return values get their own wrapper type, which the private constructor accepts as a
            // ParameterPropertiesWrapper.
            ReturnedParameterPropertiesWrapper wrapper = new ReturnedParameterPropertiesWrapper(fieldInfo, host);
			return new ParameterManager(wrapper);
		}

        readonly ParameterPropertiesWrapper _wrapper;

        /// <summary>
        /// Private, so a manager can only be built through one of the Create overloads.
        /// </summary>
        private ParameterManager(ParameterPropertiesWrapper wrapper) : base(wrapper, wrapper.Host) {
            this._wrapper = wrapper;
		}

		public FieldInfo FieldInfo {
			get { return this._wrapper.FieldInfo; }
		}

        public override object PropertiesObject
        {
            get { return this._wrapper; }
        }

		public override void CollectCommands(CommandCollection commands, IObjectManager contextItem) {
			commands.Add(Commands.AddField);
			commands.Add(Commands.Remove);
			base.CollectCommands(commands, contextItem);
		}

		/// <summary>
		/// Only Remove is handled here; AddField, though offered by CollectCommands, goes to the
		/// base class.
		/// </summary>
		public override bool ExecuteCommand( Command command, IObjectManager contextItem ) {
			if ( command == Commands.Remove ){
				return this.Remove();
			}else{
				return base.ExecuteCommand( command, contextItem );
			}
		}

		private bool Remove() {
			base.Host.RemoveNode( base.ObjectNode );
			return true;
		}

		public override string GetDisplayText() {
			// For example, a field named Qty of type String is shown as "Qty: String".
			return this.FieldInfo.FieldName + ": " + this.FieldInfo.FieldType;
		}

		public override string GetIconName() {
			return "Документ - Поле табличной части";
		}

		public override bool NameEditable {
			get { return true; }
		}

		public override string GetName() {
			return this.FieldInfo.FieldName;
		}

		public override bool SetName(string name, string oldName) {
			// An unchanged name succeeds without validation or a change notification.
			if (name == oldName)
				return true;

			if (this.Validate(FIELD_NAME, name, oldName)) {
				NamePropertyAccessor npa = new NamePropertyAccessor();
				npa.SetProperty(this.FieldInfo, FIELD_NAME, name);
				base.Host.NotifyChanged(this);
				this.UpdateView();
				return true;
			}
			else
				return false;
		}


		/// <summary>
		/// Checks run in order and stop at the first failure, each showing a balloon on this node.
		/// The order is: an empty name, then characters that are not letters or digits, then a
		/// clash with other field or folder names.
		/// </summary>
		public override bool Validate(string propertyName, object newValue, object oldValue) {
			if (propertyName == FIELD_NAME) {
				string s = newValue as string;
				if (string.IsNullOrEmpty(s)) {
					base.Host.ShowBallon(ObjectNode, MultiLang.TR.Translate("BLI4hQ-2003", "The name cannot be empty!"));
					return false;
				}
				if (!Alnotor.MyExtensions.IsLettersOrDigits(s)) {
					base.Host.ShowBallon(ObjectNode, MultiLang.TR.Translate("BLI3dg-1977", "The name must contain only letters and numbers!"));
					return false;
				}
                if (!DirFieldsManager.CheckUniqueDirFieldAndFieldNames(s, ObjectNode)) {
                    String msg = MultiLang.TR.Translate("BLI4fw-2002", "The name must be unique (considering folders)!");
                    String msg2 = DirFieldsManager.GetErrorStringNotUniqueFieldName(s, ObjectNode);
                    // A more specific message from GetErrorStringNotUniqueFieldName replaces the
                    // generic one when it is available.
                    if (msg2 != null)
                        msg = msg2;
                    base.Host.ShowBallon(ObjectNode, msg);
					return false;
				}
			}
			return base.Validate(propertyName, newValue, oldValue);
		}

        /// <summary>
        /// Dropping onto a parameter checks the name against that parameter's siblings, and
        /// dropping onto a fields collection checks it against the collection's children. Any other
        /// target is allowed.
        /// </summary>
        public override bool CanDrop(object target) {
            ObjectManager target2 = this.Host.GetManager(target) as ObjectManager;
            if (target2 is ParameterManager) {
                if (!Host.IsUniqueName(this.Object, this.FieldInfo.FieldName, FIELD_NAME, target2.ObjectNode.ParentNode.Nodes))
                    return false;
            }
            else if (target2 is FieldsManager) {
                if (!Host.IsUniqueName(this.Object, this.FieldInfo.FieldName, FIELD_NAME, target2.ObjectNode.Nodes))
                    return false;
            }

            return true;
        }
    }
}
