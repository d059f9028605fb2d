using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Represents information about a process.
	/// </summary>
	[ComVisible(false)]
	public class ProcessInfo
	{
		/// <summary>
		/// These fields are set only in the constructor and never change afterwards. Nothing here
		/// checks that the process is still running.
		/// </summary>
		private uint processId;
		private string exeFile;
		private string cmdLine;

		/// <summary>
		/// Initializes a new instance of the <see cref="ProcessInfo"/> class 
		/// with the execution file path and command line parameters.
		/// </summary>
		/// <param name="processId">The process id.</param>
		/// <param name="exeFile">The execution file path.</param>
		/// <param name="cmdLine">Command line parameters.</param>
		public ProcessInfo(uint processId, string exeFile, string cmdLine)
		{
			// No argument is checked. Null values are stored and later returned unchanged.
			this.processId = processId;
			this.exeFile = exeFile;
			this.cmdLine = cmdLine;
		}

		/// <summary>
		/// Gets the unique id associated with this process.
		/// </summary>
		/// <value>The process id.</value>
		/// <remarks>
		/// After the <see cref="ProcessInfo"/> class has been created,
		/// it might be not attached to any process any more.
		/// </remarks>
		public uint ProcessId
		{
			get { return processId; }
		}

		/// <summary>
		/// Gets the execution file path.
		/// </summary>
		/// <value>The execution file path.</value>
		public string ExeFile
		{
			get { return exeFile; }
		}

		/// <summary>
		/// Gets the command line params.
		/// </summary>
		/// <value>Command line params.</value>
		public string CmdLine
		{
			get { return cmdLine; }
		}
	}
}
