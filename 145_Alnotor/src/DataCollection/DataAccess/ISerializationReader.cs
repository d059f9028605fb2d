using System;
using System.Collections;
using System.Collections.Generic;

namespace Alnotor.DataCollection.DataAccess
{
	/// <summary>
	/// Defines generalized Singleton sequential reader.
	/// Uses in serialization system for reading data files.
	/// </summary>
	public interface ISerializationReader
	{
		/// <summary>
		/// Read all singleton data from XML source
		/// </summary>
		/// <param name="singletonXml">Singleton XML</param>
		void ReadSingletonData(string singletonXml);

		/// <summary>
		/// Read singleton data by type name
		/// </summary>
		/// <param name="singletonTypeName">Singleton type name</param>
		/// <param name="singleton">Singleton object</param>
		void ReadSingletonData(string singletonTypeName, Object singleton);

		/// <summary>
		/// Write singleton data by type name
		/// </summary>
		/// <param name="singletonTypeName">Singleton type name</param>
		/// <param name="singleton">Singleton object</param>
		void WriteSingletonData(string singletonTypeName, object singleton);
		
		/// <summary>
		/// Write singleton data by type name
        /// return val - sorted dictionary of entittyKeys and indexes
		/// </summary>
		/// <param name="singletonTypeName">Singleton type name</param>
		/// <param name="singleton">Singleton object</param>
		IDictionary<object, uint> WriteSingletonDataWithIndex(string singletonTypeName, object singleton);

		/// <summary>
		/// Gets singleton XML location
		/// </summary>
		/// <param name="singletonTypeName">Singleton type name</param>
		/// <returns>File path</returns>
		string GetSingletonFilePath(string singletonTypeName);
	}
}
