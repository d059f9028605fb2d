/*
 * Defines the common base for replayable document changes, which holds the user and the time, and
 * a thread-safe collection that can pick out changes by user.
 */
using System;
using Alnotor.Collections;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;

namespace Alnotor.Warehouse
{
	public abstract class Change
	{
		#region Поля и свойств

		private string userId = "";
		/// <summary>
		/// Пользователь в рамках которого было произведено изменение
		/// </summary>
		public string UserId { get { return this.userId; } set { this.userId = value; } }

		/// <summary>
		/// DateTime.MinValue means the time has not been set yet.
		/// </summary>
		private DateTime time = DateTime.MinValue;
		public DateTime Time { get { return this.time; } set { this.time = value; } }
		#endregion

		#region Методы

		public abstract void Apply(Document document);

		public abstract void Rollback(Document document);
		#endregion
	}

	[EntityType(EntityTypeCode.ChangeCollection)]
	[System.Runtime.InteropServices.ProgId("Alnotor.Warehouse.ChangeCollection")]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	public class ChangeCollection : ThreadSafeCollection<Change>
	{
		public ChangeCollection()
		{
		}
		
		/// <summary>
		/// Возвращает изменения, произведенные одним пользователем
		/// </summary>
		/// <param name="userId"></param>
		/// <returns></returns>
		public ChangeCollection FindByUserId(string userId)
		{
			// Matching uses string equality, so it is case-sensitive. The result is always a new
			// collection, which is empty when nothing matches.
			if (this.Count == 0) return new ChangeCollection();

			var res = new ChangeCollection();
			foreach (Change ch in this)
			{
				if (ch.UserId == userId)
					res.Add(ch);
			}

			return res;
		}
	}
}
