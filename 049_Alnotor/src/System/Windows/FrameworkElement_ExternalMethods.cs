/*
 * Extension methods that search a WPF element tree and show an element in a dialog. FindParent
 * climbs the Parent and TemplatedParent links, FindChild descends through ContentControl content
 * and Panel children, and FindResource walks upward along the same Parent and TemplatedParent
 * route as FindParent, checking each element's own Resources. Each search is recursive and
 * depth-first and returns the first match, or null when nothing matches. The methods keep no state
 * between calls.
 */
using System.Windows.Controls;

namespace System.Windows
{
    public static class FrameworkElement_ExternalMethods
    {
        #region FindParent

        /// <summary>
        /// Picks the typed overload by the runtime type, so any other DependencyObject yields null
        /// without searching.
        /// </summary>
        public static TParent FindParent<TParent>(this DependencyObject element)
            where TParent : DependencyObject
        {
            if (element is FrameworkElement)
                return (element as FrameworkElement).FindParent<TParent>();
            if (element is FrameworkContentElement)
                return (element as FrameworkContentElement).FindParent<TParent>();
            return null;
        }

        public static TParent FindParent<TParent>(this FrameworkContentElement element)
            where TParent : DependencyObject
        {
            // A matching direct parent wins over a matching templated parent, and both are checked
            // before any deeper search.
            if (element.Parent is TParent)
                return element.Parent as TParent;

            if (element.TemplatedParent is TParent)
                return element.TemplatedParent as TParent;

            TParent result = null;
            // The entire logical parent chain is searched before the templated parent is tried, so
            // an ancestor found by Parent links takes priority over one reached through the
            // template.
            var parent = element.Parent as FrameworkElement;
            if (parent != null)
            {
                result = parent.FindParent<TParent>();
                if (result != null)
                    return result;
            }

            // A content element's parent may itself be a content element, so that chain is
            // followed here as well; the FrameworkElement overload follows only FrameworkElement
            // parents.
            var parentContent = element.Parent as FrameworkContentElement;
            if (parentContent != null)
            {
                result = parentContent.FindParent<TParent>();
                if (result != null)
                    return result;
            }

            // The templated parent is only searched further when it is a FrameworkElement.
            var tmplParent = element.TemplatedParent as FrameworkElement;
            if (tmplParent != null)
            {
                result = tmplParent.FindParent<TParent>();
                if (result != null)
                    return result;
            }

            return null;
        }

        /// <summary>
        /// Same order as the content-element overload, but without the content-element parent
        /// branch.
        /// </summary>
        public static TParent FindParent<TParent>(this FrameworkElement element)
            where TParent : DependencyObject
        {
            if (element.Parent is TParent)
                return element.Parent as TParent;

            if (element.TemplatedParent is TParent)
                return element.TemplatedParent as TParent;

            TParent result = null;
            var parent = element.Parent as FrameworkElement;
            if (parent != null)
            {
                result = parent.FindParent<TParent>();
                if (result != null)
                    return result;
            }

            var tmplParent = element.TemplatedParent as FrameworkElement;
            if (tmplParent != null)
            {
                result = tmplParent.FindParent<TParent>();
                if (result != null)
                    return result;
            }

            return null;
        }

        #endregion

        /// <summary>
        /// Only ContentControl content and Panel children are descended into; any other element
        /// type ends the search with null. Content that is not a FrameworkElement, such as a
        /// string, matches only if it is a TChild itself.
        /// </summary>
        public static TChild FindChild<TChild>(this FrameworkElement element)
            where TChild : class
        {
            if (element is ContentControl)
            {
                var content = (element as ContentControl).Content;

                if (content is TChild)
                    return content as TChild;

                var fChild = content as FrameworkElement;
                if (fChild != null)
                    return fChild.FindChild<TChild>();
            }
            else if (element is Panel)
            {
                var panel = element as Panel;

                // A child's whole subtree is searched before its next sibling, so the first match
                // in that order is returned.
                foreach (var item in panel.Children)
                {
                    if (item is TChild)
                        return item as TChild;

                    var fChild = item as FrameworkElement;
                    if (fChild == null)
                        continue;

                    var result = fChild.FindChild<TChild>();
                    if (result != null)
                        return result;
                }
            }

            return null;
        }

        public static TResource FindResource<TResource>(this FrameworkElement element, object key)
            where TResource : class
        {
            // A missing key and a value of another type both count as a miss, since the cast
            // yields null.
            var result = element.Resources[key] as TResource;
            if (result != null)
                return result;

            var parent = element.Parent as FrameworkElement;
            if (parent != null)
                result  = FindResource<TResource>(parent, key);
            if (result != null)
                return result;

            var tmplParent = element.TemplatedParent as FrameworkElement;
            if (tmplParent != null)
                result = FindResource<TResource>(tmplParent, key);
            if (result != null)
                return result;

            return null;
        }

        public static bool? ShowAsDialog(this FrameworkElement element, string title)
        {
            // The element becomes the dialog's content, and the call returns the dialog's result
            // once it is closed.
            return new Alnotor.Windows.Controls.DialogContainer()
                       {
                           Content = element,
                           Title = title
                       }.ShowDialog();
        }

    }
}
