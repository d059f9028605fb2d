using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization;
using Alnotor.DataCollection;
using Alnotor.DataCollection.DataAccess;
using Xunit;
using DcXmlSerializer = Alnotor.DataCollection.Xml.XmlSerializer;

namespace Enterprise.Tests.XmlSerializerModel
{
	public class TestCustomer
	{
		public string Name { get; set; }
		public int Age { get; set; }
	}

	public class TestLine
	{
		public string Article { get; set; }
		public double Quantity { get; set; }
	}

	public enum TestFlags
	{
		A = 0,
		B = 1,
		C = 2,
		D = 3
	}

	public class TestOrder
	{
		private ArrayList lines = new ArrayList();

		public string Number { get; set; }
		public bool Closed { get; set; }
		public decimal Total { get; set; }
		public DateTime Created { get; set; }
		public TestCustomer Customer { get; set; }
		public ArrayList Lines { get { return lines; } }
	}
}

namespace Enterprise.Tests
{
	using Enterprise.Tests.XmlSerializerModel;

	public class XmlSerializerTests
	{
		// As the product's callers fill a serializer (115 WarehouseModelReference.FillSerializer).
		private static DcXmlSerializer NewSerializer()
		{
			DcXmlSerializer serializer = new DcXmlSerializer();
			serializer.TypeProvider.AddAssembly(typeof(TestOrder).Assembly);
			if (!SerializationContext.TryOutNamespaces.Contains("Enterprise.Tests.XmlSerializerModel"))
				SerializationContext.TryOutNamespaces.Add("Enterprise.Tests.XmlSerializerModel");
			return serializer;
		}

		[Fact]
		public void ObjectGraphWrittenToFileReadsBackEqual()
		{
			TestOrder order = new TestOrder
			{
				Number = "A-17",
				Closed = true,
				Total = 1234.5m,
				Created = new DateTime(2021, 3, 4, 5, 6, 7),
				Customer = new TestCustomer { Name = "Smith", Age = 42 },
			};
			order.Lines.Add(new TestLine { Article = "X1", Quantity = 2.5 });
			order.Lines.Add(new TestLine { Article = "Y2", Quantity = 3 });

			string file = Path.Combine(Path.GetTempPath(), "dc-xml-" + Guid.NewGuid().ToString("N") + ".xml");
			try
			{
				NewSerializer().Serialize(order, file);
				TestOrder back = NewSerializer().DeserializeFile(file) as TestOrder;

				Assert.NotNull(back);
				Assert.Equal("A-17", back.Number);
				Assert.True(back.Closed);
				Assert.Equal(1234.5m, back.Total);
				Assert.Equal(order.Created, back.Created);
				Assert.Equal("Smith", back.Customer.Name);
				Assert.Equal(42, back.Customer.Age);
				Assert.Equal(2, back.Lines.Count);
				Assert.Equal("X1", ((TestLine)back.Lines[0]).Article);
				Assert.Equal(2.5, ((TestLine)back.Lines[0]).Quantity);
				Assert.Equal("Y2", ((TestLine)back.Lines[1]).Article);
				Assert.Equal(3.0, ((TestLine)back.Lines[1]).Quantity);
			}
			finally
			{
				File.Delete(file);
			}
		}

		[Fact]
		public void StoredTypeNameItCannotResolveThrowsSerializationException()
		{
			string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?><NoSuchStoredType number=\"1\" />";
			SerializationException e = Assert.Throws<SerializationException>(() => NewSerializer().Deserialize(xml));
			Assert.Contains("NoSuchStoredType", e.Message);
		}

		// Convertion (how the serializer turns attribute text into values): framework converters,
		// the joined VersionConverter, and the enum rule for mixed names and numbers.
		[Fact]
		public void ConvertionReadsConvertersAndEnumMixes()
		{
			Assert.Equal(new TimeSpan(1, 2, 3), Convertion.Convert("01:02:03", typeof(TimeSpan)));
			Assert.Equal(new Version(1, 2, 3, 4), Convertion.Convert("1.2.3.4", typeof(Version)));
			Assert.Equal(TestFlags.D, Convertion.ConvertEnumFromString("B, C", typeof(TestFlags)));
			Assert.Equal(TestFlags.A, Convertion.ConvertEnumFromString(null, typeof(TestFlags)));
		}
	}
}
