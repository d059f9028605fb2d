using System.Threading;

namespace Alnotor.Threading
{
	/// <summary>
	/// Режим автосброса события, будо ли оно становиться несигнальным после ожидания или нет.
	/// </summary>
	public enum EventResetMode
	{
		/// <summary>
		/// По умолчанию.
		/// </summary>
		AutoReset,
		/// <summary>
		/// Событие будет несигнально до вызова метода Set.
		/// </summary>
		ManualReset,
	}
}
