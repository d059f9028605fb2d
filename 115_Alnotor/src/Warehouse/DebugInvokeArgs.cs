using System;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
	using DataCollection;
	using DataCollection.Common;
	using DataCollection.Xml;

	#region DebugInvokeArgs
	/// <summary>
	/// Класс Бина вызова отладки
	/// </summary>
	[Guid("74EA4DF0-D360-47E3-8781-EA7B77117502")]
	[ComVisible(false)]
	[ProgIdAttribute("Alnotor.Warehouse.DebugInvokeArgs")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class DebugInvokeArgs : BusinessObject
	{
		/// <summary>
		/// Starts as an empty string, not null, so reading CallId before it is set gives "".
		/// </summary>
		private string callId = "";
		/// <summary>
		/// == REFLECTION ==									  
		/// </summary>
		public DebugInvokeArgs()
		{
		}

		/// <summary>
		/// == REFLECTION ==									  
		/// </summary>
		public string CallId
		{
			get { return callId; }
			set { callId = value; }
		}

		/// <summary>
		/// == PrintReflection ==									  
		/// </summary>
		public string ConnectorId { get; set; }

		/// <summary>
		/// == PrintReflection ==									  
		/// </summary>
		public string MethodName { get; set; }

		/// <summary>
		/// == PrintReflection ==									  
		/// </summary>
		public InvokeArgs Args { get; set; }
	}
	#endregion
}
