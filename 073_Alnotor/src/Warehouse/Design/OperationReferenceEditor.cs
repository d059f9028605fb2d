/*
 * Lists the names of operations in the environment reached through the object being edited, so
 * that a property can pick one from a drop-down.
 */
using System;
using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Design
{
	class OperationReferenceEditor : ListableValueEditor
	{
		public OperationReferenceEditor() : base(null)
		{
		}

		protected override object[] GetListValues(string filter = null)
		{
			Environment env = null;
			bool isTest = false;

			if (EditingObject is EditorPropertiesWrapper) {
				EditorPropertiesWrapper wr = EditingObject as EditorPropertiesWrapper;
				env = wr.EditorHost.EnvironmentHost.Environment;
				// For a component hosted in an editor, the host decides whether it is a test
				// operation; if it is, the names come from the test collection instead.
				isTest = wr.EditorHost.EnvironmentHost.IsTestOperation(wr.Component);
			} else if (EditingObject is EnvPropertiesWrapper) {
				EnvPropertiesWrapper wr = EditingObject as EnvPropertiesWrapper;
				env = wr.EnvHost.Environment;
			}
			if (env != null) {
				OperationCollection ops = env.Operations;
				if (isTest)
					ops = env.TestOperations;
				string[] values = new string[ops.Count];
				for (int i = 0; i < ops.Count; ++i) {
					values[i] = ops[i].Name;
				}
				return values;
			} else return base.GetListValues(null);
		}
	}
}
