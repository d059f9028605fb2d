/*
 * Runs one emission pass for a product group's code pools through an IGeneralService, taking
 * defaults from the connector core. EmitCISProcess first builds the pool list, either by
 * refreshing stored orders that are not yet emitted or by asking the service directly. It then
 * calls EmitCIS on that list and returns the pools that are ready but still have codes left. On
 * the stored-orders path, each refreshed order's status is written back to that group's storage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alnotor.Connectivity.Marcyronia.DB;
using Alnotor.Marcyronia.General;
using Alnotor.Marcyronia.General.GeneralModel.CISRequest;

namespace Alnotor.Connectivity.Marcyronia
{
    public class SUZEmissionService
    {
        private IMarcyroniaConnectorCore _connectorCore;

        /// <summary>
        /// The core supplies the default day and document counts and the EmitOnlyRequestedCIS
        /// switch, all read on every run.
        /// </summary>
        public SUZEmissionService(IMarcyroniaConnectorCore core)
        {
            _connectorCore = core;
        }

        public IList<SUZPoolStatus> EmitCISProcess(IGeneralService service, int dayCount, int docCount, string emergencyStateId)
        {
            // Zero or negative counts mean the connector's configured defaults are used.
            if (dayCount <= 0)
                dayCount = _connectorCore.CISRequestOrderDocDayBeforeCount;
            if (docCount <= 0)
                docCount = _connectorCore.CISRequestOrderDocBeforeCount;

            IList<SUZPoolStatus> SUZList;
            try
            {
                if (_connectorCore.EmitOnlyRequestedCIS)
                {
                    SUZList = UpdateNotEmitedDocs(service, docCount);
                }
                else
                {
                    SUZList = service.GetCISEmissionInfoList(dayCount, docCount);
                }

                // A null list from UpdateNotEmitedDocs (no stored documents) and an empty list are
                // both treated as nothing to emit.
                if (SUZList == null || SUZList.Count <= 0)
                {
                    Alnotor.Log.Write("EmitCISProcess. Нет кодов маркировки для эмитирования.", Log.LogType.V);
                    return new List<SUZPoolStatus>();
                }
            }
            catch (Exception ex)
            {
                Alnotor.Log.Write("EmitCISProcess. Ошибка при получении списка неэмитиованных кодов марок.", ex, Log.LogType.E);
                // Errors are logged and rethrown unchanged, so the caller still sees the original
                // exception.
                throw;
            }

            try
            {
                Alnotor.Log.Write("EmitCISProcess. Эмитирование.");
                IList<string> _RecoveredList = service.EmitCIS(SUZList, emergencyStateId);

                List<SUZPoolStatus> NotEmittedList = new List<SUZPoolStatus>();

                // A null result from EmitCIS returns an empty list, so no pool is reported as
                // still pending.
                if (_RecoveredList == null)
                    return NotEmittedList;

                Alnotor.Log.Write(string.Format("EmitCISProcess. Проэмитированно: {0}", _RecoveredList.Count));

                // The result comes from the pool list passed to EmitCIS, not from the recovered
                // list, whose count is only logged.
                foreach (SUZPoolStatus poolStatus in SUZList)
                {

                    if (poolStatus.IsReady && poolStatus.LeftCount > 0)
                    {
                        NotEmittedList.Add(poolStatus);
                    }
                }

                return NotEmittedList;
            }
            catch (Exception ex)
            {
                Alnotor.Log.Write("EmitCISProcess. Ошибка при эмитировании марок.", ex, Log.LogType.E);
                throw;
            }

        }

        private IList<SUZPoolStatus> UpdateNotEmitedDocs(IGeneralService service, int docCount)
        {
            // Reads up to docCount not-emitted orders from the storage for the service's product
            // group.
            IList<CISOrderConnectorDocument> NotEmmitedDocs = Storage.GetByProductGroup(service.ProductGroup).GetNotEmitedDocuments(docCount);
            if (NotEmmitedDocs == null || NotEmmitedDocs.Count <= 0)
            {
                return null;
            }

            return UpdateStorageOrderListStatus(service, NotEmmitedDocs);
        }


        private IList<SUZPoolStatus> UpdateStorageOrderListStatus(IGeneralService service, IList<CISOrderConnectorDocument> docs)
        {
            if (docs == null)
                return null;

            // The service receives the documents as their base type; afterwards each order's
            // current OrderStatus is saved by OrderId in that group's storage.
            IList<SUZPoolStatus> CISPoolList = service.UpdateCISOrderStatus(docs.Cast<CISOrderDocument>().ToList());

            foreach (CISOrderConnectorDocument doc in docs)
            {
                Storage.GetByProductGroup(service.ProductGroup).UpdateCISRequestStatuses(doc.OrderId, doc.OrderStatus);
            }

            return CISPoolList;
        }

        internal void CombineLists(IList<SUZPoolStatus> suzList, SUZPoolStatus recovered)
        {
            // Adds the recovered pool only when it exists and has emitted codes; otherwise suzList
            // is left unchanged.
            if (recovered == null || recovered.EmittedCodes.Count == 0)
                return;

            suzList.Add(recovered);
        }
    }
}
