/*
 * Keeps a process-wide table of sessions keyed by uid, each holding a document id and a user id.
 * CreateSession adds a session, GetSession returns it and refreshes its access time, CloseSession
 * removes it, and ClearOldSessions drops sessions idle for more than six hours. Document and
 * CurrentWarehouse are looked up again on every read. As a parsing scope it supports only reading
 * property values; every other scope member throws NotSupportedException.
 */
using Alnotor.Parsing;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Alnotor.Warehouse
{
	public class Session : ILocalScope
	{
		/// <summary>
		/// The static dictionary is accessed only under a lock on itself.
		/// </summary>
		static Dictionary<string, Session> sessions = new Dictionary<string, Session>();

		ArrayList errorList;
		DateTime lastAccessTime;

		string uid;
		string baseuid;
		string documentId;
		string userId;

		private Session() 
		{
			// A new session counts as accessed at creation, so idle time is measured from creation
			// until the first GetSession.
			lastAccessTime = DateTime.Now;
		}

		public static Session GetSession(string uid)
		{
			lock (sessions)
			{
				if (sessions.ContainsKey(uid))
				{
					// update access time and return result
					Session sess = sessions[uid];
					// Only GetSession refreshes the time; reading Document, CurrentWarehouse or
					// ErrorList does not.
					sess.lastAccessTime = DateTime.Now;
					return sess;
				}

				return null;
			}
		}

		public ArrayList ErrorList
		{
			get { return errorList; }
			set { errorList = value; }
		}

		public DateTime LastAccessTime
		{
			get { return lastAccessTime; }
		}

		public static void ClearOldSessions()
		{
			lock (sessions)
			{
				var now = DateTime.Now;
				List<string> uidsToRemove = new List<string>();
				// collect keys to remove
				foreach (var key in sessions.Keys)
				{
					var sess = sessions[key];
					// Strictly more than six hours since creation or the last GetSession, e.g. 6 h
					// 1 min idle is removed and exactly 6 h is kept.
					if ((now - sess.lastAccessTime).TotalHours > 6) { uidsToRemove.Add(key); }
				}

				// remove old sessions
				foreach (var uid in uidsToRemove)
				{
					sessions.Remove(uid);
				}
			}
		}

		public static void CloseSession(string uid)
		{
			lock (sessions)
			{
				if (sessions.ContainsKey(uid))
				{
					sessions.Remove(uid);
				}
			}
		}

		public static Session CreateSession(string uid, string baseUid, string documentId, string userId)
		{
			lock (sessions)
			{
				// A duplicate uid throws instead of replacing the existing session.
				if (sessions.ContainsKey(uid))
				{
					throw new Exception($"Сессия с uid={uid}, documentId={documentId}, userId={userId} уже существует.");
				}

				Session result = new Session();
				result.uid = uid;
				result.baseuid = baseUid;
				result.documentId = documentId;
				result.userId = userId;
				sessions.Add(uid, result);
				return result;
			}
		}

		public Document Document
		{
			get
			{
				// Resolved by the stored documentId on each read rather than cached.
				return DocumentStorage.Documents.FindById(documentId);
			}
		}

		public Warehouse CurrentWarehouse
		{
			get
			{
				var doc = Document;
				if (doc != null)
				{
					return Environment.Instance.Warehouses.FindById(doc.WarehouseId);
				}
				else
				{
					return null;
				}
			}
		}

		IDebuggerAssignAction ILocalScope.DebuggerAssignAction
		{
			get { return null; }
		}

		public object GetPropertyValue(object obj, string propertyName)
		{
			// возможны вызовы вида {ID} или ID, поэтому нужно просто отбросить {} 
			if (propertyName.IndexOfAny(new char[] { '{', '}' }) != -1)
			{
				// Every brace is removed, not only the outer pair: "{ID}" becomes "ID" and
				// "{A}{B}" becomes "AB".
				propertyName = propertyName.Replace("{", "").Replace("}", "");
			}

			// по имени ищем в экспандо-объекте
			if (obj is IExpandable)
			{
				// Expandable objects are read only through GetField; reflection is used for all
				// other objects.
				return (obj as IExpandable).GetField(propertyName);
			}

			// по имени ищем свойство в присланном объекте
			return Alnotor.Reflection.GetPropertyValue(obj, propertyName);
		}

		public object GetVariableValue(string name)
		{
			throw new NotSupportedException();
		}

		public object InvokeFunction(string name, object[] args)
		{
			throw new NotSupportedException();
		}

		public void SetPropertyValue(object obj, string propertyName, object value)
		{
			throw new NotSupportedException();
		}

		public void SetVariableValue(string name, object value)
		{
			throw new NotSupportedException();
		}
	}
}
