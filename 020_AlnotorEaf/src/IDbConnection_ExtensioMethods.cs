/*
 * Extension method that waits for a connection to leave a transitional state. It returns if the
 * connection is open and opens it if closed; otherwise it sleeps 0–9 ms and retries, throwing
 * DBConcurrencyException after ten tries.
 */
using System;
using System.Data;

namespace Alnotor.Eaf
{
	public static class IDbConnection_ExtensioMethods
	{
		static Random rand = new Random();
		const int WaitCycleCount = 10;

		public static void EnshureOpen(this IDbConnection connection)
		{
			for (int i = 0; i < WaitCycleCount; i++)
			{
				if (connection.State == ConnectionState.Open)
					return;
				else if (connection.State == ConnectionState.Closed)
				{
					connection.Open();
					return;
				}
				System.Threading.Thread.Sleep(rand.Next(WaitCycleCount));
			}
			throw new DBConcurrencyException("Cannot open database connection.");
		}
	}
}
