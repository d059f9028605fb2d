/*
 * Sale document states as int values 0 to 4, each with a Russian Description label.
 */
namespace MelleVia.KIZ.DB.Sales {

	using System.ComponentModel;

	public enum SaleDocStatus {

		/// <summary>
		/// Draft is 0, so default(SaleDocStatus) is Draft.
		/// </summary>
		[Description("Черновик")]
		Draft       = 0,

		[Description("Неподтвержден")]
		Unconfirmed = 1,

		[Description("Отправлен")]
		Send        = 2,

		[Description("Подтвержден")]
		Confirmed   = 3,

		[Description("Отклонен")]
		Rejected    = 4
	}
}
