/*
 * A list of app instance records with a linear lookup by exact Id, giving null if none matches.
 */
using System.Collections.Generic;

namespace Alnotor.Infrastructure
{
	public class AppInstanceInfoList : List<AppInstanceInfo>
	{
		public AppInstanceInfo FindById(string id)
		{
			foreach (AppInstanceInfo item in this)
			{
				if (item.Id == id)
					return item;
			}
			return null;
		}
	}
}
