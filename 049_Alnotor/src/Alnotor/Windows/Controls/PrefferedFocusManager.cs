using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Controls;

namespace Alnotor.Windows.Controls
{
	/// <summary>
	/// <see cref="PrefferedFocusManager"/> implements a simple way to handle focus for user interface
	/// </summary>
	/// <remarks>
	/// <p>
	///		Simple using: 
	///		1.	Set to <see cref="PrefferedFocusManager.IsFocusSelectorProperty"/> attached property <c>true</c>
	///			for element in user interface, that should have keyboard focus when element recive focus. 
	///	</p>
	/// <p>
	/// 		2.	Set to <see cref="PrefferedFocusManager.PrefferedFocusElementProperty"/> attached property link
	///			to prefered control that should have focus. If you not define <see cref="PrefferedFocusManager.PrefferedFocusElementProperty"/>
	///			attached proerty, <see cref="PrefferedFocusManager"/> finds first child with <see cref="PrefferedFocusManager.IsPrefferedFocusProperty"/> 
	///			attaqched property set to <c>true</c>
	///	</p>
	///	<p>
	///			3.	(Optionaly) For control, that should have focus add <see cref="PrefferedFocusManager.IsPrefferedFocusProperty"/> 
	///			attached property with value <c>true</c>.
	///	</p>
	/// </remarks>
	public static class PrefferedFocusManager
	{
		/// <summary>
		/// Dependency property to handle <see cref="PrefferedFocusManager.GetIsPrefferedFocus"/> value
		/// </summary>
		public static DependencyProperty IsPrefferedFocusProperty = DependencyProperty.RegisterAttached("IsPrefferedFocus", typeof(bool),
			typeof(PrefferedFocusManager), new PropertyMetadata(false));
		/// <summary>
		/// Control define to have focus, when container got focus
		/// </summary>
		public static DependencyProperty IsFocusSelectorProperty = DependencyProperty.RegisterAttached("IsFocusSelector", typeof(bool),
			typeof(PrefferedFocusManager), new PropertyMetadata(false, OnIsFocusSelectorChanged));
		/// <summary>
		/// Dependency property to keep the element that should get focus when the focus selector got focus
		/// </summary>
		public static DependencyProperty PrefferedFocusElementProperty = DependencyProperty.RegisterAttached("PrefferedFocusElement", typeof(IInputElement),
			typeof(PrefferedFocusManager), new PropertyMetadata(null));

		/// <summary>
		/// Return value of attached <see cref="PrefferedFocusManager.IsPrefferedFocusProperty"/> dependency property
		/// </summary>
		/// <param name="element">Element to change property</param>
		/// <exception cref="System.ArgumentNullException" />
		public static bool GetIsPrefferedFocus(DependencyObject element)
		{
			if (element == null) { throw new ArgumentNullException("element"); }
			return (bool)element.GetValue(IsPrefferedFocusProperty);
		}

		/// <summary>
		/// Set to <c>true</c> to make <paramref name="element"/> element preffered for focus 
		/// </summary>
		/// <param name="element">Element to set preffered focus</param>
		/// <param name="isPrefferedFocus">Is specified control preffered for focus</param>
		/// <exception cref="System.ArgumentNullException" />
		public static void SetIsPrefferedFocus(DependencyObject element, bool isPrefferedFocus)
		{
			if (element == null) { throw new ArgumentNullException("element"); }
			element.SetValue(IsPrefferedFocusProperty, isPrefferedFocus);
		}

		/// <summary>
		/// Get value of <see cref="PrefferedFocusManager.IsFocusSelectorProperty"/> property
		/// </summary>
		/// <param name="element">Element to get property</param>
		/// <returns>Return <c>true</c> if element controls focus</returns>
		/// <exception cref="System.ArgumentNullException" />
		public static bool GetIsFocusSelector(DependencyObject element)
		{
			if (element == null) { throw new ArgumentNullException("element"); }
			return (bool)element.GetValue(IsFocusSelectorProperty);
		}

		/// <summary>
		/// Set <c>true</c> on <paramref name="element"/> element to fount it focus ensure
		/// </summary>
		/// <param name="element">Element to set</param>
		/// <param name="isFocusSelector">Is element will ensure focus for that elemnt</param>
		/// <exception cref="System.ArgumentNullException" />
		public static void SetIsFocusSelector(DependencyObject element, bool isFocusSelector)
		{
			if (element == null) { throw new ArgumentNullException("element"); }
			element.SetValue(IsFocusSelectorProperty, isFocusSelector);
		}

