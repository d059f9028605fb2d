/*
 * Common read-only view of a reader command's outcome, implemented here by both Result and
 * Respond.
 */
namespace MelleVia.JalsaRia.Common
{
    public interface IResult
    {
        bool Error { get; }
        string ErrorDescription { get; }
		string ErrorSummary { get; }

		bool IsMemoryLocked { get; }
		bool NotNoTagError { get; }
		bool Ok { get; }
    }
}
