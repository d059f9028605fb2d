using System.Data.Linq;
using Alnotor.Eaf.Model;
using Alnotor.Eaf.Core;
using Alnotor.Xml;

namespace Alnotor.Eaf
{
	/// <summary>
	/// Gets all data needed by the framework to work with different databases.
	/// </summary>
	class ServerData_Slot
	{
		public Alnotor.Eaf.Model.DomainModelInfo Model;

		public DataContext DataContext;
	}
}
