/*
 * Holds a web server's status code and error text, and derives the display text and the allowed
 * start and stop actions from the code.
 */
namespace Alnotor.Infrastructure
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public class WebServerStatus
	{
		/// <summary>
		/// Error is -1 and the rest count up from 0, so Disabled is 1, Stoped is 2 and Started is
		/// 3.
		/// </summary>
		public enum StatusCode
		{
			Error = -1,
			UpdatingStatus = 0,
			Disabled,
			Stoped,
			Started
		}

		private StatusCode _code;
		private string _errDescription;
		public StatusCode Code
		{
			get{
				return _code;
			}
			set{
				_code= value;
			}
		}
		public string ErrDescription
		{
			get{
				return _errDescription;
			}
			set{
				_errDescription= value;
			}
		}
		/// <summary>
		/// A numeric value outside the named members, cast to StatusCode, falls through to
		/// "Unknown".
		/// </summary>
		public static string GetStatusDescription(StatusCode code)
		{
			switch (code)
			{
				case StatusCode.Error: return MultiLang.TR.Translate("Error");
				case StatusCode.Disabled:  return MultiLang.TR.Translate("Disabled");
				case StatusCode.Started: return MultiLang.TR.Translate("Started");
				case StatusCode.Stoped: return MultiLang.TR.Translate("Stopped");
				case StatusCode.UpdatingStatus: return MultiLang.TR.Translate("Status identification");
				default: return MultiLang.TR.Translate("Unknown");
			}
		}
		public bool IsStarted
		{
			get
			{
				return Code == StatusCode.Started;
			}
		}

		public bool IsStoped
		{
			get
			{
				return Code == StatusCode.Stoped;
			}
		}

		/// <summary>
		/// Stopped, disabled and error count as red. UpdatingStatus is neither red nor green.
		/// </summary>
		public bool IsRedStatus
		{
			get
			{
				return Code == StatusCode.Stoped || Code == StatusCode.Disabled || Code == StatusCode.Error;
			}
		}

		/// <summary>
		/// Start is offered only from the stopped state and stop only from the started state, so a
		/// disabled or failed server allows neither.
		/// </summary>
		public bool IsAllowStart
		{
			get
			{
				return Code == StatusCode.Stoped;
			}
		}

		public bool IsAllowStop
		{
			get
			{
				return Code == StatusCode.Started;
			}
		}

		public bool IsGreenStatus
		{
			get
			{
				return this.IsStarted;
			}
		}

		/// <summary>
		/// For Error the caller-set ErrDescription is shown instead of the generic text, and it is
		/// null if never set.
		/// </summary>
		public string StatusDescription
        {
            get
            {
                if (Code == StatusCode.Error)
                    return ErrDescription;
                return GetStatusDescription(Code);
            }
        }
    }
}
