/*
 * Checks a batch of marking codes against the service and sorts them by status into result
 * collections. The code list comes from the converter and the status lookup from the service.
 * CISInfoCollection pairs each answer with the caller's CISES rows, so every group is returned as
 * rows. Permanently discarded, temporarily discarded and outcome codes are merged into one
 * written-off collection, and a summary with per-group counts is logged.
 */
using Alnotor.Connectivity.Invoke.Exceptions;
using Alnotor.Connectivity.Marcyronia;
using Alnotor.Connectivity.Marcyronia.Model;
using Alnotor.Marcyronia.General.GeneralModel.Documents.DocumentBody;
using Alnotor.Warehouse;
using Alnotor.Marcyronia.Domain;
using Alnotor.Marcyronia.ISMP.ISMPModel;
using Alnotor.Connectivity.Marcyronia.Commands.Models;
using Alnotor.Connectivity.Marcyronia.Commands;

namespace Alnotor.Connectivity.Marcyronia.Invoke;

[InvokeMethod(Name = "ПроверитьМарки")]
internal class InvokeCheckCIS : InvokeCommon
{
    [InvokeProperty(Name = "ErrorCollection", Required = false, PropertyType = InvokePropertyType.Result, Discription = "Коллекция не найденных марок")]
    public RowCollection ErrorCollection { get; set; }

    [InvokeProperty(Name = "EmittedCollection", Required = false, PropertyType = InvokePropertyType.Result, Discription = "Коллекция эмитированных марок")]
    public RowCollection EmittedCollection { get; set; }

    [InvokeProperty(Name = "AppledCollection", Required = false, PropertyType = InvokePropertyType.Result, Discription = "Коллекция нанесенных марок")]
    public RowCollection AppledCollection { get; set; }

    [InvokeProperty(Name = "IntroducedCollection", Required = false, PropertyType = InvokePropertyType.Result, Discription = "Коллекция уже введенных в оборот марок")]
    public RowCollection IntroducedCollection { get; set; }

    [InvokeProperty(Name = "WrittenOffCollection", Required = false, PropertyType = InvokePropertyType.Result, Discription = "Коллекция списанных марок")]
    public RowCollection WrittenOffCollection { get; set; }

    protected override void InvokeInternal(InvokeArgs args)
    {
        LogHelper.WriteInformation("Обработка запроса на проверку марок");

        // The CISES rows are handed to CISInfoCollection together with the lookup result. If the
        // argument is missing or is not a RowCollection, the cast yields null.
        var cisRows = args["CISES"] as RowCollection;
        var cises = MarcyroniaConnector.DocumentConverter.GetCises(args);
        // GetCisInfo is called once for the whole list, so a failure of that call aborts the
        // method before any result property is set.
        var list = CISInfoCollection.Create(MarcyroniaConnector.Service.GetCisInfo(cises), cisRows);

        // Each group is filtered from the same combined list. FindByStatusRows may return null,
        // which is why the written-off groups are null-checked and the counts below fall back to
        // zero.
        ErrorCollection      = list.FindByStatusRows(CISStatus.Error);
        EmittedCollection    = list.FindByStatusRows(CISStatus.Emitted);
        AppledCollection     = list.FindByStatusRows(CISStatus.Applied);
        IntroducedCollection = list.FindByStatusRows(CISStatus.Introduced);
        var permanently      = list.FindByStatusRows(CISStatus.DiscardedPermanently);
        var temporary        = list.FindByStatusRows(CISStatus.DiscardedTemporarily);
        var outcome          = list.FindByStatusRows(CISStatus.Outcome);

        // WrittenOffCollection is always a fresh collection, so callers get a non-null value here.
        // It is empty when none of the three discarded or outcome groups has rows.
        WrittenOffCollection = new RowCollection();
        if (permanently != null)
        {
            WrittenOffCollection.AddRange(permanently);
        }
        if (temporary != null)
        {
            WrittenOffCollection.AddRange(temporary);
        }
        if (outcome != null)
        {
            WrittenOffCollection.AddRange(outcome);
        }

        // A collection that FindByStatusRows returned as null is counted as zero; Всего is the
        // number of requested codes, which may differ from the sum of the groups.
        LogHelper.WriteInformation(
            $"Обработан запрос на проверку марок. " +
            $"Эмитировано: {EmittedCollection?.Count ?? 0}. " +
            $"Нанесено: {AppledCollection?.Count ?? 0}. " +
            $"В обороте: {IntroducedCollection?.Count ?? 0}. " +
            $"Списано: {WrittenOffCollection.Count}. " +
            $"Не идентифицировано: {ErrorCollection?.Count ?? 0}. " +
            $"Всего: {cises.Count}.");
    }
}
