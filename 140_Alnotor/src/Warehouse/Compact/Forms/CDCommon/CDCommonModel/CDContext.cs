using System.Collections.Generic;
using System.Threading;

using Alnotor.Infrastructure;

using Alnotor.Warehouse.Compact.Forms.ConnectionDiagnostic.CDCommon.CDCommonModel;

namespace Alnotor.Warehouse.Compact.Forms.CDCommon.CDCommonModel
{
	/// <summary>
	/// What a connection diagnostic's chain of handlers passes on: the request it checks and the response each handler
	/// fills (CDChainResponsibilityBase, ICDControllerAdapter.GetContext). Written from its callers (in no part).
	/// </summary>
	public class CDContext
	{
		public CDRequest Request { get; set; }
		public CDResponse Response { get; set; }
	}

	/// <summary> The diagnostic's input: the application checked, the error that led to it, the user's cancel. </summary>
	public class CDRequest
	{
		public AppInstanceInfo App { get; set; }
		public string ExternalErrorMessage { get; set; }
		public CancellationToken CancellationToken { get; set; }
	}

	/// <summary>
	/// The diagnostic's result the views show: a value for each status found, the instruction with its colour, the
	/// error code with its support page, the button, and whether the diagnostic ends here.
	/// </summary>
	public class CDResponse
	{
		public AppInstanceInfo App { get; set; }
		public string AppId { get; set; }
		public Dictionary<CDCommonStatus, CDCommonStatusValue> Statuses { get; } = new Dictionary<CDCommonStatus, CDCommonStatusValue>();
		public string InstructionMessage { get; set; }
		public string InstructionHexColor { get; set; }
		public string ErrorCode { get; set; }
		public string SupportUrl { get; set; }
		public string ButtonText { get; set; }
		public string ButtonHexColor { get; set; }
		public bool IsExpectedError { get; set; }
		public bool IsFatalError { get; set; }
		public bool NeedExitFromDiagnostic { get; set; }
		public bool HasInternetAccess { get; set; }
	}
}

namespace Alnotor.Warehouse.Compact.Forms.ConnectionDiagnostic.CDCommon.CDCommonModel
{
	/// <summary> A status's texts (the views show the first two). Written from its callers (in no part). </summary>
	public class CDCommonStatusValue
	{
		public CDCommonStatusValue(params string[] texts)
		{
			Texts = texts;
		}

		public string[] Texts { get; }
	}
}
