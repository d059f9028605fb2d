using Alnotor.Reporting;

namespace Alnotor.EasyWarehouse3
{
	/// <summary>
	/// Класс-контейнер для обьявлений всех шаблонов печатных форм xaml FlowDocuments, использующихся в данной конфигурации
	/// </summary>
	public static class DocumentXamlTemplates
	{
		public static FlowDocumentReportTemplateDescriptor InventoryItemLabel { get { return inventoryItemLabel; } }
		/// <summary>
		/// Returns a new array on every call, so a caller changing it never affects the stored
		/// descriptor.
		/// </summary>
		public static FlowDocumentReportTemplateDescriptor[] AllInventoryDocuments { get { return new FlowDocumentReportTemplateDescriptor[] { inventoryItemLabel }; } }

		#region Items documents

		private static FlowDocumentReportTemplateDescriptor inventoryItemLabel = new FlowDocumentReportTemplateDescriptor("DocumentXamlTemplates/InventoryItemLabel.xaml");

		#endregion
	}
}
