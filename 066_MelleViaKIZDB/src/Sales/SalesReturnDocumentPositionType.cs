/*
 * Three int-valued kinds of sales-return document position, each with a Russian Description label.
 */
namespace MelleVia.KIZ.DB.Sales {

	using System.ComponentModel;

	public enum SalesReturnDocumentPositionType {
		/// <summary>
		/// KizIsNormal is 0, so default(SalesReturnDocumentPositionType) is KizIsNormal.
		/// </summary>
		[Description("Качественный")]
		KizIsNormal               = 0,

		[Description("Поврежден")]
		KizIsKnownButDamaged      = 1,

		[Description("Невозможно распознать, либо не в срок")]
		KizIsUnknownOrDateOver    = 2
	}
}
