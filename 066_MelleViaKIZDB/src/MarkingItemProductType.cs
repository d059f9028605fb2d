/*
 * Byte-backed product kinds with display Descriptions. Their values are 0, 1 and 2 by declaration
 * order, so reordering changes existing values.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MelleVia.KIZ.DB
{
	public enum MarkingItemProductType : byte
	{
		[Description("Маркировка")]
		NewProduct,
		[Description("Маркировка комиссионного товара")]
		Commission,
		[Description("Маркировка товара, возвращенного без КИЗ")]
		Returned
	}
}
