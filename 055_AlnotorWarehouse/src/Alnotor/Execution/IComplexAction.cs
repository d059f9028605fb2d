/*
 * Declares a contract for actions exposing a settable SimpleApplication reference.
 */
namespace Alnotor.Execution
{
	public interface IComplexAction
	{
		SimpleApplication ParrentApp { get; set; }
	}
}
