/*
 * Runs one round of code emission through a general service. EmitCISProcess first picks the orders
 * to emit, either by refreshing the statuses of documents stored as not yet emitted or by asking
 * the service for recent emission info. It then calls EmitCIS on that list and returns the entries
 * still ready with codes left. Refreshed order statuses are written back to the connector's
 * storage before emission starts.
 */
using Alnotor.Connectivity.Marcyronia.Storages;
using Alnotor.Marcyronia;
using Alnotor.Marcyronia.General;
using Alnotor.Marcyronia.General.GeneralModel.CISRequest;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Alnotor.Connectivity.Marcyronia.Managers;

internal class SuzEmissionManager
{
    public MarcyroniaConnector _marcyroniaConnector { get; set; }

    public SuzEmissionManager(MarcyroniaConnector marcyroniaConnector)
    {
        _marcyroniaConnector = marcyroniaConnector;
    }

    public IList<SUZPoolStatus> EmitCISProcess(IGeneralService service, int dayCount, int docCount, string emergencyStateId)
    {
        // A zero or negative count falls back to the connector's configured auto-emission value,
        // so callers can pass 0 to get the default.
        if (dayCount <= 0)
        {
            dayCount = _marcyroniaConnector.CISAutoEmissionDayCount;
        }
        if (docCount <= 0)
        {
            docCount = _marcyroniaConnector.CISAutoEmissionDocCount;
        }
        IList<SUZPoolStatus> suzList;
        try
        {
            // With EmitOnlyRequestedCIS set, only documents from storage are considered and
            // dayCount is not used.
            if (_marcyroniaConnector.EmitOnlyRequestedCIS)
            {
                suzList = UpdateNotEmitedDocs(service, docCount);
            }
            else
            {
                suzList = service.GetCISEmissionInfoList(dayCount, docCount);
            }

            // An empty or null selection returns an empty list rather than null and skips EmitCIS.
            if (suzList == null || suzList.Count <= 0)
            {
                Log.Write($"EmitCISProcess. Нет кодов маркировки для эмитирования.", Log.LogType.Info);
                return new List<SUZPoolStatus>();
            }
        }
        catch (Exception exc)
        {
            // Selection failures are logged and rethrown with their original stack trace.
            Log.Write($"EmitCISProcess. Ошибка при получении списка неэмитиованных кодов марок.", exc, Log.LogType.Error);
            throw;
        }

        try
        {
            Log.Write("EmitCISProcess. Эмитирование.");
            var emited = service.EmitCIS(suzList, emergencyStateId);
            var emitedSuzList = new List<SUZPoolStatus>();
            // A null result from EmitCIS yields an empty list.
            if (emited == null)
            {
                return emitedSuzList;
            }
            Log.Write($"EmitCISProcess. Проэмитированно: {emited.Count}");

            // Returned entries come from the selection list, not from EmitCIS's result. An entry
            // is kept when, after the call, IsReady is true and LeftCount is above zero.
            foreach (var suzItem in suzList)
            {
                if (suzItem.IsReady && suzItem.LeftCount > 0)
                {
                    emitedSuzList.Add(suzItem);
                }
            }
            return emitedSuzList;
        }
        catch (Exception exc)
        {
            Log.Write($"EmitCISProcess. Ошибка при эмитировании марок.", exc, Log.LogType.Error);
            throw;
        }
    }

    private IList<SUZPoolStatus> UpdateNotEmitedDocs(IGeneralService service, int docCount)
    {
        IList<CISOrderConnectorDocument> docs = _marcyroniaConnector.Storage.GetNotEmitedDocuments(docCount);
        if (docs == null || docs.Count <= 0)
        {
            return null;
        }
        return UpdateStorageOrderListStatus(service, docs);
    }

    private IList<SUZPoolStatus> UpdateStorageOrderListStatus(IGeneralService service, IList<CISOrderConnectorDocument> docs)
    {
        if (docs == null)
        {
            return null;
        }
        // Statuses for all documents are requested in one call. Afterwards each document's OrderId
        // and OrderStatus, as they then stand, are written to storage one by one.
        IList<SUZPoolStatus> suzList = service.UpdateCISOrderStatus(docs.Cast<CISOrderDocument>().ToList());

        //Записываем статусы в БД
        foreach (CISOrderConnectorDocument doc in docs)
        {
            _marcyroniaConnector.Storage.UpdateCISRequestStatuses(doc.OrderId, doc.OrderStatus);
        }
        return suzList;        
    }

    /// <summary>
    /// Appends a recovered entry only when it is non-null and has at least one emitted code.
    /// suzList must be a non-null, writable list.
    /// </summary>
    internal void CombineLists(IList<SUZPoolStatus> suzList, SUZPoolStatus recovered)
    {
        if (recovered == null || recovered.EmittedCodes.Count == 0)
        {
            return;
        }
        suzList.Add(recovered);
    }
}
