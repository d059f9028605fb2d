using System;
using System.Collections.Generic;

namespace Alnotor
{
	/// <summary>
	/// Each dotted path becomes a handle, its string hash code, that maps to one index per segment.
	/// Segment indices are shared by all paths and start at 0. For example, "A.B" gives [0,1], and
	/// a later "B.C" gives [1,2].
	/// </summary>
	static class ObjectPath
	{
		static Dictionary<int, int[]> _dictPathHashes = new Dictionary<int, int[]>();
		static int _nPathIndex = 0;
		static Dictionary<string, int> _dictPathToIndex = new Dictionary<string, int>();
		static Dictionary<int, string> _dictIndexToPath = new Dictionary<int, string>();

		public static int AddPath(string strPath)
		{
			//Find hash path in dictionary. If Yes return first calculated value
			int nPathHash = strPath.GetHashCode();
			int[] aryIndPath = null;
			// A path whose hash is already registered returns right away without being split
			// again.
			if (_dictPathHashes.TryGetValue(nPathHash, out aryIndPath)) return nPathHash;

			//!. Split path
			string[] aryStrPath = strPath.Split('.');
			//Calculate index and generated arrax index path
			aryIndPath = new int[aryStrPath.Length];
			for (uint n = 0; n < aryStrPath.Length; n++)
			{
				//Chek for name in dictionay and return index or generate new index
				string strPathName = aryStrPath[n];
				int nIndex = 0;
				if (!_dictPathToIndex.TryGetValue(strPathName, out nIndex))
				{
					nIndex = _nPathIndex++;
					_dictPathToIndex.Add(strPathName, nIndex);
					_dictIndexToPath.Add(nIndex, strPathName);

					//Set generate path index
					aryIndPath[n] = nIndex;
				}
				else
				{
					//Set generate path index
					aryIndPath[n] = nIndex;
				}
			}

			//Save path with path indices
			_dictPathHashes.Add(nPathHash, aryIndPath);

			return nPathHash;
		}

		/// <summary>
		/// Rebuilds the dotted text from the segment indices. For [1,2] in the example, the result
		/// is "B.C". An unknown handle throws.
		/// </summary>
		public static string GetPath(int nHandle)
		{
			String Result = "";

			//Get fiend path
			int[] aryIndPath;
			if (!_dictPathHashes.TryGetValue(nHandle, out aryIndPath)) throw new KeyNotFoundException(nHandle.ToString());

			//Check for null
			if ( aryIndPath != null )
			{
				//Generate field path string
				foreach (int nIndex in aryIndPath)
				{
					String strPath=null;

					//Get path name
					if (!_dictIndexToPath.TryGetValue(nIndex, out strPath)) throw new KeyNotFoundException(nIndex.ToString());

					//Append to full path
					Result += "." + strPath;
				}
			}
			//Remove first "."
			if (Result.Length>0)return Result.Substring(1);else return Result;
		}
		/// <summary>
		/// Unlike GetPath, an unknown handle gives an empty array instead of throwing.
		/// </summary>
		public static int[] GetPathIndices(int nHandle)
		{
			int[] aryIndPath=new int[0];

			if (!_dictPathHashes.TryGetValue(nHandle, out aryIndPath)) aryIndPath = new int[0];
			
			return aryIndPath;
		}
		public static Dictionary<byte[], object> GetPathStructure(Dictionary<string, object> dictFields)
		{
			//Read data fiedls and save in delicionary whith path handle
			Dictionary<int, object> dictHandleField = new Dictionary<int, object>();
			foreach (KeyValuePair<String, object> kvp in dictFields)
			{
				//Get path handle and add to new dictionary
				int nPathhandle = ObjectPath.AddPath(kvp.Key);
				dictHandleField.Add(nPathhandle,kvp.Value);
			}
			//Create data array structure
			List<byte> listDeta = new List<byte>();
			foreach (KeyValuePair<int, object> kvp in dictHandleField)
			{
				int[] idxPath = ObjectPath.GetPathIndices(kvp.Key);

				byte[] arPath = new byte[idxPath.Length];

				//Get path
				for (int n = 0; n < idxPath.Length; n++)
				{
					arPath[n]=(byte)idxPath[n];
				}
			}

			return null;		}
	}
}
