/*
 * Describes an external system as an element with two free-form strings, Type and Name, with no
 * validation or defaults, exposed to COM through an automatic dual interface and built on
 * Expandable.
 */
using System;
using System.Runtime.InteropServices;
using Alnotor.DataCollection;
using Alnotor.Reflect;
using Alnotor.Warehouse;
using Alnotor.Barcoding;
using Alnotor.DataCollection.Xml;
using System.Drawing.Design;
using Alnotor.DataCollection.DataAccess;
using System.Xml.Serialization;
namespace Alnotor.Warehouse
{
	[EntityType(EntityTypeCode.Element)]
	[EntityBind("Alnotor.Warehouse.DeviceInfo")]
	[Guid("98538C35-9BDC-4842-9B5A-5AF9F900456F")]
	[ComVisible(true), ProgId("Alnotor.Warehouse.ExternalSystemInfo")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class ExternalSystemInfo : Expandable
	{
		public ExternalSystemInfo()
		{

		}

		public string Type
		{
			get;
			set;
		}

		public string Name
		{
			get;
			set;
		}

	}
}
