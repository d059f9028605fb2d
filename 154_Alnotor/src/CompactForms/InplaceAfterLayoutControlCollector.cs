/*
 * Tracks the child views that are added to a markup view after layout, and the context behind each
 * one, so that values, focus and layout can be handled for all of them from one place. A parent is
 * registered through UpdateControl, which adds the views to it and pairs each view by position
 * with an entry of the parent markuper's ContextStorage. The same position pairing is used later
 * to save values. When the parent leaves the window, its children are detached from their
 * contexts, removed and disposed. Edit contexts call ForceNextFocus to move focus by tab index,
 * and they use the processing flag to mark a key or action in progress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Views;

namespace Alnotor.CompactForms
{
    public class InplaceAfterLayoutControlCollector
    {
        /// <summary>
        /// Created on first access to Instance and kept for the life of the process.
        /// </summary>
        private static InplaceAfterLayoutControlCollector _instance;

        public static InplaceAfterLayoutControlCollector Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new InplaceAfterLayoutControlCollector();
                return _instance;
            }
        }

        /// <summary>
        /// Maps each registered parent ViewGroup to the list of child views it was given, in the
        /// order they were paired with contexts.
        /// </summary>
        private Dictionary<View, IList<View>> _data = new Dictionary<View,IList<View>>();
        /// <summary>
        /// Maps each added child view to its context; RemoveChildsInt clears these entries before
        /// the views are disposed.
        /// </summary>
        private Dictionary<View, IInplaceControlContext> _controlToContext = new Dictionary<View, IInplaceControlContext>();
        /// <summary>
        /// Set by edit contexts when focus moves or a key or action is handled; read back through
        /// GetProcessingActionFlag.
        /// </summary>
        private bool _processingKeyOrActionFlag;

        private InplaceAfterLayoutControlCollector()
        { }

        /// <summary>
        /// Refreshes every registered child from its context, skipping children that have none;
        /// unlike the other bulk methods it takes no lock on _data.
        /// </summary>
        public void UpdateControlWithContexts()
        {
            foreach (var child in _data.Values)
            {
                foreach( var subChild in child )
                {
                    if (_controlToContext.ContainsKey(subChild))
                    {
                        _controlToContext[subChild].UpdateControlWithContext(new Control(subChild, false));
                    }
                }
            }
        }

        /// <summary>
        /// Moves focus to the next enabled, focusable child with a non-negative tab index, going in
        /// tab order and wrapping to the start; returns false if nothing changes or an exception is
        /// logged.
        /// </summary>
        public bool ForceNextFocus(View parentControl, View currentFocus)
        {
            var vp = parentControl as ViewGroup;
            if (vp == null)
                return false;

            try
            {
                lock(_data)
                { 
                    if (!_data.ContainsKey(vp))
                        return false;

                    var flist = new List<KeyValuePair<int, View>>();
                    // Each child must have an entry in _controlToContext, otherwise the indexer in
                    // EnumerateControlsInt throws and the catch below returns false.
                    EnumerateControlsInt(_data[vp], (ctrl, ctx) =>
                    {
                        if (ctx.IsEnabled)
                        { 
                            flist.Add(new KeyValuePair<int, View>(ctx.TabIndex, ctrl.View));
                        }
                    });

                    if (flist.Count == 0)
                        return false;

                    // Sorts ascending by tab index; for example keys 3, 1, 2 become 1, 2, 3.
                    flist.Sort((f1, f2) => (f1.Key < f2.Key) ? -1 : ((f1.Key > f2.Key) ? 1 : 0));
                    int fcp = GetCurrentFocusElementIndex(flist, currentFocus);

                    // The current view is the only candidate, so there is nowhere else to go.
                    if( ( fcp >= 0 ) && ( flist.Count == 1 ) )
                        return false;

                    int fcp_next = GetNextFocusElementIndex(flist, fcp, currentFocus);

                    if (fcp_next < 0)
                        return false;

                    View fce = flist[fcp_next].Value;
                    RequestFocusIfNeeded(fce);
                    return true;
                }
            }
            catch (Exception ex)
            {
                Log.Write("ForceNextFocus", ex);
                return false;
            }
        }

        public void ForceSaveFocusedControlValues()
        {
            EnumerateControls((ctrl, ctx) =>
            {
                if (ctrl.View.IsFocused)
                {
                    ctx.SaveControlContext(ctrl);
                }
            });
        }

        public void ForceUpdateControlValues(bool onlyFocused)
        {
            EnumerateControls((ctrl, ctx) =>
            {
                if (onlyFocused && !ctrl.View.IsFocused)
                    return;
                // The update is posted through FormStack.Invoke; it is skipped while the enclosing
                // FormControl, if any, has its layout locked.
                FormStack.Invoke(() =>
                {
                    var formControl = GetFormControlParent(ctrl.View);
                    if ((formControl == null) || (!formControl.IsLayoutLocked))
                        ctx.UpdateControlWithContext(ctrl);
                });
            });
        }

        /// <summary>
        /// Walks only visible parents that implement ITextMarkupViewBehavior and pairs the n-th
        /// context of the markuper's storage with the n-th stored child, the same order
        /// AddChildsInt used; this relies on the list having at least as many children as there are
        /// contexts.
        /// </summary>
        public void ForceSaveControlValues(bool onlyFocused)
        {
            lock (_data)
            {
                foreach (var parentChildren in _data)
                {
                    if (parentChildren.Key.Visibility != ViewStates.Visible)
                        continue;

                    var tmb = parentChildren.Key as ITextMarkupViewBehavior;
                    if (tmb == null)
                        continue;
                    var children = parentChildren.Value;

                    var ctxStorage = tmb.GetMarkuper().ContextStorage;
                    int curChild = 0;
                    foreach (var ctxForId in ctxStorage)
                    {
                        View ctrl = children[curChild++];
                        if (onlyFocused && !ctrl.IsFocused)
                            continue;
                        var ctrlWF = new Control(ctrl, false);
                        ctxForId.Value.SaveControlContext(ctrlWF);
                    }
                }
            }
        }

        /// <summary>
        /// Views that are not ViewGroups are never registered, so they are ignored here.
        /// </summary>
        public void RemoveControls(View parentControl)
        {
            var vp = parentControl as ViewGroup;
            if (vp == null)
                return;
            lock (_data)
            {
                RemoveChildsInt(vp);
            }
        }

        public void UpdateControl(View parentControl, IList<View> newViews)
        {
            var vp = parentControl as ViewGroup; 
            if (vp == null)
                return;

            lock (_data)
            {
                // Unsubscribing before subscribing keeps exactly one detach handler, however often
                // the parent is updated.
                vp.ViewDetachedFromWindow -= Vp_ViewDetachedFromWindow;
                vp.ViewDetachedFromWindow += Vp_ViewDetachedFromWindow;
                // The old children are detached and disposed before the new ones are added, so a
                // parent never keeps two sets.
                RemoveChildsInt(vp);
                AddChildsInt(vp, newViews);
            }
        }

        /// <summary>
        /// Applies the i-th context to the i-th stored child and stops at the shorter list; with
        /// visualPartOnly only the bounds are set, not the content.
        /// </summary>
        public void UpdateControlChilds(View parentControl, IList<IInplaceControlContext> ctxList, bool visualPartOnly)
        {
            var vp = parentControl as ViewGroup;
            if (vp == null)
                return;

            lock (_data)
            {
                if (!_data.ContainsKey(vp))
                    return;

                var children = _data[vp];

                for (int i = 0; i < children.Count; i++)
                {
                    if (ctxList.Count <= i)
                        return;

                    IInplaceControlContext ctx = ctxList[i];

                    Control child = new Control(children[i], false);
                    if (!visualPartOnly)
                        ctx.UpdateControlWithContext(child);
                    child.SetBounds(ctx.Bounds.Left, ctx.Bounds.Top, ctx.Bounds.Width, ctx.Bounds.Height);
                }
            }
        }

        /// <summary>
        /// Runs through FormStack.Invoke; focus is not requested while a ComboBox popup is open or
        /// when the view already has focus.
        /// </summary>
        private void RequestFocusIfNeeded(View view)
        {
            FormStack.Invoke(() =>
            {
                if (!view.IsFocused && !ComboBox.IsPopuped)
                    view.RequestFocus();
            });
        }

        /// <summary>
        /// Returns the previous value so that a caller can restore it.
        /// </summary>
        internal bool SetProcessingActionFlag(bool value)
        {
            bool prevFlagValue = _processingKeyOrActionFlag;
            _processingKeyOrActionFlag = value;
            return prevFlagValue;
        }

        internal bool GetProcessingActionFlag()
        {
            return _processingKeyOrActionFlag;
        }

        /// <summary>
        /// A view counts as focusable if it or any descendant is focusable, so a container that
        /// wraps an inner edit is accepted; the check recurses through all descendants.
        /// </summary>
        private bool IsFocusableView(View view)
        {
            if (view == null)
                return false;
            if (view.Focusable)
                return true;
            ViewGroup vp = view as ViewGroup;
            if (vp == null)
                return false;

            for (int i = 0; i < vp.ChildCount; i++)
            {
                if (IsFocusableView(vp.GetChildAt(i)))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// First searches forward from the current index, skipping the current view, then wraps and
        /// searches from the start. For keys 0, 1, 2 with focus on index 2, the first loop finds
        /// nothing and the second returns 0. When the current view is not in the list (index -1),
        /// the forward search starts at 0.
        /// </summary>
        private int GetNextFocusElementIndex(IList<KeyValuePair<int, View>> flist, int prevElementIndex, View currentFocusElement)
        {
            for (int i = prevElementIndex + 1; i < flist.Count; i++)
            {
                if( flist[i].Value == currentFocusElement )
                    continue;
                if (!IsFocusableView(flist[i].Value))
                    continue;
                if (!flist[i].Value.Enabled)
                    continue;
                if (flist[i].Key >= 0)
                    return i;
            }

            for (int i = 0; i < flist.Count; i++)
            {
                if (!IsFocusableView(flist[i].Value))
                    continue;
                if (!flist[i].Value.Enabled)
                    continue;
                if (flist[i].Key >= 0)
                    return i;
            }

            return -1;
        }

        private int GetCurrentFocusElementIndex(IList<KeyValuePair<int, View>> flist, View currentFocusElement)
        {
            for (int i = 0; i < flist.Count; i++)
            {
                if (flist[i].Value == currentFocusElement)
                    return i;
            }

            return -1;
        }

        private void EnumerateControls(Action<Control, IInplaceControlContext> act)
        {
            lock (_data)
            {
                foreach (KeyValuePair<View, IList<View>> vpForChilds in _data)
                {
                    EnumerateControlsInt(vpForChilds.Value, act);
                }
            }
        }

        /// <summary>
        /// Wraps each view in a new Control and passes it to the action together with its context.
        /// </summary>
        private void EnumerateControlsInt(IList<View> views, Action<Control, IInplaceControlContext> act)
        {
            foreach (View subView in views)
            {
                var icc = _controlToContext[subView];

                Control fc = new Control(subView, false);
                act(fc, icc);
            }
        }

        /// <summary>
        /// When the parent leaves the window, the handler unhooks itself, resets the markuper's
        /// after-layout controls and drops the parent's children.
        /// </summary>
        private void Vp_ViewDetachedFromWindow(object sender, View.ViewDetachedFromWindowEventArgs e)
        {
            (sender as View).ViewDetachedFromWindow -= Vp_ViewDetachedFromWindow;
            (sender as ITextMarkupViewBehavior)?.GetMarkuper()?.ResetAfterLayoutControls();
            RemoveControls(sender as View);
        }

        /// <summary>
        /// A null or empty list registers nothing. Otherwise the list is stored before the type
        /// check, then views are added up to whichever is shorter, the list or the context storage;
        /// for example, 3 views against 2 contexts adds 2.
        /// </summary>
        private void AddChildsInt(ViewGroup vp, IList<View> views)
        {
            if ((views == null) || (views.Count == 0))
                return;

            _data[vp] = views;

            var markupViewBehavior = vp as ITextMarkupViewBehavior;
            if( markupViewBehavior == null )
                throw new InvalidOperationException("AddChildsInt. Not supportted control type");

            int i = 0;
            foreach (var ctxInner in markupViewBehavior.GetMarkuper().ContextStorage)
            {
                if (i >= views.Count)
                    return;
                var control = views[i];

                vp.AddView(control);
                _controlToContext[control] = ctxInner.Value;

                i++;
            }
        }

        /// <summary>
        /// Contexts are detached first, while the children are still live views; then each child is
        /// removed from the parent and disposed, and the parent's entry is dropped.
        /// </summary>
        private void RemoveChildsInt(ViewGroup vp)
        {
            if (!_data.ContainsKey(vp))
                return;
            var children = _data[vp];

            if (_controlToContext.Count > 0)
            {
                for (int i = 0; i < children.Count; i++)
                {
                    var child = children[i];
                    if (_controlToContext.ContainsKey(child))
                    {
                        var ctx = _controlToContext[child];
                        _controlToContext.Remove(child);
                        ctx.DetachControlFromContext(new Control(child, false));
                    }
                }
            }

            for (int i = 0; i < children.Count; i++)
            {
                var child = children[i];
                vp.RemoveView(child);
                child.Dispose();
            }
            _data.Remove(vp);
        }

        /// <summary>
        /// Walks up the parent chain and returns the nearest FormControl, or null when it reaches a
        /// parent that is not a View.
        /// </summary>
        private FormControl GetFormControlParent(View view)
        {
            while (view != null)
            {
                if (view is FormControl)
                    return view as FormControl;
                view = view.Parent as View;
            }
            return null;
        }
    }
}
