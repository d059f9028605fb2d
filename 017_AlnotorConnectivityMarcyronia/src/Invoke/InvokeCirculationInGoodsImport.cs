/*
 * Plugs circulation-in of goods produced outside ЕАЭС into the shared commissioning strategy. It
 * supplies the display name and the converter call that builds the document from the call's
 * arguments.
 */
using Alnotor.Connectivity.Marcyronia.Strategies;
using Alnotor.Marcyronia.General.GeneralModel.Documents;
using Alnotor.Warehouse;

namespace Alnotor.Connectivity.Marcyronia.Invoke;

[InvokeMethod(Name = "ВвестиВОборотПроизводствоВнеЕАЭС")]
internal class InvokeCirculationInGoodsImport : InvokeCommissioningStrategy
{
    public override string MethodFullName => "Ввод в оборот. Производство вне ЕАЭС";

    protected override object CreateDocument(InvokeArgs args) 
        => MarcyroniaConnector.DocumentConverter.CreateCirculationInGoodsImport(args);
}
