/*
 * Keeps one record per entity of its download attempts and last successful version, loaded lazily
 * from an XML file and rewritten after each change. The records live in the model's list, and a
 * dictionary keyed by entity name points at the same objects, so BuildMap rebuilds that index on
 * every load and ResetVersion removes from both. The registering and validating methods take the
 * shared lock and call VerifyLoaded first; the registering ones end with Persist. Reset clears
 * memory only, so the next call reloads from disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Alnotor.DataCollection.Xml;
using Alnotor.Platform.Exchange.ViewModels;

namespace Alnotor.Warehouse.Compact.Exchanging
{
	public class EntityVersionsManager : IEntityVersionsManager
	{
		private static IEntityVersionsManager _instance;
		/// <summary>
		/// Created on first read; later reads return that same object.
		/// </summary>
		public static IEntityVersionsManager Instance
		{
			get
			{
				if (_instance == null)
					_instance = new EntityVersionsManager();
				return _instance;
			}
		}

		/// <summary>
		/// Registers both model types under their element names so the serializer can map the
		/// file's XML elements back to these types when loading.
		/// </summary>
		private EntityVersionsManager()
		{
			_serializer = new XmlSerializer();
			_serializer.TypeProvider.Add(typeof(EntityVersionInfo), "EntityVersionInfo");
			_serializer.TypeProvider.Add(typeof(EntityVersionsModel), "EntityVersionsModel");
		}

		/// <summary>
		/// Guards _model and _versionMap. VerifyLoaded and Persist take it again inside the public
		/// methods, which works because a C# lock is re-entrant for the thread that holds it.
		/// </summary>
		private object _lockModel = new object();

		private EntityVersionsModel _model;
		/// <summary>
		/// Holds the same objects as _model.Versions, so editing an entry found here changes what
		/// Persist writes.
		/// </summary>
		private Dictionary<string, EntityVersionInfo> _versionMap = new Dictionary<string, EntityVersionInfo>();

		private XmlSerializer _serializer;

		/// <summary>
		/// AttemptCounter grows only while no success follows. After a success it is 1; the next
		/// attempt keeps 1 and clears the flag; a second attempt finds the flag false and makes it
		/// 2.
		/// </summary>
		public void RegisterDownloadAttempt(string entityName, string attemptFileName, DateTime attemptDatetime)
		{
			lock (_lockModel)
			{
				VerifyLoaded();

				EntityVersionInfo verInfo = null;
				if (_versionMap.TryGetValue(entityName, out verInfo))
				{
					if (!verInfo.IsLastAttemptSucceeded)
						verInfo.AttemptCounter++;
					verInfo.IsLastAttemptSucceeded = false;

					verInfo.LastAttemptedFileName = attemptFileName;
					verInfo.LastAttemptedDateTimeUTC = attemptDatetime;
				}
				else
				{
					// An entity seen for the first time through an attempt gets a null version and
					// a counter of 1.
					var newVerInfo = new EntityVersionInfo(entityName, null, attemptFileName, attemptDatetime);
					newVerInfo.AttemptCounter = 1;

					_model.Versions.Add(newVerInfo);
					_versionMap[entityName] = newVerInfo;
				}

				Persist();
			}
		}

		/// <summary>
		/// For a known entity the passed file name and attempt time are not stored; they are used
		/// only when a new entry is created. The finish time always comes from the device clock,
		/// not from attemptDatetime.
		/// </summary>
		public void SetVersionSucceeded(string entityName, string version, string attemptFileName, DateTime attemptDatetime)
		{
			lock (_lockModel)
			{
				VerifyLoaded();

				EntityVersionInfo verInfo = null;
				DateTime utcNow = DateTime.UtcNow; // current datetime on the device!
				if (_versionMap.TryGetValue(entityName, out verInfo))
				{
					verInfo.IsLastAttemptSucceeded = true;
					verInfo.LastSucceededAttemptFinishDateTimeUTC = utcNow;

					verInfo.Version = version;
					verInfo.AttemptCounter = 1;
				}
				else
				{
					var newVerInfo = new EntityVersionInfo(entityName, version, attemptFileName, attemptDatetime);
					newVerInfo.IsLastAttemptSucceeded = true;
					newVerInfo.LastSucceededAttemptFinishDateTimeUTC = utcNow;
					newVerInfo.AttemptCounter = 1;

					_model.Versions.Add(newVerInfo);
					_versionMap[entityName] = newVerInfo;
				}

				Persist();
			}
		}

		/// <summary>
		/// Returns the live shared entry, or null for an unknown name; changes made to it by the
		/// caller reach the file at the next Persist.
		/// </summary>
		public EntityVersionInfo GetVersionInfo(string entityName)
		{
			lock (_lockModel)
			{
				VerifyLoaded();

				EntityVersionInfo verInfo = null;
				_versionMap.TryGetValue(entityName, out verInfo);
				return verInfo;
			}
		}

		/// <summary>
		/// Returns the model's own list, not a copy.
		/// </summary>
		public IList<EntityVersionInfo> Versions
		{
			get
			{
				VerifyLoaded();

				return _model.Versions;
			}
		}

		/// <summary>
		/// Leaves the file untouched; a Persist before anything reloads sees a null model and
		/// deletes the file.
		/// </summary>
		public void Reset()
		{
			lock(_lockModel)
			{
				_model = null;
				_versionMap.Clear();
			}
		}

		/// <summary>
		/// If two entries share an EntityName, the later one wins in the map.
		/// </summary>
		private void BuildMap()
		{
			_versionMap.Clear();

			foreach (var verInfo in _model.Versions)
				_versionMap[verInfo.EntityName] = verInfo;
		}

		private void VerifyLoaded()
		{
			lock (_lockModel)
			{
				if (_model != null)
					return;

				// With no file on disk the store starts as an empty model.
				if (File.Exists(PathConfiguration.EntityVersionsPath))
					_model = _serializer.DeserializeFile(PathConfiguration.EntityVersionsPath) as EntityVersionsModel;
				else 
					_model = new EntityVersionsModel();

				BuildMap();
			}
		}

		/// <summary>
		/// An unloaded or empty model deletes the file; otherwise the whole model is serialized and
		/// the file is overwritten.
		/// </summary>
		public void Persist()
		{
			lock(_lockModel)
			{
				if (_model == null || _model.IsEmpty)
				{
					if (File.Exists(PathConfiguration.EntityVersionsPath))
						File.Delete(PathConfiguration.EntityVersionsPath);
				}
				else
				{
					string content = DataExchanging.Serializer.Serialize(_model);
					using (StreamWriter w = File.CreateText(PathConfiguration.EntityVersionsPath))
						w.Write(content);
				}
			}
		}

		/// <summary>
		/// Each entry with a version asks its file type for a startup check; when the check returns
		/// true, the entry is dropped. Removals stay in memory until the next Persist.
		/// </summary>
		public void ValidateVersionsOnBaseInitialize()
		{
			lock (_lockModel)
			{
				VerifyLoaded();

				// We change so we need copy
				var copyVersions = Versions.ToList();

				foreach (var verInfo in copyVersions)
				{
					if (!string.IsNullOrEmpty(verInfo.Version))
					{
						Func<EntityVersionInfo, string, bool> onStartupAction = verInfo.GetFileType().GetOnStartupCheckToResetCachedVersion();

						if (onStartupAction != null)
						{
							if (onStartupAction(verInfo, verInfo.GetEntityInstanceName()))
								ResetVersion(verInfo);
						}
					}
				}
			}
		}

		/// <summary>
		/// Removes the entry from both the list and the map so the two stay in step.
		/// </summary>
		private void ResetVersion(EntityVersionInfo verInfo)
		{
			if (_model == null)
				return;

			_model.Versions.Remove(verInfo);
			_versionMap.Remove(verInfo.EntityName);
		}
	}
}
