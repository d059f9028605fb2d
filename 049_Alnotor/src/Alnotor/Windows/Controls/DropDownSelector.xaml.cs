/*
 * A WPF Selector that adds a drop-down open flag, drop-down content and a template for that
 * content, all as dependency properties, and closes the drop-down whenever the selection changes.
 * After the template is applied, it looks up an element named "popup" and gives it any placement
 * target set earlier. Until then, the target is held in a field.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Alnotor.Windows.Controls
{
	/// <summary>
	/// Interaction logic for DropDownSelector.xaml
	/// </summary>
	public partial class DropDownSelector : Selector
	{
		#region IsDropDownOpen

		/// <summary>
		/// Defaults to false. Changes go through the static callback to the virtual instance
		/// method, so subclasses can react; the base method does nothing.
		/// </summary>
		public static DependencyProperty IsDropDownOpenProperty = DependencyProperty.Register("IsDropDownOpen", typeof(bool), typeof(DropDownSelector), new FrameworkPropertyMetadata(false, OnIsDropDownOpenChanged));
		public bool IsDropDownOpen
		{
			get { return (bool)GetValue(IsDropDownOpenProperty); }
			set { SetValue(IsDropDownOpenProperty, value); }
		}

		private static void OnIsDropDownOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) { (d as DropDownSelector).OnIsDropDownOpenChanged(e); }
		protected virtual void OnIsDropDownOpenChanged(DependencyPropertyChangedEventArgs e)
		{
		}

		#endregion
		#region DropDownContent

		public static DependencyProperty DropDownContentProperty = DependencyProperty.Register("DropDownContent", typeof(object), typeof(DropDownSelector), new FrameworkPropertyMetadata(null, OnDropDownContentChanged));
		public object DropDownContent
		{
			get { return GetValue(DropDownContentProperty); }
			set { SetValue(DropDownContentProperty, value); }
		}

		private static void OnDropDownContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) { (d as DropDownSelector).OnDropDownContentChanged(e); }
		protected virtual void OnDropDownContentChanged(DependencyPropertyChangedEventArgs e)
		{
			// Raised with empty args on every value change of DropDownContent, including when it
			// is set to null.
			if (DropDownContentChanged != null)
				DropDownContentChanged(this, EventArgs.Empty);
		}

		public event EventHandler DropDownContentChanged;

		#endregion
		#region DropDownContentTemplate
		public static DependencyProperty DropDownContentTemplateProperty = DependencyProperty.Register("DropDownContentTemplate", typeof(ControlTemplate), typeof(DropDownSelector), new FrameworkPropertyMetadata(null, OnDropDownContentTemplateChnaged));
		public ControlTemplate DropDownContentTemplate
		{
			get { return GetValue(DropDownContentTemplateProperty) as ControlTemplate; }
			set { SetValue(DropDownContentTemplateProperty, value); }
		}

		private static void OnDropDownContentTemplateChnaged(DependencyObject d, DependencyPropertyChangedEventArgs e) { (d as DropDownSelector).OnDropDownContentTemplateChnaged(e); }
		protected virtual void OnDropDownContentTemplateChnaged(DependencyPropertyChangedEventArgs e)
		{
		}

		#endregion

		public DropDownSelector()
		{
			this.InitializeComponent();
		}

		protected override void OnSelectionChanged(SelectionChangedEventArgs e)
		{
			// Closed before the base call raises SelectionChanged, so handlers already see
			// IsDropDownOpen as false.
			IsDropDownOpen = false;
			base.OnSelectionChanged(e);
		}

		/// <summary>
		/// Stays null until OnApplyTemplate runs, and stays null if the template has no element
		/// named "popup".
		/// </summary>
		private Popup popup = null;
		/// <summary>
		/// Holds a target set before the popup exists, so it can be handed to the popup once it is
		/// found.
		/// </summary>
		private UIElement placementTarget = null;

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// Casting null yields null, so a missing "popup" leaves the field null. An element of
			// another type makes the cast throw.
			popup = (Popup)this.Template.FindName("popup", this);
			if (popup != null && placementTarget != null)
				popup.PlacementTarget = placementTarget;
		}

		/// <summary>
		/// Reads and writes the popup's own PlacementTarget once the popup is found; before that,
		/// they use the stored field.
		/// </summary>
		public UIElement PopupPlacementTarget
		{
			get
			{
				if (popup == null)
					return placementTarget;
				return popup.PlacementTarget;
			}
			set
			{
				if (popup == null)
					placementTarget = value;
				else
					popup.PlacementTarget = value;
			}
		}
	}
}