		/// <summary>
		/// Get application definned preffered focus element
		/// </summary>
		/// <param name="element">Element to find focus in childs</param>
		/// <returns>Returns a preffered focus element</returns>
		public static IInputElement GetPrefferedElement(IInputElement element)
		{
			// Returns null for elements that are not DependencyObjects, such as
			// ContentElement-free input elements, so callers must handle a missing target.
			DependencyObject doelm = element as DependencyObject;
			if (doelm == null) 
				return null;

			// An explicitly stored element wins over the tree search; the lost-focus handler
			// writes the last focused child here, so focus returns to where the user left.
			IInputElement fe = doelm.GetValue(PrefferedFocusElementProperty) as IInputElement;
			if (fe != null)
				return fe;

			// Depth first, each child before its own children, so the first marked element in
			// document order is chosen; null when none is marked.
			return EnumerateVisualTree(doelm).Where(vc => vc != null && GetIsPrefferedFocus(vc as DependencyObject)).FirstOrDefault();
		}

		/// <summary>
		/// Set focustes user preffered element
		/// </summary>
		/// <param name="fe">First element to search preffered</param>
		/// <returns>Is it was preffered focus element</returns>
		public static bool FocusPrefferedElement(IInputElement fe)
		{
			// Forcing layout builds the visual tree first, otherwise a selector focused before its
			// template is applied has no children to search.
			UIElement uielm = (fe as UIElement);
			if (uielm != null)
				uielm.UpdateLayout();

			// In part of elemens, it can happend when specified win focus selector got focus 
			// before comming it's layout loaded

			IInputElement pfe = GetPrefferedElement(fe);
			if (pfe == null)
			{
				// Content of a ContentControl is not always reachable through the visual tree yet,
				// so the content itself is searched as a fallback.
				ContentControl cc = fe as ContentControl;
				if (cc != null && cc.Content is IInputElement)
					pfe = GetPrefferedElement(cc.Content as IInputElement);
			}
			if (pfe == null)
				return false;

			FrameworkElement felem = (pfe as FrameworkElement);
			// Non-FrameworkElement targets cannot report loading, so they are focused at once.
			if (felem == null || felem.IsLoaded)
				return pfe.Focus();

			// Delay focus while preffered not loaded
			RoutedEventHandler deferredFocus = null;
			// The handler removes itself before focusing so it runs once even if Loaded fires
			// again after a reparent.
			deferredFocus = (s, a) =>
			{
				felem.Loaded -= deferredFocus;
				felem.Focus();
			};

			felem.Loaded += deferredFocus;
			// Returns true though focus has not happened yet; the caller only learns that a target
			// was found.
			return true;
		}

		/// <summary>
		/// Handles focus selector element focus state
		/// </summary>
		/// <param name="element">Element to add focus handles</param>
		/// <param name="e">Parameters of changes</param>
		private static void OnIsFocusSelectorChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
		{
			IInputElement ii = element as IInputElement;
			if (ii != null)
			{
				// Handlers are detached with new delegate instances; this works because delegate
				// removal compares target method, not instance.
				if ((bool)e.NewValue)
				{
					ii.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(ii_GotKeyboardFocus);
					ii.LostKeyboardFocus += new KeyboardFocusChangedEventHandler(ii_PreviewLostKeyboardFocus);
				}
				else
				{
					ii.GotKeyboardFocus -= new KeyboardFocusChangedEventHandler(ii_GotKeyboardFocus);
					ii.LostKeyboardFocus -= new KeyboardFocusChangedEventHandler(ii_PreviewLostKeyboardFocus);
				}
			}
		}

		/// <summary>
		/// Preffered controller got focus, set focus to preffered element
		/// </summary>
		private static void ii_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
		{
			FrameworkElement fe = (sender as FrameworkElement);
			// When focus arrives on a child rather than the selector itself and a remembered
			// element exists, focus is left where it landed.
			if (e.NewFocus != sender && fe.GetValue(PrefferedFocusElementProperty) != null)
				return;
			
			// Deferring until Loaded avoids searching a tree that is not built yet.
			if (fe.IsLoaded)
				FocusPrefferedElement(sender as IInputElement);
			else
			{
				RoutedEventHandler deferredFocus = null;
				deferredFocus = (s, a) =>
				{
					fe.Loaded -= deferredFocus;
					FocusPrefferedElement(fe);
				};

				fe.Loaded += deferredFocus;
			}
		}

		/// <summary>
		/// User focus leaves preffered controller, remember preffered element
		/// </summary>
		private static void ii_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
		{
			DependencyObject elm = (sender as DependencyObject);
			// Stores whatever had focus last inside the selector, so the next time the selector
			// gains focus it restores that element.
			elm.SetValue(PrefferedFocusElementProperty, e.OldFocus);
		}

		/// <summary>
		/// Enumerate Visual Tree descendants depth first, each child before its own children.
		/// </summary>
		/// <param name="start">Visul tree element</param>
		private static IEnumerable<IInputElement> EnumerateVisualTree(DependencyObject start)
		{
			int childs = VisualTreeHelper.GetChildrenCount(start);
			for (int i = 0; i < childs; i++)
			{
				IInputElement child = VisualTreeHelper.GetChild(start, i) as IInputElement;
				// Non-input visuals are skipped together with their whole subtree, so marked
				// elements under them are never found.
				if (child == null)
					continue;

				yield return child;
				foreach (var gchild in EnumerateVisualTree(child as DependencyObject))
					yield return gchild;
			}
		}
	}
}
