/*
 * Imports the Windows Firewall manager COM interface from NetFwTypeLib. It exposes only its
 * LocalPolicy property, dispatch id 1, as an INetFwPolicy.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NetFwTypeLib 
{
	[TypeIdentifier(), Guid("F7898AF5-CAC4-4632-A2EC-DA06E5111AF2")]
	[ComImport()]
	public interface INetFwMgr
	{
		// Properties
		[DispId(1)]
		INetFwPolicy LocalPolicy { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
		get; }

	}
}
