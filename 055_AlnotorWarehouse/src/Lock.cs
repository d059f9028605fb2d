/*
 * Holds the process-wide lock timeout and three shared sync objects. Init stores the timeout and
 * passes the same value to ThreadSafeLock.
 */
using Alnotor.Collections;

namespace Alnotor.Warehouse
{
	public class Lock
	{
		private static	int	_nLockTimeout = 0;
		public static	int	Timeout	{	get {	return _nLockTimeout;	}	}

		public static	object	DocBlockingSyncRoot		=	new object();
		public static	object	CctorSyncRoot			=	new object();
		public static	object	DeviceStorageSyncRoot	=	new object();

		public static void Init( int timeout )
		{
			_nLockTimeout = timeout;
			// A zero timeout is stored as -1. For example, Init(0) leaves Timeout at -1, while
			// Init(5000) leaves it at 5000.
			if ( _nLockTimeout == 0 ) _nLockTimeout = -1;
			ThreadSafeLock.Timeout = _nLockTimeout;
		}
	}
}
