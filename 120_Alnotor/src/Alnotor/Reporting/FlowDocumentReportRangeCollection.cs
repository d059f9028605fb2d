using System.Collections.ObjectModel;

namespace Alnotor.Reporting
{
	/// <summary>
	/// Типизированная коллекция объектов назначения печати
	/// </summary>
	public class FlowDocumentReportRangeCollection : Collection<FlowDocumentReportRange>
	{
		FlowDocumentReportTemplate report;

		/// <summary>
		/// Конструктор по умолчанию
		/// </summary>
		/// <param name="report"></param>
		public FlowDocumentReportRangeCollection(FlowDocumentReportTemplate report)
		{
			this.report = report;
		}

		/// <summary>
		/// Внутренняя вставка объекта
		/// </summary>
		/// <param name="index"></param>
		/// <param name="item"></param>
		protected override void InsertItem(int index, FlowDocumentReportRange item)
		{
			// Each range is bound to the owning report before insertion, and unbound on removal.
			item.AcceptReport(report);
			base.InsertItem(index, item);
		}

		/// <summary>
		/// Внутреннее удаление объекта
		/// </summary>
		/// <param name="index"></param>
		protected override void RemoveItem(int index)
		{
			this[index].AcceptReport(null);
			base.RemoveItem(index);
		}

		/// <summary>
		/// Внутреннее освобождение ссылок
		/// </summary>
		protected override void ClearItems()
		{
			// Unlike RemoveItem, clearing leaves each range still bound to the report.
			base.ClearItems();
		}
	}
}
