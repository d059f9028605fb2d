/*
 * Detects changes in an object's own field graph by comparing snapshots that map interned path
 * handles to leaf values. StartTracking takes a baseline. GetChanges walks the graph again and
 * diffs it against that baseline, then raises OnChange with the changed, removed (null) and added
 * paths, and then adopts the new snapshot. The lock and the _fProcessing flag keep walks from
 * overlapping. ObjectChangesPath interns dotted paths as arrays of segment indices keyed by a
 * handle and rebuilds the strings for the change report.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Warehouse.Compact
{
	public class ObjectFieldsChangeTracking
	{
		/// <summary>
		/// Raised by GetChanges with the changed paths and the object passed to StartTracking.
		/// </summary>
		public event OnChangeCallback OnChange;

		[SkipTrackingChanges]
		private bool _fTracking;
		public bool IsTracking { get { return _fTracking; } }
		[SkipTrackingChanges]
		private bool _fProcessing;
		public bool IsProcessing { get { return _fProcessing; } }
		private object _objParam;
		[SkipTrackingChanges]
		private ThreadSafeDictionary<int, int> _dictWalkedObjects = new ThreadSafeDictionary<int, int>();

		/// <summary>
		/// Static cache of field handles per type, shared by all instances and filled by
		/// GetTypeFields.
		/// </summary>
		private static Dictionary<Type, List<RuntimeFieldHandle>> _dictTypeFields = new Dictionary<Type, List<RuntimeFieldHandle>>();

		[SkipTrackingChanges]
		private Dictionary<int, object> _dictOldValues = new Dictionary<int, object>();

		/// <summary>
		/// Returns without effect while a walk runs or while tracking is already on.
		/// </summary>
		public void StartTracking(object objParam)
		{
			if (_fProcessing) return;

			lock (this)
			{
				if (_fTracking) return;
				_objParam = objParam;

				_fProcessing = true;
				try
				{
					_dictWalkedObjects.Clear();
					_dictOldValues = new Dictionary<int, object>();

					//
					// Calc the current values of object's fields
					//
					ProcessComplex(this.GetType().ToString() + "|", this, ref _dictOldValues);

					_fTracking = true;
				}
				finally
				{
					_fProcessing = false;
				}
			}
		}

		/// <summary>
		/// Stores a type's list in the cache before recursing into non-leaf field types, so a type
		/// that refers to itself finds its entry and stops.
		/// </summary>
		private List<RuntimeFieldHandle> GetTypeFields(Type type)
		{
			List<RuntimeFieldHandle> lstFields;
			if (_dictTypeFields.TryGetValue(type, out lstFields)) return lstFields;

			List<Type> lstTypesToProcess = new List<Type>();

			lstFields = new List<RuntimeFieldHandle>();

			//
			// Skip any types marked with SkipTrackingChanges attribute
			//
			Object[] attrs = type.GetCustomAttributes(typeof(SkipTrackingChanges), false);
			if (attrs.Length > 0) return lstFields;

			//
			// Get all the public and private fields of the type
			//
			System.Reflection.FieldInfo[] fi = type.GetFields(
				BindingFlags.NonPublic |
				BindingFlags.Public |
				BindingFlags.Static |
				BindingFlags.Instance);

			//
			// Examine fields
			//
			foreach (System.Reflection.FieldInfo fieldInfo in fi)
			{
				//
				// Skip fields marked with SkipTrackingChanges attribute
				//
				attrs = fieldInfo.GetCustomAttributes(typeof(SkipTrackingChanges), false);
				if (attrs.Length > 0) continue;

				//
				// Skip the Type fields - these are typeof() fields
				//
				if (fieldInfo.FieldType == typeof(Type)) continue;

				lstFields.Add(fieldInfo.FieldHandle);

				//
				// Resolve the field type into its fields if needed
				//
				if (FieldChangesTracker.IsPrimitive(fieldInfo.FieldType)) continue;

				lstTypesToProcess.Add(fieldInfo.FieldType);
			}

			_dictTypeFields.Add(type, lstFields);

			foreach (Type typeChild in lstTypesToProcess)
				GetTypeFields(typeChild);

			return lstFields;
		}

		/// <summary>
		/// Clears only the flag; the baseline stays until StartTracking rebuilds it.
		/// </summary>
		public void StopTracking()
		{
			_fTracking = false;
		}

		/// <summary>
		/// An exception is logged and leaves the old baseline in place, so the same differences are
		/// reported again on the next call.
		/// </summary>
		public void GetChanges()
		{
			if (_fProcessing) return;
			lock (this)
			{
				if (_fProcessing) return;
				_fProcessing = true;

				try
				{
					Dictionary<int, object> dictValues = new Dictionary<int, object>();

					_dictWalkedObjects.Clear();

					//
					// Calc the current values of object's fields
					//
					ProcessComplex(this.GetType().ToString() + "|", this, ref dictValues);

					// The diff removes matched keys from its second argument, so it gets a copy
					// and dictValues stays whole to become the new baseline.
					Dictionary<int, object> dictOld = new Dictionary<int, object>(dictValues);
					Dictionary<string, object> dictChanges = GetChanges(_dictOldValues, dictOld);

					// Returns with the baseline unchanged; finally still clears _fProcessing.
					if (dictChanges.Count == 0) return;

					if (this.OnChange != null)
						this.OnChange(dictChanges, _objParam);

					_dictOldValues = dictValues;
				}
				catch (Exception ex)
				{
					Log.Write(ex);
				}
				finally
				{
					_fProcessing = false;
				}
			}
		}

		/// <summary>
		/// Uses Equals on boxed values: boxed int 5 equals boxed int 5, but int 5 and long 5
		/// differ.
		/// </summary>
		private static bool IsEqual(object obj1, object obj2)
		{
			if (obj1 == null && obj2 == null) return true;
			if (obj1 == null && obj2 != null) return false;
			if (obj1 != null && obj2 == null) return false;

			if (obj1.Equals(obj2))
				return true;
			return false;
		}

		/// <summary>
		/// Old {A:1, B:2} and new {A:1, C:4} give B mapped to null (removed) and C mapped to 4
		/// (added); A is unchanged and omitted.
		/// </summary>
		private Dictionary<string, object> GetChanges(Dictionary<int, object> dictOld, Dictionary<int, object> dictNew)
		{
			Dictionary<string, object> dictChanges = new Dictionary<string, object>();

			if (dictOld == null || dictNew == null) return dictChanges;

			foreach (KeyValuePair<int, object> pair in dictOld)
			{
				object newValue = null;

				if (dictNew.TryGetValue(pair.Key, out newValue))
				{
					if (!IsEqual(pair.Value, newValue))
					{
						string path = ObjectChangesPath.GetPath(pair.Key);
						dictChanges.Add(path, newValue);
					}
					dictNew.Remove(pair.Key);
				}
				else
				{
					string path = ObjectChangesPath.GetPath(pair.Key);
					dictChanges.Add(path, null);
				}
			}

			foreach (KeyValuePair<int, object> pair in dictNew)
			{
				string path = ObjectChangesPath.GetPath(pair.Key);
				dictChanges.Add(path, pair.Value);
			}

			return dictChanges;
		}

		protected virtual void ProcessComplex(string strPath, object objObject, ref Dictionary<int, object> dictValues)
		{
			if (objObject == null) throw new NullReferenceException("objObject");

			// Visit-set key for this walk; a key already present returns below.
			int nHash = (int)Hash.Get(objObject);

			//
			// Check if this object has already been walked
			//
			{
				int nHashCode = 0;
				lock (_dictWalkedObjects)
				{
					if (_dictWalkedObjects.TryGetValue(nHash, out nHashCode))
						return; // Already visited this node once - we don't want to create infinite loop, or go too deep

					_dictWalkedObjects.Add(nHash, nHash);
				}
			}

			//
			// Skip any types marked with SkipTrackingChanges attribute
			//
			Object[] attrs = objObject.GetType().GetCustomAttributes(typeof(SkipTrackingChanges), false);
			if (attrs.Length > 0) return;

			//
			// Get all the public and private fields of the type
			//
			System.Reflection.FieldInfo[] fi = objObject.GetType().GetFields(
				BindingFlags.NonPublic |
				BindingFlags.Public |
				BindingFlags.Static |
				BindingFlags.Instance);

			//
			// Examine fields
			//
			foreach (System.Reflection.FieldInfo fieldInfo in fi)
			{
				//
				// Skip fields marked with SkipTrackingChanges attribute
				//
				attrs = fieldInfo.GetCustomAttributes(typeof(SkipTrackingChanges), false);
				if (attrs.Length > 0) continue;

				string strChildPath = strPath + "." + fieldInfo.Name;

				//
				// Skip the Type fields - these are typeof() fields
				//
				if (fieldInfo.FieldType == typeof(Type)) continue;

				//
				// Get the value of the field
				//
				object value = fieldInfo.GetValue(objObject);

				if (FieldChangesTracker.IsPrimitive(value))
				{
					int nKey = ObjectChangesPath.AddPath(strChildPath);
					dictValues.Add(nKey, value);
					continue;
				}

				//
				// Recursively go into it
				//
				ProcessComplex(strChildPath, value, ref dictValues);
			} // foreach

			//
			// If this is a collection or array -- examine items
			//
			if (objObject is System.Collections.IEnumerable)
			{
				// Items are copied before indexing, and copying stops at the first null item, so
				// {a, null, b} records only a, at index 0.
				ThreadSafeCollection<object> list = new ThreadSafeCollection<object>();
				System.Collections.IEnumerable enumerable = (System.Collections.IEnumerable)objObject;
				System.Collections.IEnumerator enumerator = enumerable.GetEnumerator();
				while (enumerator.MoveNext())
				{
					if (enumerator.Current == null) break;
					list.Add(enumerator.Current);
				}

				for (int nItemIndex = 0; nItemIndex < list.Count; nItemIndex++)
				{
					string strChildPath = strPath + "." + nItemIndex;
					object value = list[nItemIndex];

					if (FieldChangesTracker.IsPrimitive(value))
					{
						int nKey = ObjectChangesPath.AddPath(strChildPath);
						dictValues.Add(nKey, value);
						continue;
					}
					ProcessComplex(strChildPath, value, ref dictValues);
				}
			}
		} // ProcessComplex()
	} // class ObjectFieldsChangeTracking

	/// <summary>
	/// Interns dotted paths: each distinct segment gets a sequential index shared across all paths,
	/// and a path is stored as its array of segment indices under a handle.
	/// </summary>
	public static class ObjectChangesPath
	{
		private static ThreadSafeDictionary<int, int[]> _dictPathHashes = new ThreadSafeDictionary<int, int[]>();
		private static int _nPathIndex = 0;
		private static Dictionary<string, int> _dictPathToIndex = new Dictionary<string, int>();
		private static Dictionary<int, string> _dictIndexToPath = new Dictionary<int, string>();
		private static readonly object _objPathLock = new object();

		public static int AddPath(string strPath)
		{
			lock (_objPathLock)
			{
				// The handle is this Hash.Get value; a handle already stored returns at once
				// without splitting the string.
				int nPathHashCode = (int)Hash.Get(strPath);
				int[] deep = null;
				if (_dictPathHashes.TryGetValue(nPathHashCode, out deep))
					return nPathHashCode;

				// On an empty table, "T|.x.y" splits into T|, x and y, which get indices 0, 1 and
				// 2; a later "T|.x.z" reuses them and stores [0, 1, 3].
				string[] aStr = strPath.Split('.');

				deep = new int[aStr.Length];

				for (uint index = 0; index < aStr.Length; index++)
				{
					string str = aStr[index];

					int nTheIndex = 0;
					if (!_dictPathToIndex.TryGetValue(str, out nTheIndex))
					{
						_dictPathToIndex.Add(str, _nPathIndex);
						_dictIndexToPath.Add(_nPathIndex, str);
						deep[index] = _nPathIndex;

						_nPathIndex++;
					}
					else
						deep[index] = nTheIndex;
				}

				_dictPathHashes.Add(nPathHashCode, deep);

				return nPathHashCode;
			}
		}

		/// <summary>
		/// Rebuilds the string by joining each segment with a leading dot; "T|.x.y" comes back
		/// exactly because "|" is kept inside its segment.
		/// </summary>
		public static string GetPath(int nHandle)
		{
			string strPath = "";
			int[] deep;
			if (!_dictPathHashes.TryGetValue(nHandle, out deep))
				throw new KeyNotFoundException(nHandle.ToString());

			if (deep != null)
				for (uint index = 0; index < deep.Length; index++)
				{
					string str = null;
					lock (_objPathLock)
					{
						if (!_dictIndexToPath.TryGetValue(deep[index], out str))
							throw new KeyNotFoundException(deep[index].ToString());
					}
					strPath = strPath + "." + str;
				}

			// Strips the leading dot that the loop adds before the first segment.
			if (strPath.Length > 0)
				return strPath.Substring(1);
			return strPath;
		}
	}
}
