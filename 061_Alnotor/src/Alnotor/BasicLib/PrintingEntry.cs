using System;
using System.ComponentModel;

namespace Alnotor.BasicLib
{
	/// <summary>
	/// What a print job is called and how many copies it prints (in no part; written from its caller, 061's
	/// PrintingService, which hands it to the report's printing system through a PrintingSite and names the spooled
	/// document by it when printing starts).
	/// </summary>
	public class PrintingEntry
	{
		public string DocumentName { get; set; }

		public int Copies { get; set; }
	}

	/// <summary>
	/// The site of a printing system that serves its print entry (GetService of PrintingEntry).
	/// </summary>
	public class PrintingSite : ISite
	{
		private readonly PrintingEntry printingEntry;

		public PrintingSite(PrintingEntry printingEntry)
		{
			this.printingEntry = printingEntry;
		}

		public object GetService(Type serviceType)
		{
			return serviceType == typeof(PrintingEntry) ? printingEntry : null;
		}

		public IComponent Component
		{
			get { return null; }
		}

		public IContainer Container
		{
			get { return null; }
		}

		public bool DesignMode
		{
			get { return false; }
		}

		public string Name { get; set; }
	}
}
