/*
 * Declares the hook that DocumentTable.GetProperties hands its property lookup to.
 */
using System.ComponentModel;

namespace Alnotor.Warehouse
{
	public partial class DocumentTable
	{
		public interface IReflector
		{
			PropertyDescriptorCollection GetProperties(DocumentTable table);
		}
	}
}
