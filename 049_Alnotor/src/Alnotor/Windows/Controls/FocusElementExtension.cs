/*
 * A markup extension that resolves ElementName to an input element, searching the target's name
 * scope first and then its control template. If the target is already loaded, the element is
 * returned at once as the property value. Otherwise null is returned, and a one-time Loaded
 * handler later resolves the element. That handler either focuses the element, when the target
 * property is FocusManager.FocusedElement, or writes it into the property as a dependency property
 * or by reflection.
 */
using System;
using System.Windows;
using System.Windows.Markup;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Alnotor.Windows.Controls
{
    /// <summary>
    /// Markup extension to focus a named element or set the target property to it.
    /// </summary>
    public class FocusElementExtension : MarkupExtension
    {
        /// <summary>
        /// Name looked up with FindName; it is set from markup through ElementName.
        /// </summary>
        private string elementName;

        public FocusElementExtension() { }
        public string ElementName
        {
            get { return elementName; }
            set { elementName = value; }
        }

        /// <summary>
        /// Returns null in design mode, when no IProvideValueTarget service exists, when the target
        /// is not a FrameworkElement, or when resolution is deferred to Loaded.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // If we're in design mode, then just exit. otherwise this would cause an exception
            if ((bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue)
                return null;

            IProvideValueTarget provideValueTarget = serviceProvider.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;
            if (provideValueTarget != null)
            {
                FrameworkElement targetObject = provideValueTarget.TargetObject as FrameworkElement;
                object targetProperty = provideValueTarget.TargetProperty;

                if (targetObject != null) // instead of using Dispatcher.BeginInvoke, handle the Loaded event
                {
                    if (!targetObject.IsLoaded)
                    {
                        // Declared before it is assigned so the lambda can refer to itself and
                        // unsubscribe.
                        RoutedEventHandler deferredFocusHookup = null;
                        deferredFocusHookup = (sender, args) =>
                        {
                            // It's the first time the Loaded event of target button has fired.
                            // remove this handler, since the extension should only fire once!
                            targetObject.Loaded -= deferredFocusHookup;

                            // only do something if the IsVisibile is set to true.
                            if (!targetObject.IsVisible)
                                return;                            

                            IInputElement focusElement = targetObject.FindName(ElementName) as IInputElement;
                            if (focusElement == null && targetObject is Control)
                            {
                                // Fallback for elements that are defined inside the control's
                                // template rather than in its name scope.
                                focusElement = (targetObject as Control).Template.FindName(ElementName, targetObject) as IInputElement;
                            }

                            if (targetProperty is DependencyProperty)
                            {
                                // When no element was found, even FocusedElement takes the else
                                // branch and is set to null.
                                if (focusElement != null && (DependencyProperty)targetProperty == FocusManager.FocusedElementProperty)
                                {                                    
                                    focusElement.Focus();                                    
                                }
                                else
                                {
                                    // Overwrites the null value that ProvideValue returned earlier
                                    // for this property.
                                    targetObject.SetValue((DependencyProperty)targetProperty, focusElement);
                                }
                            }
                            else if (targetProperty is PropertyInfo)
                            {
                                PropertyInfo targetPropertyInfo = (PropertyInfo)targetProperty;
                                // Sets a plain CLR property by reflection; the null argument means
                                // the property is not indexed.
                                targetPropertyInfo.SetValue(targetObject, focusElement, null);
                            }
                        };

                        targetObject.Loaded += deferredFocusHookup;
                    }
                    else
                    {
                        IInputElement focusElement = targetObject.FindName(ElementName) as IInputElement;
                        if (focusElement == null && targetObject is Control)
                        {
                            focusElement = (targetObject as Control).Template.FindName(ElementName, targetObject) as IInputElement;
                        }
                        // On an already-loaded target, no Focus call is made; the element is only
                        // returned as the property value.
                        return focusElement;
                    }
                    return null;

                }
            }
            return null;
        }
    }
}
