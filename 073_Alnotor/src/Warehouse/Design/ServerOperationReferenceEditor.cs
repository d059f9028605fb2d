/*
 * Drop-down editor that lists only the operations marked ServerHosted, taken from the environment
 * reached through the wrapper being edited.
 */
using System;
using Alnotor.Warehouse;
using System.Collections.Generic;

namespace Alnotor.Warehouse.Design
{
	class ServerOperationReferenceEditor : ListableValueEditor
	{
		public ServerOperationReferenceEditor() : base(null)
		{
		}

		protected override object[] GetListValues(string filter = null)
		{
			Environment env = null;

			if ( EditingObject is EditorPropertiesWrapper ) {
				EditorPropertiesWrapper wr = EditingObject as EditorPropertiesWrapper;
				env = wr.EditorHost.EnvironmentHost.Environment;
			} else if ( EditingObject is EnvPropertiesWrapper ) {
				EnvPropertiesWrapper wr = EditingObject as EnvPropertiesWrapper;
				env = wr.EnvHost.Environment;
			}
			if ( env != null ) {
				// Only env.Operations is scanned, in its own order; unlike
				// OperationReferenceEditor, the test collection is never used here.
				List<string> ops = new List<string>();
                foreach (Operation op in env.Operations)
				{
					if (op.ServerHosted)
					{
						ops.Add(op.Name);
					}
					
				}
				return ops.ToArray();
			}
			else return base.GetListValues(null);
		}
	}
}
