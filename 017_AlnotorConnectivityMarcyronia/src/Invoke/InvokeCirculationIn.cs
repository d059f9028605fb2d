/*
 * Plugs domestic-production circulation-in into the shared commissioning strategy. It supplies the
 * display name and the converter call that builds the document from the call's arguments.
 */
using Alnotor.Connectivity.Marcyronia.Strategies;
using Alnotor.Marcyronia.General.GeneralModel.Documents;
using Alnotor.Warehouse;

namespace Alnotor.Connectivity.Marcyronia.Invoke;

[InvokeMethod(Name = "ВвестиВОборот")]
internal class InvokeCirculationIn : InvokeCommissioningStrategy
{
    public override string MethodFullName => "Ввод в оборот. Производство РФ";

    protected override object CreateDocument(InvokeArgs args) 
        => MarcyroniaConnector.DocumentConverter.CreateCirculationIn(args);
}
