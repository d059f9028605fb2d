/*
 * Base container built on RelativeLayout that adds Text, Visible, Resize and GotFocus members and
 * an optional collapse of vertical margins. When MarginCollpaseEnabled is set, each OnMeasure
 * first lets RelativeLayout measure. It then collects the visible children from the
 * Alnotor.CompactForms namespace and orders them with top-aligned Labels first and bottom-aligned
 * Labels last. Views that measured to zero height get a top margin of 0. Each child's declared
 * margin is kept in its Tag so a later pass can restore it.
 */
using System;
using Android.Widget;
using Android.Graphics;
using Android.Util;
using Android.Content;
using Android.Runtime;
using Android.Views;
using System.Collections.Generic;
using Java.Lang;
using Java.IO;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// Базовый класс для контейнерных контролов (BaseView и производные).
    /// </summary>
    public class BaseView : RelativeLayout
    {
        /// <summary>
        /// Set at the start of Dispose, before base disposal runs, and never cleared.
        /// </summary>
        bool _disposed = false;
        /// <summary>
        /// Событие получения фокуса данным контролом.
        /// </summary>
        public event EventHandler GotFocus;
        /// <summary>
        /// Событие изменения размера контрола.
        /// </summary>
        public new event EventHandler Resize;

        public BaseView(Context context, int style)
            : base(context, null, style)
        {
            Initialize();
        }

        public BaseView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Initialize();
        }

        public BaseView(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
            Initialize();
        }

        public BaseView(Context context, IAttributeSet attrs, int defStyle, int defStyleRes)
            : base(context, attrs, defStyle, defStyleRes)
        {
            Initialize();
        }

        public BaseView(IntPtr handle, JniHandleOwnership owner)
            : base(handle, owner)
        {
            Initialize();
        }

        public BaseView(Context context)
            : base(context)
        {
            Initialize();
        }

        public bool IsDisposed => _disposed;

        protected override void Dispose(bool disposing)
        {
            _disposed = true;
            base.Dispose(disposing);
        }

        string _text = "";

        /// <summary>
        /// A child takes part in margin collapsing only if it is non-null, not Gone and its runtime
        /// type lies in the Alnotor.CompactForms namespace, so plain Android widgets keep their
        /// margins.
        /// </summary>
        protected static bool IsCollapsableAnalyzeView(View view)
        {
            if (view == null)
                return false;
            if (view.Visibility == ViewStates.Gone)
                return false;

            return view.GetType().FullName.StartsWith("Alnotor.CompactForms");
        }

        protected virtual List<View> GetCollapsableControlViews()
        {
            List<View> views = new List<View>();
            for (int i = 0; i < this.ChildCount; i++)
            {
                View child = this.GetChildAt(i);
                if (IsCollapsableAnalyzeView(child))
                    views.Add(child);
            }
            return views;
        }

        /// <summary>
        /// RelativeLayout keeps rules in an array indexed by the rule value, where 0 means the rule
        /// is not set; a missing array or an index past its end counts as not set.
        /// </summary>
        private bool IsContainsLayoutParamRule(RelativeLayout.LayoutParams lp, LayoutRules rule)
        {
            int[] calculaterules = lp.GetRules();
            if (calculaterules == null || calculaterules.Length == 0)
                return false;
            if ((int)rule >= calculaterules.Length)
                return false;
            return calculaterules[(int)rule] != 0;
        }

        /// <summary>
        /// Four passes: Labels aligned to the parent top, then every non-Label in child order, then
        /// Labels without AlignParentBottom, then Labels with AlignParentBottom. A Label whose
        /// LayoutParameters are not RelativeLayout.LayoutParams falls into none of the passes.
        /// </summary>
        private List<View> SortCollapsableViews(List<View> views)
        {
            List<View> sortedViews = new List<View>();
            foreach (View v in views)
            {
                if (v is Label)
                {
                    RelativeLayout.LayoutParams lp = v.LayoutParameters as RelativeLayout.LayoutParams;
                    if (lp != null && IsContainsLayoutParamRule(lp, LayoutRules.AlignParentTop))
                        sortedViews.Add(v);
                }
            }
            foreach (View v in views)
            {
                if (!(v is Label))
                    sortedViews.Add(v);
            }
            foreach (View v in views)
            {
                if (v is Label)
                {
                    RelativeLayout.LayoutParams lp = v.LayoutParameters as RelativeLayout.LayoutParams;
                    if (lp != null && !IsContainsLayoutParamRule(lp, LayoutRules.AlignParentBottom))
                        sortedViews.Add(v);
                }
            }
            foreach (View v in views)
            {
                if (v is Label)
                {
                    RelativeLayout.LayoutParams lp = v.LayoutParameters as RelativeLayout.LayoutParams;
                    if (lp != null && IsContainsLayoutParamRule(lp, LayoutRules.AlignParentBottom))
                        sortedViews.Add(v);
                }
            }
            return sortedViews;
        }


        /// <summary>
        /// Sets each top margin to either its saved original or 0. Example: a view with declared
        /// margin 10 and MeasuredHeight 0 gets 0, and once it measures 20 pixels it gets 10 back. A
        /// ListBox instead keeps its margin only if some earlier view in the sorted order measured
        /// above zero.
        /// </summary>
        private void SetInFactTopMargins()
        {
            List<View> views = SortCollapsableViews(GetCollapsableControlViews());
            bool measured = false;
            for (int i = 0; i < views.Count; i++)
            {
                View child = views[i];
                ViewGroup.MarginLayoutParams mlp = child.LayoutParameters as ViewGroup.MarginLayoutParams;
                if (mlp == null)
                {
                    // Views without margin parameters are left unchanged but still count as
                    // measured content for a later ListBox.
                    measured |= child.MeasuredHeight > 0;
                    continue;
                }

                // The declared margin is saved on the first pass because later passes overwrite
                // mlp.TopMargin; a Tag of any other type is replaced by the saved value.
                Java.Lang.Integer topMargin = child.Tag as Java.Lang.Integer;
                if (topMargin == null)
                {
                    topMargin = new Java.Lang.Integer(mlp.TopMargin);
                    child.Tag = topMargin;
                }

                int actualMargin = 0;
                if (child is ListBox)
                {
                    if (measured)
                        actualMargin = topMargin.IntValue();
                }
                else
                {
                    if (child.MeasuredHeight > 0)
                        actualMargin = topMargin.IntValue();
                }

                measured |= child.MeasuredHeight > 0;
                mlp.TopMargin = actualMargin;
            }
        }

        /// <summary>
        /// Включение коллапса для вертикальных отступов контролов.
        /// </summary>
        public bool MarginCollpaseEnabled { get; set; }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            // Runs after the base measure, so MeasuredHeight comes from this pass; margins set
            // here are used by the next measure pass.
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            if (MarginCollpaseEnabled)
                SetInFactTopMargins();
        }

        /// <summary>
        /// Called from every constructor, so an override runs before the body of a derived class
        /// constructor.
        /// </summary>
        protected virtual void Initialize()
        {
            
        }


        /// <summary>
        /// Видимость части интерфейса, которая формируется данным контролом.
        /// </summary>
        public bool Visible
        {
            get { return this.Visibility == Android.Views.ViewStates.Visible; }
            // false maps to Gone rather than Invisible, so a hidden control takes no space; a
            // control made Invisible some other way also reads back as false.
            set { this.Visibility = value ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone; }
        }

        public virtual string Text
        {
            set
            {
                // Equal text is ignored, so OnTextChanged fires only on a real change.
                if (_text == value)
                    return;
                _text = value;
                OnTextChanged();
            }
            get
            {
                return _text;
            }
        }

        protected virtual void OnTextChanged()
        {
        }

        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            base.OnSizeChanged(w, h, oldw, oldh);

            if (Resize != null)
                Resize(this, EventArgs.Empty);
        }

        protected override void OnFocusChanged(bool gainFocus, FocusSearchDirection direction, Rect previouslyFocusedRect)
        {
            base.OnFocusChanged(gainFocus, direction, previouslyFocusedRect);

            // Only gaining focus raises GotFocus; losing focus raises nothing.
            if ((gainFocus) && (GotFocus != null))
                GotFocus(this, EventArgs.Empty);
        }

    }
}
