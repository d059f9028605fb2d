/*
 * Keeps a process-wide lock flag for each ILockable in a static dictionary and rejects changes to
 * locked objects. Set records the flag and maintains LockDateTime, and Get reads it. A setter that
 * calls RaiseAndThrowIfLocked first notifies listeners, then throws if the object is locked.
 */
using System;
using System.Collections.Generic;
using MelleVia.KIZ.DB.Abstract;

namespace MelleVia.KIZ.DB.Helpers
{
	public static class LockableHelper
	{
		private static Dictionary<ILockable, bool> _lockedObjects = new Dictionary<ILockable, bool>();

		public class LockObjectException : Exception
		{
			public LockObjectException(Type t, string property)
				: base(string.Format("Был изменён заблокированный объект {0}. Свойство: {1}", t.Name, property))
			{
				ChangedProperty = property;
			}

			public string ChangedProperty { get; set; }
		}

		/// <summary>
		/// Raises PropertyChanged when a handler is attached, then throws LockObjectException
		/// if the object is locked.
		/// </summary>
		internal static void RaiseAndThrowIfLocked(System.ComponentModel.PropertyChangedEventHandler propertyChanged, ILockable lockObject, string propertyName)
		{
			// Listeners are notified before the lock check, so handlers see the change even when
			// the call then throws.
			if (propertyChanged != null)
				propertyChanged(lockObject, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			if (lockObject != null && Get(lockObject))
				throw new LockObjectException(lockObject.GetType(), propertyName);
		}

		internal static bool Get(ILockable lockObject)
		{
			// The first lookup stores false, so any object that is queried stays in the dictionary
			// as unlocked.
			if (!_lockedObjects.ContainsKey(lockObject))
				_lockedObjects.Add(lockObject, false);

			return _lockedObjects[lockObject];
		}

		internal static void Set(ILockable lockObject, bool isLock)
		{
			_lockedObjects[lockObject] = isLock;
			// Locking an already locked object keeps its original LockDateTime, while unlocking
			// clears it.
			if (isLock && lockObject.LockDateTime == null)
				lockObject.LockDateTime = DateTime.Now;
			else if (!isLock)
				lockObject.LockDateTime = null;
		}
	}
}
