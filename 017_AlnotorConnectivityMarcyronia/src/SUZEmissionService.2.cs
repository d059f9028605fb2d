/*
 * Runs one emission pass of marking codes through an IGeneralService. EmitCISProcess first gets
 * the pools to emit, either by refreshing the status of stored orders not yet emitted or by asking
 * the service for pools within a day and document limit. It then passes them to EmitCIS and
 * returns the pools that are ready but still have codes left. It returns an empty list when
 * nothing is found or emission returns null. Lookup and emission errors are logged and rethrown.
 */
using Alnotor.Connectivity.Marcyronia.DB;
using static Alnotor.Log;
using Alnotor.Marcyronia;
using Alnotor.Marcyronia.General;
using Alnotor.Marcyronia.General.GeneralModel.CISRequest;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Alnotor.Connectivity.Marcyronia
{
    public class SUZEmissionService
    {
        private IMarcyroniaConnectorCore _connectorCore;

        public SUZEmissionService(IMarcyroniaConnectorCore core)
        {
            _connectorCore = core;
        }

        public IList<SUZPoolStatus> EmitCISProcess(IGeneralService service, int dayCount, int docCount, string emergencyStateId)
        {
            {
                // Limits of zero or below fall back to the connector's configured counts.
                if (dayCount <= 0)
                    dayCount = _connectorCore.CISRequestOrderDocDayBeforeCount;

                if (docCount <= 0)
                    docCount = _connectorCore.CISRequestOrderDocBeforeCount;

                IList<SUZPoolStatus> statusList;
                try
                {
                    // With EmitOnlyRequestedCIS set, only orders already kept in storage are
                    // considered; a null from that path is treated like an empty list.
                    if (_connectorCore.EmitOnlyRequestedCIS)
                        statusList = UpdateNotEmitedDocs(service, docCount);
                    else
                        statusList = service.GetCISEmissionInfoList(dayCount, docCount);

                    if (statusList == null || statusList.Count <= 0)
                    {
                        Write("EmitCISProcess. Нет кодов маркировки для эмитирования.", LogType.Information);
                        return new List<SUZPoolStatus>();
                    }
                }
                catch (Exception x)
                {
                    Write("EmitCISProcess. Ошибка при получении списка неэмитиованных кодов марок.", x);
                    throw;
                }

                try
                {
                    Write("EmitCISProcess. Эмитирование.");

                    var retVal = service.EmitCIS(statusList, emergencyStateId);
                    var notEmitedRet = new List<SUZPoolStatus>();

                    if (retVal == null)
                        return notEmitedRet;

                    Write($"EmitCISProcess. Проэмитированно: {retVal.Count}");
                    // Pools from the request list that are ready but still report codes left are
                    // collected and returned.
                    foreach (var cisPoolStatus in statusList)
                    {
                        if (cisPoolStatus.IsReady && cisPoolStatus.LeftCount > 0)
                        {
                            notEmitedRet.Add(cisPoolStatus);
                        }
                    }

                    return notEmitedRet;
                }
                catch (Exception x)
                {
                    Write("EmitCISProcess. Ошибка при эмитировании марок.", x);
                    throw;
                }
            }
        }

        /// <summary>
        /// Fetches up to docCount not-emitted stored orders for the service's product group; if
        /// there are none, it returns null.
        /// </summary>
        private IList<SUZPoolStatus> UpdateNotEmitedDocs(IGeneralService service, int docCount)
        {
            var notEmitedDocs = DB.Storage.GetByProductGroup(service.ProductGroup).GetNotEmitedDocuments(docCount);

            if (notEmitedDocs == null || notEmitedDocs.Count <= 0)
                return null;

            return UpdateStorageOrderListStatus(service, notEmitedDocs);
        }

        private IList<SUZPoolStatus> UpdateStorageOrderListStatus(IGeneralService service, IList<CISOrderConnectorDocument> docs)
        {
            if (docs == null)
                return null;

            // The service updates the orders first; after that, each order's id and its current
            // status are written back to storage for the same product group.
            var res = service.UpdateCISOrderStatus(docs.Cast<CISOrderDocument>().ToList());
            foreach (var doc in docs)
            {
                DB.Storage.GetByProductGroup(service.ProductGroup).UpdateCISRequestStatuses(doc.OrderId, doc.OrderStatus);
            }

            return res;
        }

        /// <summary>
        /// Adds the recovered pool only when it exists and has emitted codes.
        /// </summary>
        internal void CombineLists(IList<SUZPoolStatus> suzList, SUZPoolStatus recovered)
        {
            if (recovered == null || recovered.EmittedCodes.Count == 0)
                return;

            suzList.Add(recovered);
        }
    }
}
