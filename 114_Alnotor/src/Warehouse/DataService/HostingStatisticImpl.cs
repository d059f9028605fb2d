/*
 * Builds an HTML fragment of runtime diagnostics for the hosting layer, section by section, each
 * section introduced by a silver horizontal rule. It covers process memory and CPU times, garbage
 * collector counts, thread pool limits, host IP addresses, ready drives, request counters from
 * HostingCallBack, loaded assemblies and native modules, and the machine's active TCP connections.
 * The StatsEnabled configuration flag gates the whole fragment. Any exception while gathering data
 * discards everything collected so far and yields an empty string, so callers get either the full
 * fragment or nothing.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Threading;
using System.Xml.Xsl;
using Alnotor.Hosting;
using Alnotor.Hosting.Statistics;

namespace Alnotor.Warehouse.DataService
{
	public class HostingStatisticImpl : IHostingStatistic
	{
        /// <summary>
        /// Read on every call rather than cached, so a change to StatsEnabled in the current
        /// runtime configuration takes effect on the next request.
        /// </summary>
        private static Boolean NeedShowSatistic
        {
            get { return BaseRuntimeContext.Current.Configuration.StatsEnabled; }
        }

		/// <summary>
		/// Returns markup to embed in a page, not a whole page. An empty string means either that
		/// statistics are disabled or that collection failed, and the caller cannot tell these
		/// apart.
		/// </summary>
		public string OnRequestStatisticBody()
		{
	        try
	        {
		        // When disabled, returns before any process, DNS, drive or network query is made.
		        if (!NeedShowSatistic)
				{
					return ("");
				}
		        string statisticText = @"
            <p><hr width=100% size=1 color=silver>
                <b>Статистика</b></p>
            ";
			
		        //Process
		        Process currentProcess = Process.GetCurrentProcess();
		        // Memory sizes go through ConvertBytesToMegabytes and are formatted to two
		        // decimals, so a working set of 52428800 bytes prints as 50.00 MB.
		        statisticText += "<p>" + String.Format("Process Working memory: {0}", 
			        ConvertBytesToMegabytes(currentProcess.WorkingSet64).ToString("0.00")) + " MB</p>";
		        statisticText += "<p>" + String.Format("VirtualMemorySize: {0}", 
			        ConvertBytesToMegabytes(currentProcess.VirtualMemorySize64).ToString("0.00")) + " MB</p>";
		        // Processor times are TimeSpan values printed in their default format.
		        statisticText += "<p>" + String.Format("TotalProcessorTime: {0}", currentProcess.TotalProcessorTime) + "</p>";
		        statisticText += "<p>" + String.Format("UserProcessorTime: {0}", currentProcess.UserProcessorTime) + "</p>";
		        statisticText += "<p>" + String.Format("PrivateMemorySize64: {0}",
			        ConvertBytesToMegabytes(currentProcess.PrivateMemorySize64).ToString("0.00")) + " MB</p>";
		        statisticText += "<p>" + String.Format("HandleCount: {0}", currentProcess.HandleCount) + "</p>";
		        statisticText += "<p>" + String.Format("MachineName: {0}", currentProcess.MachineName) + "</p>";
		        statisticText += "<p>" + String.Format("ProcessName: {0}", currentProcess.ProcessName) + " </p>";

		        //GC memory
		        statisticText += "<p>" + String.Format("GC Total Memory: {0}",
			        ConvertBytesToMegabytes(GC.GetTotalMemory(false)).ToString("0.00")) + " MB</p>";
		        // The count is MaxGeneration plus one because generations are numbered from zero.
		        // The loop below prints one line for each generation from 0 through MaxGeneration
		        // inclusive.
		        statisticText += "<p>" + String.Format("<b><hr width=100% size=1 color=silver>GC generations</b>: {0}", (GC.MaxGeneration + 1)) + "</p>";
		        for (int i = 0; i <= GC.MaxGeneration; i++)
		        {
			        Int32 count = GC.CollectionCount(i);
			        statisticText += "<p>" + String.Format("Number of times garbage collected count generation{0}: {1}", i, count) + "</p>";
		        }

		        //ThreadPool
		        statisticText += "<p><b><hr width=100% size=1 color=silver>ThreadPool</b></p>";
		        int workerThreads, completionPortThreads;
		        // Available, maximum and minimum thread counts are read in three separate calls,
		        // so under load the available counts can change between readings.
		        ThreadPool.GetAvailableThreads(out workerThreads, out completionPortThreads);
		        int maxworkerThreads, maxcompletionPortThreads;
		        ThreadPool.GetMaxThreads(out maxworkerThreads, out maxcompletionPortThreads);
		        int minworkerThreads, mincompletionPortThreads;
		        ThreadPool.GetMinThreads(out minworkerThreads, out mincompletionPortThreads);

		        statisticText += "<p>" + String.Format("Max workerThreads: {0}", maxworkerThreads);
		        statisticText += "<p>" + String.Format("Max completionPortThreads: {0}", maxcompletionPortThreads);
		        statisticText += "<p>" + String.Format("Min workerThreads: {0}", minworkerThreads);
		        statisticText += "<p>" + String.Format("Min completionPortThreads: {0}", mincompletionPortThreads);
		        statisticText += "<p>" + String.Format("Available workerThreads: {0}", workerThreads);
		        statisticText += "<p>" + String.Format("Available completionPortThreads: {0}", completionPortThreads);

		        //Network info
		        statisticText += "<p><b><hr width=100% size=1 color=silver>IpAdresses</b></p>";
		        IPHostEntry host;
		        // Resolves the local host name through DNS; if resolution throws, the outer catch
		        // turns the whole report into an empty string.
		        host = Dns.GetHostEntry(Dns.GetHostName());
		        foreach (IPAddress ip in host.AddressList)
		        {
			        statisticText += "<p>" + String.Format(" {0}", ip.ToString()) + "</p>";
		        }
		        statisticText += "<p><b><hr width=100% size=1 color=silver>DriveInfo</b></p>";
		        DriveInfo[] drives = DriveInfo.GetDrives();
		        foreach (DriveInfo drive in drives)
		        {
			        // Drives that are not ready, such as an empty removable drive, are skipped
			        // because reading their sizes would throw and empty the whole report.
			        if (drive.IsReady == true)
			        {
				        // Prints free space over total size, both in megabytes, for example "Drive
				        // C:\: 1024.00/2048.00 MB".
				        statisticText += "<p>" + String.Format("Drive {0}: {1}",
					        drive.Name,
					        ConvertBytesToMegabytes(drive.AvailableFreeSpace).ToString("0.00") + "/" +
					        ConvertBytesToMegabytes(drive.TotalSize).ToString("0.00")) + " MB</p>";
			        }
		        }

		        //hosting stats
		        statisticText += "<p><b><hr width=100% size=1 color=silver>Hosting stats</b></p>";
		        // The request counters are a single snapshot taken at this point.
		        RequestStatistics hostStats = HostingCallBack.GetRequestStatistics();

		        statisticText += "<p>" + String.Format("TotalRequestInProcessCount: {0}", hostStats.TotalRequestInProcessCount) + "</p>";
		        statisticText += "<p>" + String.Format("StreamRequestInProcessCount: {0}", hostStats.StreamRequestInProcessCount) + "</p>";
		        statisticText += "<p>" + String.Format("StreamRequestFailedInProcessCount: {0}", hostStats.StreamRequestFailedInProcessCount) + "</p>";
		        statisticText += "<p>" + String.Format("TotalRequestInProcessCount: {0}", hostStats.TotalRequestInProcessCount) + "</p>";

		        //Assemblys
		        Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
		        statisticText += "<p>" + String.Format("<b><hr width=100% size=1 color=silver>Loaded assemblies</b>: {0}", assemblies.Length) + "</p>";
		        foreach (var assembly in assemblies)
		        {
			        // Each assembly has its own try, so one whose Location cannot be read, such as
			        // a dynamic assembly, is skipped instead of emptying the report.
			        try
			        {
				        statisticText += "<p>" + String.Format("Assembly: {0}", assembly.FullName + "/" + assembly.Location) + "</p>";
			        }
			        catch
			        {
			        }
		        }

		        //Modules
		        ProcessModuleCollection modules = currentProcess.Modules;
		        // Reading the module list of the current process can throw; such a failure falls
		        // to the outer catch like every other section.
		        statisticText += "<p>" + String.Format("<b><hr width=100% size=1 color=silver>Loaded modules</b>: {0}", modules.Count) + "</p>";
		        foreach (ProcessModule module in modules)
		        {
			        statisticText += "<p>" + String.Format("Module: {0}", module.FileName) + "</p>";
		        }
		        //Active TCP Connections
		        statisticText += "<p><b><hr width=100% size=1 color=silver>ActiveComputerTCPConnections</b></p>";

		        // Lists every active TCP connection on the machine, not only the connections of
		        // this process.
		        TcpConnectionInformation[] tcpConnections =
			        IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpConnections();
		        foreach (TcpConnectionInformation info in tcpConnections)
		        {
			        statisticText += "<p>" + String.Format("{0} <==> {1}:State - {2}",
				        info.LocalEndPoint.ToString(),
				        info.RemoteEndPoint.ToString(),
				        info.State.ToString()) + "</p>";
		        }

		        return statisticText;
	        }
	        catch (Exception )
	        {
		        // The exception is dropped without logging, so a failure in any section leaves no
		        // trace beyond the empty result.
		        return ("");
	        }
	        
		}

		/// <summary>
		/// Divides twice by 1024 in single precision, so 1073741824 bytes gives 1024; the float
		/// result is widened to double on return.
		/// </summary>
		private static double ConvertBytesToMegabytes(long bytes)
		{
			return (bytes/1024f)/1024f;
		}
	}
}
