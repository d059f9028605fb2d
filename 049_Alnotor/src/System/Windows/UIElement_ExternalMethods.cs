using System.Windows.Controls;

namespace System.Windows
{
	/// <summary>
	/// Этот класс дополняет UIElement методом FindUid
	/// </summary>
	public static class UIElement_ExternalMethods
	{
		/// <summary>
		/// Находит элемент в визуальном дереве по его Uid.
		/// </summary>
		/// <param name="element">Стартовый элемент, с которого будет сделан поиск (должен быть предком искомого элемента)</param>
		/// <param name="uid">Uid искомого элемента</param>
		/// <returns>Найденный элемент или null.</returns>
		public static UIElement FindUid(this UIElement element, string uid)
		{
			// Depth-first, pre-order: the element itself is tested before any descendant, so the
			// first match in child order wins.
			if (element.Uid == uid)
				return element;
			UIElement result;
			// искать в дочерних элементах панели
			var panel = element as Panel;
			// A Panel is searched only through its Children and the method returns here, so a
			// Panel subclass that is also reached another way is never searched as a
			// ContentControl or ItemsControl.
			if (panel != null)
			{
				foreach (UIElement child in panel.Children)
				{
					result = child.FindUid(uid);
					if (result != null) return result;
				}
				return null;
			}
			// искать в контенте
			var contentControl = element as ContentControl;
			if (contentControl != null)
			{
				// Content that is not a UIElement, such as a plain data object, ends the search in
				// this branch with null.
				var contentElement = contentControl.Content as UIElement;
				if (contentElement != null)
				{
					result = contentElement.FindUid(uid);
					if (result != null) return result;
				}
				return null;
			}
			// искать в айтемах
			var itemsControl = element as ItemsControl;
			if (itemsControl != null)
			{
				foreach (var item in itemsControl.Items)
				{
					// Only items that are themselves UIElements are searched; generated containers
					// for data items are not reached.
					var uiElement = item as UIElement;
					if (uiElement == null)
						continue; // пропустить этот item (он может быть не типизирированный)
					result = uiElement.FindUid(uid);
					if (result != null) return result;
				}
			}

			return null;
		}
	}
}
