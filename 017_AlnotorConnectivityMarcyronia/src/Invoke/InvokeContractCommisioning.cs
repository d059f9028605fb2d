/*
 * Commissioning under contract production: overrides only the readable method name and the
 * document builder, which delegates to the connector's document converter. The rest of the call
 * flow comes from InvokeCommissioningStrategy.
 */
using Alnotor.Connectivity.Marcyronia.Strategies;

namespace Alnotor.Connectivity.Marcyronia.Invoke
{
    [InvokeMethod(Name = "ВвестиВОборотКП")]
    public class InvokeContractCommisioning : InvokeCommissioningStrategy
    {
        public override string MethodFullName { get { return "Ввод в оборот. Контрактное производство"; } }

        protected override object CreateDocument(Warehouse.InvokeArgs args)
        {
            return MarcyroniaConnector.DocumentConverter.CreateContractCommisioning(args);
        }
    }
}
