using Alnotor.Printing;
using Alnotor.Warehouse.Compact.Core.Printing;
namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Класс для отображения FilePrinter в Desktop Client
    /// </summary>
    public class FilePrinterView
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="source">printer pattern</param>
        public FilePrinterView(FilePrinter source)
        {
            this.Name = source.Name;
            this.Url = source.Url;
            this.PrinterModel = source.PrinterModel;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public FilePrinterView()
        {
        }

        /// <summary>
        /// Имя принтера
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Url
        /// </summary>
        public string Url { get; set; }
        /// <summary>
        /// IP
        /// </summary>
        public string IP { get; set; }
        /// <summary>
        /// To String
        /// </summary>
        /// <returns>Строка с url принтера</returns>
        public override string ToString()
        {
            return this.Url;
        }
        /// <summary>
        /// Модель принтера
        /// </summary>
        public string PrinterModel{ get; set; }
    }
}
