/*
 * Extension returning an entity's Uid, or Guid.Empty when the entity is null.
 */
using System;
using Alnotor.Eaf;

namespace Alnotor
{
	public static class DomainObject_ExternalMethods
	{
		public static Guid SafeGetUid(this EntityObject obj)
		{
			if (obj == null) return Guid.Empty;
			return obj.Uid;
		}
	}
}
