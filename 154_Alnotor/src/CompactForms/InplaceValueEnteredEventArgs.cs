using System.Windows.Forms;

namespace Alnotor.CompactForms
{
	/// <summary>
	/// Carries the context whose value was entered and the one to activate next; Handled lets a
	/// subscriber suppress the default handling.
	/// </summary>
	public class InplaceValueEnteredEventArgs
	{
		private IInplaceControlContext _valueContext;
		private IInplaceControlContext _activatingContext;
		private bool _handled;

		/// <summary>
		/// Редактирующий контроллер, чье значение изменилось
		/// </summary>
		public IInplaceControlContext ValueContext
		{
			get { return _valueContext; }
			set { _valueContext = value; }
		}
		/// <summary>
		/// Редактирующий контроллер, который будет активирован следующим
		/// </summary>
		public IInplaceControlContext ActivatingContext
		{
			get { return _activatingContext; }
			set { _activatingContext = value; }
		}
		/// <summary>
		/// Обработано ли событие, или последующая реализация по умолчанию должна быть обработана
		/// </summary>
		public bool Handled
		{
			get { return _handled; }
			set { _handled = value; }
		}
	}
}
