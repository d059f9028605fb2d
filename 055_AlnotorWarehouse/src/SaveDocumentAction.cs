/*
 * Configuration for a document save step that holds only the direction to follow on error, empty
 * by default. No behaviour is defined in this class.
 */
using System;

namespace Alnotor.Warehouse
{
	using Execution;
	using System.Runtime.InteropServices;

	[Guid("65125AFD-3C49-4a2e-BA8D-2C95D38D7063"), ClassInterface(ClassInterfaceType.AutoDual), ProgId("Alnotor.Warehouse.SaveDocumentAction")]
	public class SaveDocumentAction : Action
	{
		public SaveDocumentAction() { }

		private string errorDirection = "";
		public string ErrorDirection
		{
			get { return errorDirection; }
			set { errorDirection = value; }
		}
	}
}
