/*
 * Represents the collection of classificator types as a node in the environment designer tree. On
 * itself it offers Add, and Save when the host is connected; on a child ClassificatorTypeManager
 * it offers Remove. New and pasted types get an Id from Host.FindNewName, are wrapped in a
 * ClassificatorTypeManager and are added under ObjectNode. Saving is passed to the host.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Alnotor.Warehouse.Design;
using DevExpress.XtraTreeList.Nodes;

namespace Alnotor.Warehouse.Design
{
    class ClassificatorTypesManager : EnvObjectManager
    {
        public ClassificatorTypesManager(ClassificatorTypeCollection clsTypes, EnvironmentHost host)
            : base(clsTypes, host)
        {
        }

        public override Type[] SupportedChildTypes
        {
            get
            {
                return new Type[]
                {
                    typeof(ClassificatorType)
                };
            }
        }

        protected override string GetAddText()
        {
            return "тип признака";
        }

        public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
        {
            if (contextItem == this)
            {
                commands.Add(Commands.Add);
                // SaveItem is offered only while the host is connected to a server.
                if (Host.ConnectedToServer)
                    commands.Add(Commands.SaveItem);
            }
            else if (contextItem is ClassificatorTypeManager)
                commands.Add(Commands.Remove);

            // The base commands are still collected, so they are added after the ones above.
            base.CollectCommands(commands, contextItem);
        }

        public override bool ExecuteCommand(Command command, IObjectManager contextItem)
        {
            // Add is handled whatever the context item is. Remove is handled only for a child type
            // manager. Any other command falls through to the base class.
            if (command == Commands.Add)
            {
                AddClassificatorType();
                return true;
            }
            else if (command == Commands.Remove && contextItem is ClassificatorTypeManager)
            {
                RemoveClassificatorType(contextItem as ClassificatorTypeManager);
                return true;
            }
            else
                return base.ExecuteCommand(command, contextItem);
        }


        private void AddClassificatorType()
        {
            ClassificatorType cType = new ClassificatorType();
            // The Id is computed from the current children of ObjectNode before the new node is
            // added.
            cType.Id = Host.FindNewName("", "Id", ObjectNode.Nodes, true);

            ClassificatorTypeManager ctm = new ClassificatorTypeManager(cType, Host);

            TreeListNode tln = Host.AddNode(ctm, ObjectNode);
            // Selects the node just added.
            Host.SelectNewNode(tln);
        }

        private void RemoveClassificatorType(ClassificatorTypeManager om)
        {
            Host.RemoveNode(om);
        }

        public override TreeListNode PasteItem(object obj)
        {
            // A direct cast, so an object that is not a ClassificatorType throws
            // InvalidCastException.
            ClassificatorType cType = (ClassificatorType)obj;
            // The pasted object's own Id is overwritten with a freshly found one.
            cType.Id = Host.FindNewName("", "Id", ObjectNode.Nodes, true);
            ClassificatorTypeManager om = new ClassificatorTypeManager(cType, Host);
            return Host.AddNode(om, ObjectNode);
        }

        public override string GetDisplayText()
        {
            return Alnotor.LocalizationResources.GetString("Design\\EnvironmentTree\\ClassificatorTypesManager.cs:82");
        }

        public override string GetIconName()
        {
            return Alnotor.LocalizationResources.GetString("Design\\EnvironmentTree\\ClassificatorTypesManager.cs:86");
        }

        public override bool Save(bool upload)
        {
            // The upload flag is passed through unchanged, and the host's result is returned.
            return Host.SaveClassificators(upload);
        }

    }
}
