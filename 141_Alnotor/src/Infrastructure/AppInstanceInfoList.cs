/*
 * Looks instances up by Id with a linear scan; the first exact match wins, otherwise null.
 */
using System.Collections.Generic;

namespace Alnotor.Infrastructure
{
	public class AppInstanceInfoList : List<AppInstanceInfo>
	{
		public AppInstanceInfo FindById(string id)
		{
			foreach (AppInstanceInfo inst in this)
			{
				if (inst.Id == id)
				{
					return inst;
				}
			}
			return null;
		}
	}
}
