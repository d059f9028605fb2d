/*
 * Manages one classificator type node in a design tree and the classificator nodes beneath it. It
 * offers commands to add, reorder, remove and paste child classificators, and it fills in or
 * repairs their Id, Name, Barcode and TypeId as they are attached. Renaming the type goes through
 * SetName, which calls Validate. When Validate accepts the new Id, it notifies the host and
 * rewrites TypeId on every child classificator before SetName stores the new Id on the type.
 */
using System;
using System.Collections;
using DevExpress.XtraTreeList.Nodes;
using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Design
{
	internal class ClassificatorTypeManager : EnvObjectManager
	{
		#region Конструкторы
		public ClassificatorTypeManager(ClassificatorType clsType, EnvironmentHost host) : base(clsType, host)
		{
			
		}
		#endregion
		#region Свойства
		public ClassificatorType ClassificatorType { get { return (Object as ClassificatorType); } }

		/// <summary>
		/// Returns the host's whole classificator list, not a list filtered to this type.
		/// </summary>
		public override IList ContentObject { get {	return Host.Classificators.Classificators; }}

		public override bool CanBeCopied
		{
			get {
				return true;
			}
		}
		#endregion
		#region Публичные методы
		/// <summary>
		/// The context item decides the commands: AddClassifier for this node, and Up, Down and
		/// Remove for a child classificator. Paste is offered for both and is enabled only when the
		/// copy buffer can paste a Classificator.
		/// </summary>
		public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
		{
			if (contextItem==this)
				commands.Add(Commands.AddClassifier);
            else if (contextItem is ClassificatorManager)
            {
                commands.Add(Commands.Up);
                commands.Add(Commands.Down);
                commands.Add(Commands.Remove);
            }

            if (contextItem == this || contextItem is ClassificatorManager)
                commands.Add(Commands.Paste, Host.CopyBuffer.CanPaste(SupportedChildTypes));
            
            base.CollectCommands(commands, contextItem);
		}
		
		public override Type[] SupportedChildTypes
		{
			get { return new Type[] { typeof(Classificator) }; }
		}

		/// <summary>
		/// Returns true when the command is handled here. Remove is handled only for a
		/// classificator context item, and everything else falls through to the base class.
		/// </summary>
		public override bool ExecuteCommand(Command command, IObjectManager contextItem)
		{
			if (command == Commands.AddClassifier)
			{
				AddClassificator();
				return true;
			}
            else if (command == Commands.Remove && contextItem is ClassificatorManager)
            {
                RemoveClassificator(contextItem as ClassificatorManager);
                return true;
            }

			return base.ExecuteCommand(command, contextItem);
		}


		private void AddClassificator()
		{
			Classificator classificator = new Classificator();
			ClassificatorManager om = new ClassificatorManager(classificator, Host);
			TreeListNode node = Host.AddNode(om, ObjectNode);
			Host.SelectNewNode(node);
		}

		public override bool OnChildManagerAdding(IObjectManager om)
		{
			ClassificatorManager cm = (ClassificatorManager)om;
			// A new Id is generated when the Id is empty or when looking it up in the host list
			// yields anything other than this same object, such as a copy whose Id already belongs
			// to another classificator.
			if (cm.Classificator.Id == null || cm.Classificator.Id.Length == 0 || 
                Host.Classificators.Classificators.FindById(cm.Classificator.Id) != cm.Classificator)
                cm.Classificator.Id = Host.FindNewNameFromParent("", "Id", ObjectNode, true);

            //если нам подсовывают нормальное имя классификатора - не меняя его, а просто ставим то, что есть
			if (cm.Classificator.Name == null || cm.Classificator.Name.Length == 0) 
			{
				// Name and Barcode are generated together only when Name is empty, so a
				// classificator that arrives with a name keeps its existing barcode.
				cm.Classificator.Name = Host.FindNewNameFromParent(Alnotor.LocalizationResources.GetString("Design\\EnvironmentTree\\ClassificatorTypeManager.cs:98"), "Name", ObjectNode);
				cm.Classificator.Barcode = Host.FindNewNameFromParent("", "Barcode", ObjectNode);
			}

			// Assigned unconditionally so the child always points at this type's current Id.
			cm.Classificator.TypeId = ClassificatorType.Id;
			return base.OnChildManagerAdding(om);
		}

		private void RemoveClassificator(ClassificatorManager om)
		{
			Host.RemoveNode(om);
		}

		public override object GetCopy()
		{
			return base.GetCopy();
		}

		public override TreeListNode PasteItem(object obj)
		{
			//отсюда обычный метод не вызывается - т.к. здесь проверка уникальности будет только относительно свернутых потомков
			
            Classificator clsf = (Classificator)obj;

            //проверяем вначале id, потом name, а уж barcode - быть может его переименовывать ни фига и не придется
			if (!Host.IsUniqueName(clsf, clsf.Id, "Id", ObjectNode.Nodes, true))
                clsf.Id = Host.FindNewName("", "Id", ObjectNode.Nodes, true);

            // Each field is replaced only when it clashes with one already among this node's
            // children. The Id check passes the extra true flag that the other Id lookups in this
            // class also pass.
            if (!Host.IsUniqueName(clsf, clsf.Name, "Name", ObjectNode.Nodes))
                clsf.Name = Host.FindNewName(Alnotor.LocalizationResources.GetString("Design\\EnvironmentTree\\ClassificatorTypeManager.cs:127"), "Name", ObjectNode.Nodes);

            if (!Host.IsUniqueName(clsf, clsf.Barcode, "Barcode", ObjectNode.Nodes))
                clsf.Barcode = Host.FindNewName("", "Barcode", ObjectNode.Nodes);

			// Set after the renaming so the pasted classificator belongs to this type, whatever
			// type it was copied from.
			clsf.TypeId = ClassificatorType.Id;
			ClassificatorManager om = new ClassificatorManager(clsf, Host);
			// Returns the new tree node to the caller.
			return Host.AddNode(om, ObjectNode);
		}

		public override string GetDisplayText()
		{
			return String.Format(Alnotor.LocalizationResources.GetString("Design\\EnvironmentTree\\ClassificatorTypeManager.cs:140"), ClassificatorType.Id);
		}

		public override string GetIconName()
		{
			return Alnotor.LocalizationResources.GetString("Design\\EnvironmentTree\\ClassificatorTypeManager.cs:144");
		}

		public override bool NameEditable { get { return true; } }

		/// <summary>
		/// Функция, которая должна возвращать имя объекта.
		/// </summary>
		/// <returns>Имя объекта</returns>
		public override string GetName()
		{
			return ClassificatorType.Id;
		}

		public override bool SetName(string name, string oldName)
		{
			// An unchanged name succeeds without validation, so no balloon, host notification or
			// child update happens.
			if (name == oldName)
				return true;

			// Validate has side effects: on success it has already told the host and retargeted
			// the children before the Id is assigned below.
			if (Validate("Id", name, oldName))
			{
				ClassificatorType.Id = name;
				Host.NotifyChanged(this);
				UpdateView();
				return true;
			}

			return false;
		}
		#endregion

		#region Публичные приватные
		public override bool Validate(string propertyName, object newValue, object oldValue)
		{
			if (propertyName == "Id")
			{
				string name = newValue as string;
				// A null or empty Id is rejected with a balloon message.
				if (name == null || name == string.Empty)
				{
					Host.ShowBallon(ObjectNode, Alnotor.LocalizationResources.GetString("Design\\EnvironmentTree\\ClassificatorTypeManager.cs:192"));
					return false;
				}

				// Uniqueness is checked among the siblings under this node's parent, that is, the
				// other classificator types.
				if (!Host.IsUniqueName(ClassificatorType, name, "Id", ObjectNode.ParentNode.Nodes, true))
				{
					Host.ShowBallon(ObjectNode, Alnotor.LocalizationResources.GetString("Design\\EnvironmentTree\\ClassificatorTypeManager.cs:198"));
					return false;
				}

                 Host.ClassifierIdChanging(ObjectNode, name, oldValue as string);

                 // Children whose manager is not a ClassificatorManager are skipped.
                 foreach (TreeListNode node in ObjectNode.Nodes)
                 {
                     ClassificatorManager om = Host.GetManager(node) as ClassificatorManager;
                     if (om != null)
					om.Classificator.TypeId = name;
				}

				return true;
			}

			// Properties other than Id are left to the base class.
			return base.Validate(propertyName, newValue, oldValue);
		}
		#endregion
	}
}
