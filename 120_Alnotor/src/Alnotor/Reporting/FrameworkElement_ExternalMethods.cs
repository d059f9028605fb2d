/*
 * Walks the WPF element tree by hand. FindParent climbs both the logical Parent and the
 * TemplatedParent, and FindChild descends into ContentControl content and Panel children.
 * FindResource looks up a keyed resource in each ancestor's own Resources. Each search is
 * recursive and depth-first, and returns the first match or null.
 */
using System.Windows;
using System.Windows.Controls;


namespace Alnotor.Reporting
{
  public static class FrameworkElement_ExternalMethods
  {
    /// <summary>
    /// Dispatches to the typed overload. A null element, or any DependencyObject that is neither a
    /// FrameworkElement nor a FrameworkContentElement, gives null.
    /// </summary>
    public static TParent FindParent<TParent>(this DependencyObject element)
      where TParent : DependencyObject
    {
      if (element is FrameworkElement)
        return FindParent<TParent>(element as FrameworkElement);

      if (element is FrameworkContentElement)
        return FindParent<TParent>(element as FrameworkContentElement);

      return null;
    }

    /// <summary>
    /// Both direct links are tested before any recursion. The search then climbs the whole logical
    /// parent chain, as element or content element, before it tries the templated parent, so a
    /// match high up the logical chain wins over one reachable through the templated parent.
    /// </summary>
    public static TParent FindParent<TParent>(this FrameworkContentElement element)
      where TParent : DependencyObject
    {
      if (element.Parent is TParent)
        return element.Parent as TParent;

      if (element.TemplatedParent is TParent)
        return element.TemplatedParent as TParent;

      TParent parent = default(TParent);

      FrameworkElement elementParentAsFrameworkElement = element.Parent as FrameworkElement;
      if (elementParentAsFrameworkElement != null)
      {
        parent = FindParent<TParent>(elementParentAsFrameworkElement);
        if (parent != null)
          return parent;
      }

      FrameworkContentElement elementParentAsFrameworkContentElement = element.Parent as FrameworkContentElement;
      if (elementParentAsFrameworkContentElement != null)
      {
        parent = FindParent<TParent>(elementParentAsFrameworkContentElement);
        if (parent != null)
          return parent;
      }

      FrameworkElement elementTemplatedParentAsFrameworkElement = element.TemplatedParent as FrameworkElement;
      if (elementTemplatedParentAsFrameworkElement != null)
      {
        parent = FindParent<TParent>(elementTemplatedParentAsFrameworkElement);
        if (parent != null)
          return parent;
      }

      return null;
    }

    /// <summary>
    /// Same search as the content-element overload, but a FrameworkElement's logical parent is only
    /// followed when it is itself a FrameworkElement.
    /// </summary>
    public static TParent FindParent<TParent>(this FrameworkElement element)
      where TParent : DependencyObject
    {
      if (element.Parent is TParent)
        return element.Parent as TParent;

      if (element.TemplatedParent is TParent)
        return element.TemplatedParent as TParent;

      TParent parent = default(TParent);

      FrameworkElement elementParentAsFrameworkElement = element.Parent as FrameworkElement;
      if (elementParentAsFrameworkElement != null)
      {
        parent = FindParent<TParent>(elementParentAsFrameworkElement);
        if (parent != null)
          return parent;
      }

      FrameworkElement elementTemplatedParentAsFrameworkElement = element.TemplatedParent as FrameworkElement;
      if (elementTemplatedParentAsFrameworkElement != null)
      {
        parent = FindParent<TParent>(elementTemplatedParentAsFrameworkElement);
        if (parent != null)
          return parent;
      }

      return null;
    }

    /// <summary>
    /// Only ContentControl content and Panel children are searched; any other element, such as a
    /// Decorator, ends the search with null. Panel children are tried in order, and each subtree is
    /// searched fully before the next sibling.
    /// </summary>
    public static TChild FindChild<TChild>(this FrameworkElement element)
      where TChild : DependencyObject
    {
      if (element is ContentControl)
      {
        object content = (element as ContentControl).Content;
        if (content is TChild)
          return content as TChild;

        if (content is FrameworkElement)
          return FindChild<TChild>(content as FrameworkElement);
      }
      else if (element is Panel)
      {
        foreach (UIElement childElement in (element as Panel).Children)
        {
          if (childElement is TChild)
            return childElement as TChild;

          if (childElement is FrameworkElement)
          {
            TChild child = FindChild<TChild>(childElement as FrameworkElement);
            if (child != null)
              return child;
          }
        }
      }

      return null;
    }

    /// <summary>
    /// Looks only in each element's local Resources, climbing Parent before TemplatedParent. A
    /// value stored under the key with another type counts as missing, and the climb continues.
    /// </summary>
    public static TResource FindResource<TResource>(this FrameworkElement element, object key)
      where TResource : class
    {
      TResource resource = element.Resources[key] as TResource;
      if (resource != null)
        return resource;

      FrameworkElement elementParentAsFrameworkElement = element.Parent as FrameworkElement;
      if (elementParentAsFrameworkElement != null)
      {
        resource = FindResource<TResource>(elementParentAsFrameworkElement, key);
        if (resource != null)
          return resource;
      }

      FrameworkElement elementTemplatedParentAsFrameworkElement = element.TemplatedParent as FrameworkElement;
      if (elementTemplatedParentAsFrameworkElement != null)
      {
        resource = FindResource<TResource>(elementTemplatedParentAsFrameworkElement, key);
        if (resource != null)
          return resource;
      }

      return null;
    }
  }

}
