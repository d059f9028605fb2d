/*
 * A typed list of server records that adds nothing beyond List behavior.
 */
using System.Collections.Generic;

namespace Alnotor.Infrastructure
{
	public class MSServerInfoList : List<MSServerInfo>
	{
	}
}
