using System;

namespace Alnotor.Core
{
	/// <summary>
	/// Wrapper over standard Action
	/// </summary>
	public delegate void Action();
}
