/*
 * Returns marking codes for the ПолучитьМарки command. It first emits new codes for pending
 * orders, then reads stored codes from local storage by status and date, then adds any
 * just-emitted code whose CIS is not already listed. Emission goes through the connector's
 * SuzEmissionManager with an emergency buffer. The buffer id is created up front, handed to
 * emission, cleaned only after the codes reach storage, and passed to EmergencyState.Enter when an
 * EmergencyStateException occurs. Emission and the storage read each catch their own failures, log
 * them and return an empty list, so a failure there shrinks the result instead of failing the
 * call. The final list comes back either in fixed-size packages or as one flat collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alnotor.Log;
using Alnotor.Warehouse;

using Alnotor.Marcyronia.General.GeneralModel.CISProduct;
using Alnotor.Marcyronia;
using Alnotor.Marcyronia.General;
using Newtonsoft.Json;
using Alnotor.Marcyronia.General.GeneralModel;
using Alnotor.Connectivity.Marcyronia.Storages;



namespace Alnotor.Connectivity.Marcyronia.Invoke
{
    [InvokeMethod(Name = "ПолучитьМарки")]
    internal class InvokeGetCISList : InvokeCommon
    {
        [InvokeProperty(Name = "Data", Required = false, PropertyType = InvokePropertyType.Result, Discription = "Идентификатор созданного заказа")]
        public object Data { get; set; }

        [InvokeProperty(Name = "List", Required = false, PropertyType = InvokePropertyType.Result, Discription = "Идентификатор созданного заказа")]
        public object List { get; set; }

        protected override void InvokeInternal(InvokeArgs args)
        {
            // Emission runs before the storage read, so codes just saved by UpdateCIS may already
            // be in cisCodes; the merge skips those by CIS.
            var justEmitted = InternalEmit(args);
            var cisCodes = GetCISListFromLocalStorage(args);
            AddJustEmittedToCISListResult(cisCodes, justEmitted);

            if (cisCodes != null)
            {
                // A PackageSize above zero selects packaged output in Data. Zero or a negative
                // value returns one flat collection in List instead.
                int chunkSize = args.GetInt("PackageSize");
                if (chunkSize > 0)
                {
                    int nChunks = chunkSize;
                    // cursor is the number of packages, rounded up. For example, 25 codes with
                    // PackageSize 10 give Ceiling(2.5) = 3 packages of 10, 10 and 5 codes.
                    int cursor = (int)Math.Ceiling((double)cisCodes.Count() / (double)nChunks);

                    List<List<CISInfo>> cisChunks = Enumerable.Range(0, cursor)
                                                  .Select(i => cisCodes.Skip(i * nChunks).Take(nChunks).ToList()).ToList();

                    // Each package is converted separately, so Data holds one converted collection
                    // per package. The logged count is the number of packages, not codes.
                    var resultChunks = new ObjectCollection();

                    foreach (List<CISInfo> cisChunk in cisChunks)
                    {
                        resultChunks.Add(Convertor.Instance.ConvertCollection(cisChunk));
                    }

                    Log.Write($"Result: {resultChunks.Count} items. Package size: {chunkSize}");

                    Data = resultChunks;
                }
                else
                {
                    Log.Write($"Result: {cisCodes.Count} items");
                    List = Convertor.Instance.ConvertCollection(cisCodes);
                }
            }
        }

        /// <summary>
        /// Emits codes for pending orders and writes them to storage. The codes are returned only
        /// when both steps succeed; any failure yields an empty list.
        /// </summary>
        private IList<CISInfo> InternalEmit(InvokeArgs filter)
        {
            try
            {
                // Minus one is passed to EmitCISProcess when the filter omits OrderDocCount or
                // OrderDocDayBefore.
                int orderDocCount = -1;
                int orderDocDayBefore = -1;

                if (filter.Contains("OrderDocCount"))
                {
                    // Unboxing through object needs the stored value to be a boxed int. Any other
                    // numeric type throws InvalidCastException, which the outer catch logs and
                    // turns into an empty result.
                    orderDocCount = (int)((object)filter["OrderDocCount"]);
                }
                if (filter.Contains("OrderDocDayBefore"))
                {
                    orderDocDayBefore = (int)((object)filter["OrderDocDayBefore"]);
                }

                IList<CISInfo> ciss = null;
                // The buffer id is tied to the documents path and is shared by emission, emergency
                // entry and buffer cleanup below.
                var bufId = EmergencyState.NewId(this.MarcyroniaConnector.PathConfiguration.DocumentsPath);

                try
                {
                    var suzs = this.MarcyroniaConnector.SuzEmissionManager.EmitCISProcess(
                                    this.MarcyroniaConnector.Service,
                                    orderDocDayBefore,
                                    orderDocCount,
                                    bufId);

                    // Recovered items loaded from the documents path are passed with the fresh
                    // results to CombineLists before conversion. The return value of CombineLists
                    // is not used.
                    var recoveredSuzs = EmergencyState.LoadRecoveredItems(
                        this.MarcyroniaConnector.PathConfiguration.DocumentsPath);

                    this.MarcyroniaConnector.SuzEmissionManager
                        .CombineLists(suzs, recoveredSuzs);

                    ciss = ConvertCISInfoFromSuzInfoList(suzs);
                }
                catch (EmergencyStateException ese)
                {
                    // On an emergency during emission, the buffer id goes to EmergencyState.Enter
                    // and no codes are returned.
                    EmergencyState.Enter(ese, bufId, null, null);
                    return new List<CISInfo>();
                }
                catch (Exception ex)
                {
                    Log.Write("Ошибка при эмитированни кодов марок.", ex, LogType.Error);
                    return new List<CISInfo>();
                }

                try
                {
                    this.MarcyroniaConnector.Storage.UpdateCIS(ciss);
                    // The buffer is cleaned only after UpdateCIS succeeds. If storing throws an
                    // EmergencyStateException, the uncleaned buffer id goes to
                    // EmergencyState.Enter instead. Other exceptions reach the outer catch and
                    // leave the buffer as it is.
                    EmergencyState.CleanBuffer(bufId);

                    return ciss;
                }
                catch (EmergencyStateException ex)
                {
                    EmergencyState.Enter(ex, bufId, null, null);
                    return new List<CISInfo>();
                }
            }
            catch (Exception ex)
            {
                Log.Write("Ошибка при эмитированни и сохранении кодов марок.", ex, LogType.Error);
                return new List<CISInfo>();
            }
        }

        /// <summary>
        /// Reads stored codes for each status flag set to true in the filter (Emitted, Introduced,
        /// Retired). Every query is narrowed by the optional DateFrom, converted to UTC, and by the
        /// optional EmissionType. A null filter or any exception gives an empty list.
        /// </summary>
        private List<CISInfo> GetCISListFromLocalStorage(InvokeArgs filter)
        {
            try
            {
                List<CISInfo> result = new();

                if (filter is null)
                {
                    return result;
                }

                var request = new CISListRequest();

                if (filter.Contains("DateFrom"))
                {
                    request.DateFrom = ((DateTime)filter["DateFrom"]).ToUniversalTime();
                }

                if (filter.Contains("EmissionType"))
                {
                    // EmissionType is parsed from the value's string form, so either an enum name
                    // or a numeric string works. An unknown name throws, and the whole read
                    // returns empty.
                    var type = (EmissionType)Enum.Parse(typeof(EmissionType), filter["EmissionType"].ToString());
                    request.EmissionType = type;
                }

                if (filter.Contains("Emitted") && filter.GetBool("Emitted"))
                {
                    var res = this.MarcyroniaConnector.Storage
                               .GetCISList(CISStatus.EMITTED.ToString(), request.DateFrom, request.EmissionType);

                    if (res != null)
                    {
                        result.AddRange(res);
                    }
                }

                if (filter.Contains("Introduced") && filter.GetBool("Introduced"))
                {
                    var res = this.MarcyroniaConnector.Storage
                               .GetCISList(CISStatus.INTRODUCED.ToString(), request.DateFrom, request.EmissionType);

                    if (res != null)
                    {
                        result.AddRange(res);
                    }
                }

                if (filter.Contains("Retired") && filter.GetBool("Retired"))
                {
                    var res = this.MarcyroniaConnector.Storage
                               .GetCISList(CISStatus.RETIRED.ToString(), request.DateFrom, request.EmissionType);

                    if (res != null)
                    {
                        result.AddRange(res);
                    }
                }

                // When no status flag produced any codes, EMITTED codes are queried as a fallback,
                // but only if DateFrom is later than one year before now.
                if (result.Count == 0)
                {
                    if (request.DateFrom > DateTime.Now.AddYears(-1))
                    {
                        var res = this.MarcyroniaConnector.Storage
                                   .GetCISList(CISStatus.EMITTED.ToString(), request.DateFrom, request.EmissionType);

                        if (res != null)
                        {
                            Log.Write($"Возвращаю {res.Count} записей");
                            result.AddRange(res);
                        }
                        else
                        {
                            Log.Write("Не найдено записей");
                        }
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                Log.Write("Ошибка получения данных из локального хранилища.", ex, LogType.Error);
                return new List<CISInfo>();
            }
        }

        /// <summary>
        /// Appends just-emitted codes whose CIS is non-empty and not already in result. Matching
        /// uses the CIS only, so a stored entry wins over a just-emitted one with the same CIS.
        /// </summary>
        private void AddJustEmittedToCISListResult(List<CISInfo> result, IList<CISInfo> justEmitted)
        {
            if (justEmitted is not null && justEmitted.Count >0)
            {
                HashSet<string> fullCISes = new();

                foreach (CISInfo info in result)
                {
                    fullCISes.Add(info.CIS);
                }

                foreach (CISInfo justEmittedInfo in justEmitted)
                {
                    if (!string.IsNullOrEmpty(justEmittedInfo.CIS) && !fullCISes.Contains(justEmittedInfo.CIS))
                    {
                        result.Add(justEmittedInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Flattens every emission pool status into CISInfo entries, one per emitted code. A null
        /// list gives an empty result.
        /// </summary>
        private IList<CISInfo> ConvertCISInfoFromSuzInfoList(IList<SUZPoolStatus> suzList)
        {
            var result = new List<CISInfo>();

            if (suzList is null)
            {
                return result;
            }

            foreach (var suz in suzList)
            {
                result.AddRange(this.ConvertSuzToCIS(suz));
            }

            return result;
        }

        private IList<CISInfo> ConvertSuzToCIS(SUZPoolStatus ps)
        {
            var result = new List<CISInfo>();

            if (ps == null)
            {
                return result;
            }

            // The stored order request supplies emission type, internal id, INN and package type.
            // When no request is found, those fields stay unset and the rest are still filled.
            var order = this.MarcyroniaConnector.Storage.GetCISRequest(ps.OrderId);

            if (ps.EmittedCodes != null)
                foreach (var item in ps.EmittedCodes)
                {
                    var cis = new CISInfo();
                    cis.ProductGroup = ps.ProductGroup;
                    cis.OrderId = ps.OrderId;
                    cis.OrderLineId = ps.OrderLineId;
                    cis.FullCIS = item;
                    cis.GTIN = ps.GTIN;

                    cis.Status = CISStatus.EMITTED;

                    // CIS holds the part that MarcyroniaHelper derives from the full code, while
                    // FullCIS keeps the code as emitted.
                    cis.CIS = MarcyroniaHelper.GetSgtinFromFullCis(item);
                    // EmissionDate is the UTC time of this conversion, not a time reported with
                    // the code.
                    cis.EmissionDate = DateTime.UtcNow;
                    cis.TNVedEaesGroup = ps.TNVED;

                    if (order != null)
                    {
                        // The enum value is ReleaseMethodType plus one, so a ReleaseMethodType of
                        // 0 becomes EmissionType value 1.
                        cis.EmissionType = (EmissionType)(order.ReleaseMethodType + 1);
                    }

                    if (order != null)
                    {
                        cis.InternalId = order.InternalId;
                    }

                    if (order != null)
                    {
                        cis.INN = order.INN;
                    }

                    if (order != null)
                    {
                        cis.PackageType = order.GetPackageType(ps.GTIN);
                    }

                    result.Add(cis);
                }
            return result;
        }
    }
}
