using System.Windows.Forms;
using Alnotor.CompactForms;

namespace Alnotor.CompactForms
{
	/// <summary>
	/// Расширенная версия PictureBox с поддержкой различных способов
	/// прикрепления к краям окна
	/// </summary>
	public class AdvPictureBox : PictureBox
	{
		/// <summary>
		/// Each picture box owns its own controller; it tracks this control's start position and
		/// size and moves it when the parent resizes.
		/// </summary>
		private AnchorController	ancController = new AnchorController();

		/// <summary>
		/// Конструктор расширенного PictureBox
		/// </summary>
		public AdvPictureBox()
		{
			// Setting Control subscribes to ParentChanged, so the anchor baseline is captured once
			// the box is placed into a container.
			ancController.Control = this;
		}
		/// <summary>
		/// Не перемещается при обработке выравнивания (растягивании) по горизонтальной оси?
		/// </summary>
		public bool AnchorLeft
		{ get { return ancController.Left; } set { ancController.Left = value; } }
		/// <summary>
		/// Перемещается вместе с правым краем при обработке выравнивания по горизонтальной оси?
		/// </summary>
		public bool AnchorRight
		{ get { return ancController.Right; } set { ancController.Right = value; } }
		/// <summary>
		/// Не перемещается при обработке выравнивания (растягивании) по вертикальной оси?
		/// </summary>
		public bool AnchorTop
		{ get { return ancController.Top; } set { ancController.Top = value; } }
		/// <summary>
		/// Перемещается вместе с нижним краем при обработке выравнивания по вертикальной оси?
		/// </summary>
		public bool AnchorBottom
		{ get { return ancController.Bottom; } set { ancController.Bottom = value; } }

		protected override void Dispose(bool disposing)
		{
			// Unhooks the controller from this control and its parent so the parent's Resize no
			// longer keeps the controller alive or moves a disposed control.
			ancController.Dispose();
			base.Dispose (disposing);
		}
	}
}
