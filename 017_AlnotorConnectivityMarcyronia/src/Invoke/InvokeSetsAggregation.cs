using Alnotor.Connectivity.Marcyronia.Strategies;
using Alnotor.Marcyronia.ISMP.ISMPModel.Documents;
using Alnotor.Warehouse;

namespace Alnotor.Connectivity.Marcyronia.Invoke
{
    /// <summary>
    /// V5. АС ПУОТ. ИШ - Документ "Формирование набора".
    /// Создание набора из нескольких первичных упаковок или адресов пространства хранения,
    /// размещение на новый координатный адрес пространства для хранения и добавление ее в состав уже имеющегося набора 
    /// (в качестве набора в документе указывается SSCC код имеющегося набора)
    /// </summary>
    [InvokeMethod(Name = "ФормированиеНабора")]
    public class InvokeSetsAggregation : InvokeDocumentCheckStrategy
    {
        /// <summary>
        /// Display name used by the shared document-check strategy; the build step below is the
        /// only behaviour specific to this command.
        /// </summary>
        public override string MethodFullName => "Формирование набора";

        /// <summary>
        /// Builds the set-formation document from the arguments; sending and status checks are
        /// handled by the base strategy.
        /// </summary>
        protected override object CreateDocument(InvokeArgs args)
        {
            return MarcyroniaConnector.DocumentConverter.CreateSetsAggregation(args);
        }
    }
}
