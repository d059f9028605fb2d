using System;

namespace Alnotor.Core
{
	/// <summary>
	/// Inside Alnotor.Core these names take precedence over the System delegates of the same shape.
	/// </summary>
	public delegate void Action<in T1, in T2>(T1 arg1, T2 arg2);
	public delegate void Action<in T1, in T2, in T3>(T1 arg1, T2 arg2, T3 arg3);
	public delegate void Action<in T1, in T2, in T3, in T4>(T1 arg1, T2 arg2, T3 arg3, T4 arg4);
	public delegate TResult Func<out TResult>();
}
