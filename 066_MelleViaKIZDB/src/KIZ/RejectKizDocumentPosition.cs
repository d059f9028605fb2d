/*
 * Row tying a KIZEntity and a RejectType to a required parent RejectKizDocument, keyed by Id.
 */
using System.ComponentModel.DataAnnotations;

namespace MelleVia.KIZ.DB.KIZ
{
	public class RejectKizDocumentPosition
	{
		[Key]
		public int Id { get; set; }

		[Required]
		public RejectKizDocument RejectKizDocument { get; set; }

		public KIZEntity Kiz { get; set; }

		public RejectType RejectType { get; set; }
	}
}
