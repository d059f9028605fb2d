/*
 * Keeps version records per entity name: download attempts are registered with file name and time,
 * successes set a version, and records can be listed, looked up, reset, persisted or validated.
 */
using System;
using System.Collections.Generic;

using Alnotor.Platform.Exchange.ViewModels;


namespace Alnotor.Warehouse.Compact.Exchanging
{
  public interface IEntityVersionsManager
  {
    void RegisterDownloadAttempt(string entityName, string attemptFileName, DateTime attemptDatetime);
    void SetVersionSucceeded(string entityName, string version, string attemptFileName, DateTime attemptDatetime);
    IList<EntityVersionInfo> Versions { get; }
    EntityVersionInfo GetVersionInfo(string entityName);
    void Reset();
    void Persist();
    void ValidateVersionsOnBaseInitialize();
  }
}
