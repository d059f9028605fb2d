/*
 * Response that carries a payload of type T alongside the inherited errors.
 */
namespace Alnotor.Compact.Core.CashRegister.WebKassa
{
	public class WebKassaRespondSuccess<T> : WebKassaRespondBase
	{
		private T Data;
		public T GetResult() { return Data; }
	}
}
