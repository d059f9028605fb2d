/*
 * Detects whether Authorization's users or groups changed by keeping a snapshot: the user count,
 * the group count and a hash built from their fields. The constructor takes the snapshot. Compare
 * rebuilds it, returns true only when all three parts match, and otherwise stores the new values.
 * A user count of -1 marks a failed calculation.
 */
using System.Linq;
using Alnotor.Collections;

namespace Alnotor.Warehouse
{
	public class AuthorizationComparer
	{
		int oldUserCount;
		Alnotor.HashCodeObjectsCalculator oldCheckSum;
		int oldGroupCount;

		public AuthorizationComparer()
		{
			oldCheckSum = GetCheckSum(out oldUserCount, out oldGroupCount);
		}

		public bool Compare()
		{
			// The stored snapshot failed earlier, so retake it and report a change.
			if (oldUserCount == -1)
			{
				oldCheckSum = GetCheckSum(out oldUserCount, out oldGroupCount);
				return false;
			}

			int count, groupscount;
			Alnotor.HashCodeObjectsCalculator hash = GetCheckSum(out count, out groupscount);
			// The new calculation failed: report a change and keep the old snapshot.
			if (count == -1)
				return false;
			if (oldUserCount == count && oldCheckSum == hash && oldGroupCount == groupscount)
			{
				Log.Write("Authorization равны");
				return true;
			}
			else
			{
				oldUserCount = count;
				oldCheckSum = hash;
				oldGroupCount = groupscount;
				return false;
			}
		}

		private static HashCodeObjectsCalculator GetCheckSum(out int userCount, out int groupsCount)
		{
			HashCodeObjectsCalculator hash = new HashCodeObjectsCalculator();
			groupsCount = 0;
			try
			{
				UserCollection uc = Authorization.Users;
				int cn = uc.Count;
				userCount = cn;

				hash.Add(userCount);

				// Sorting by Id keeps the hash the same when only the order of users differs.
				var users = uc.Cast<User>().OrderBy(u => u.Id).ToList();
				foreach (User u in users)
				{
					hash.Add(u.Barcode);
					hash.Add(u.Description);
					hash.Add(u.GroupId);
					hash.Add(u.Id);
					hash.Add(u.Name);
					hash.Add(u.Password);
					if (u.Fields != null && u.Fields.Count > 0)
					{
						// Field values are hashed without their names, in FieldName order.
						var flds = u.Fields.Cast<FieldValue>().OrderBy(f => f.FieldName).ToList();
						foreach (var fld in flds)
						{
							hash.Add(fld.Value);
						}
					}
				}

				UserGroupCollection ugc = Authorization.Groups;
				// A null or empty group list leaves the group count at 0 and adds nothing to the
				// hash.
				if (ugc != null && ugc.Count > 0)
				{
					groupsCount = ugc.Count;
					hash.Add(groupsCount);

					var groups = ugc.Cast<UserGroup>().OrderBy(u => u.Id).ToList();
					foreach (UserGroup g in groups)
					{
						hash.Add(g.BatchMode);
						hash.Add(g.Name);
						hash.Add(g.Role);
						hash.Add(g.ServerSideInventory);
						hash.Add(g.AutorunDocumentTypeName);
						hash.Add(g.Id);
						hash.AddStrings(g.DocumentTypeNames, false);
					}
				}
				return hash;
			}
			catch (System.Exception ex)
			{
				// The -1 tells Compare to treat the result as a change.
				userCount = -1;
				Alnotor.Log.Write("Ошибка вычисления хэша", ex);
			}
			return hash;
		}
	}
}
