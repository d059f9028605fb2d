/*
 * Keeps the product catalogue as shared static state: one ProductCollection and a free-form
 * version string. The private constructor means the class is never instantiated; everything goes
 * through its static members.
 */
using System;
using System.ComponentModel;
using Alnotor.DataCollection.Xml;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Книга номенклатуры
	/// </summary>
	[EntityType(EntityTypeCode.StaticObject)]
	[EntityBind("Alnotor.Warehouse.ProductsBook")]
	[Summary("Справочник номенклатуры")]
	public class ProductsBook
	{
		/// <summary>
		/// Created once with the type and exposed without a setter, so callers change the catalogue
		/// in place.
		/// </summary>
		static ProductCollection products = new ProductCollection();

		/// <summary>
		/// Номенклатура. Коллекция товаров
		/// </summary>
		[LocalizedName("Products", "ru-RU")]
		[LocalizedName("Products", "")]
		[Summary("Коллекция позиций номенклатуры в справочнике.")]
		[DefaultValue("code: new Alnotor.Warehouse.ProductCollection()")]
		public static ProductCollection Products
		{
			get { return products; }
		}

		static string version = "";

		/// <summary>
		/// Версия книги номенклатуры
		/// </summary>
		public static string Version
		{
			get { return version; }
			set { version = value; }
		}

		ProductsBook()
		{

		}

	}
}
