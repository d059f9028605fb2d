/*
 * A two-position switch view built on AbstractSwitch, with separate background and toggle colors
 * and optional toggle drawables for the checked and unchecked states. Each setter stores its value
 * and calls SetupSwitchAppearance so the view redraws at once. Setting Checked refreshes the
 * appearance and moves the toggle image between parent left and right. Only Toggle and state
 * restore notify registered observers. The checked flag and colors are kept across saves through a
 * Bundle, with theme-based defaults when a key is missing.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Alnotor.CompactForms;

namespace Alnotor.Controls
{
	public class TwostateSwitch : AbstractSwitch
	{
		private static String BUNDLE_KEY_CHECKED = "bundle_key_checked";
		private static String BUNDLE_KEY_BKG_CHECKED_COLOR = "bundle_key_bkg_checked_color";
		private static String BUNDLE_KEY_BKG_NOT_CHECKED_COLOR = "bundle_key_bkg_not_checked_color";
		private static String BUNDLE_KEY_TOGGLE_CHECKED_COLOR = "bundle_key_toggle_checked_color";
		private static String BUNDLE_KEY_TOGGLE_NOT_CHECKED_COLOR = "bundle_key_toggle_not_checked_color";
		private static String BUNDLE_KEY_TOGGLE_CHECKED_DRAWABLE = "bundle_key_toggle_checked_drawable";
		private static String BUNDLE_KEY_TOGGLE_NOT_CHECKED_DRAWABLE = "bundle_key_toggle_not_checked_drawable";

		private static float SWITCH_STANDARD_ASPECT_RATIO = 2.2f;

		/// <summary>
		/// Callback for check-state changes. Within this class it runs only from Toggle and
		/// OnRestoreInstanceState, not from the Checked setter.
		/// </summary>
		public interface RMSwitchObserver
		{
			void OnCheckStateChange(TwostateSwitch switchView, bool isChecked);
		}


		/// <summary>
		/// Created on the first add and null until then, which NotifyObservers and both remove
		/// methods check for.
		/// </summary>
		private List<RMSwitchObserver> mObservers;
        private bool mIsChecked;
        private int mBkgCheckedColor;
        private int mBkgNotCheckedColor;
        private int mToggleCheckedColor;
        private int mToggleNotCheckedColor;
        private Drawable mToggleCheckedDrawable;
        private Drawable mToggleNotCheckedDrawable;

		public TwostateSwitch(Context context)
			: this(context, null)
		{
	        
		}

		public TwostateSwitch(Context context, IAttributeSet attrs)
			: this(context, attrs, 0)
		{
		}

		public TwostateSwitch(Context context, IAttributeSet attrs, int defStyleAttr)
			: base(context, attrs, defStyleAttr)
		{
		}

        protected override IParcelable OnSaveInstanceState()
        {
            // Relies on the base state being a Bundle, since the cast fails otherwise. Only the
            // checked flag and the four colors are stored; the toggle drawables are not.
            Bundle bundle = (Bundle)base.OnSaveInstanceState();
            bundle.PutBoolean(BUNDLE_KEY_CHECKED, mIsChecked);
            bundle.PutInt(BUNDLE_KEY_BKG_CHECKED_COLOR, mBkgCheckedColor);
            bundle.PutInt(BUNDLE_KEY_BKG_NOT_CHECKED_COLOR, mBkgNotCheckedColor);
            bundle.PutInt(BUNDLE_KEY_TOGGLE_CHECKED_COLOR, mToggleCheckedColor);
            bundle.PutInt(BUNDLE_KEY_TOGGLE_NOT_CHECKED_COLOR, mToggleNotCheckedColor);
            return bundle;
        }

        protected override void OnRestoreInstanceState(IParcelable state)
        {
            base.OnRestoreInstanceState(state);

            Bundle bundle = (Bundle)state;
            // When a key is missing, the checked background falls back to the theme background
            // color. The unchecked background falls back to the checked value read just before, so
            // these two reads must stay in this order.
            mBkgCheckedColor = bundle.GetInt(BUNDLE_KEY_BKG_CHECKED_COLOR,
                UtilsTri.GetDefaultBackgroundColor(Context));
            mBkgNotCheckedColor = bundle.GetInt(BUNDLE_KEY_BKG_NOT_CHECKED_COLOR, mBkgCheckedColor);
            mToggleCheckedColor = bundle.GetInt(BUNDLE_KEY_TOGGLE_CHECKED_COLOR,
                UtilsTri.GetAccentColor(Context));
            mToggleNotCheckedColor = bundle.GetInt(BUNDLE_KEY_TOGGLE_NOT_CHECKED_COLOR,
                (int)Color.White);
            // Checked is set after the colors because its setter redraws using them. Observers
            // then learn the restored state.
            Checked = bundle.GetBoolean(BUNDLE_KEY_CHECKED, false);

            NotifyObservers();
        }

		/// <summary>
		/// Each color and drawable setter below stores its value and calls SetupSwitchAppearance to
		/// redraw with it.
		/// </summary>
		public void SetSwitchBkgCheckedColor(int color)
		{
			mBkgCheckedColor = color;
			SetupSwitchAppearance();
		}

		public void SetSwitchBkgNotCheckedColor(int color)
		{
			mBkgNotCheckedColor = color;
			SetupSwitchAppearance();
		}

		public void SetSwitchToggleCheckedColor(int color)
		{
			mToggleCheckedColor = color;
			SetupSwitchAppearance();
		}

		public void SetSwitchToggleNotCheckedColor(int color)
		{
			mToggleNotCheckedColor = color;
			SetupSwitchAppearance();
		}

		public void SetSwitchToggleCheckedDrawableRes(int drawable)
		{
			// A resource id of 0 means no drawable and clears the field to null.
			SetSwitchToggleCheckedDrawable(
                drawable != 0 ? Android.Support.V4.Content.ContextCompat.GetDrawable(Context, drawable) : null);
		}

		public void SetSwitchToggleNotCheckedDrawableRes(int drawable)
		{
			SetSwitchToggleNotCheckedDrawable(
                drawable != 0 ? Android.Support.V4.Content.ContextCompat.GetDrawable(Context, drawable) : null);
		}

		public void SetSwitchToggleCheckedDrawable(Drawable drawable)
		{
			mToggleCheckedDrawable = drawable;
			SetupSwitchAppearance();
		}

		public void SetSwitchToggleNotCheckedDrawable(Drawable drawable)
		{
			mToggleNotCheckedDrawable = drawable;
			SetupSwitchAppearance();
		}

		public int GetSwitchBkgCheckedColor()
		{
			return mBkgCheckedColor;
		}

		public int GetSwitchBkgNotCheckedColor()
		{
			return mBkgNotCheckedColor;
		}

		public int GetSwitchToggleCheckedColor()
		{
			return mToggleCheckedColor;
		}

		public int GetSwitchToggleNotCheckedColor()
		{
			return mToggleNotCheckedColor;
		}

		public Drawable GetSwitchToggleCheckedDrawable()
		{
			return mToggleCheckedDrawable;
		}

		public Drawable GetSwitchToggleNotCheckedDrawable()
		{
			return mToggleNotCheckedDrawable;
		}

		/// <summary>
		/// Null is ignored. Duplicates are not checked, so an observer added twice is notified
		/// twice.
		/// </summary>
		public void aAddSwitchObserver(RMSwitchObserver switchObserver)
		{
			if (switchObserver == null)
				return;

			if (mObservers == null)
				mObservers = new List<RMSwitchObserver>();

			mObservers.Add(switchObserver);
		}

		public void RemoveSwitchObserver(RMSwitchObserver switchObserver)
		{
			if (switchObserver != null && mObservers != null && mObservers.Count > 0
				&& mObservers.Contains(switchObserver))
			{
				// List.Remove drops only the first occurrence of a duplicated observer.
				mObservers.Remove(switchObserver);
			}
		}

		private void NotifyObservers()
		{
			if (mObservers != null)
			{
				// Observers must not add or remove observers inside their callback, because
				// changing a List while foreach walks it throws.
				foreach (var observer in mObservers)
				{
					observer.OnCheckStateChange(this, mIsChecked);
				}
			}
		}

		public void RemoveSwitchObservers()
		{
			if (mObservers != null && mObservers.Count > 0)
				mObservers.Clear();
		}

		protected override void SetupSwitchCustomAttributes(TypedArray typedArray)
		{
			// Defaults come from the theme and from fixed values: the switch starts unchecked,
			// both backgrounds take the theme background color, and the toggle is the accent color
			// when checked and white otherwise.
			mIsChecked = false;
			mForceAspectRatio = true;
			mIsEnabled = true;
			mBkgCheckedColor = UtilsTri.GetDefaultBackgroundColor(Context);
			mBkgNotCheckedColor = mBkgCheckedColor;
			mToggleCheckedColor = UtilsTri.GetAccentColor(Context);
			mToggleNotCheckedColor = (int) Color.White;


			// Both ids start at 0, so both toggle drawables end up null. When only the unchecked
			// id is non-zero, the checked state reuses it.
			int rmSwitchToggleCheckedDrawable = 0;
		    int rmSwitchToggleNotCheckedDrawable = 0;

            if (rmSwitchToggleCheckedDrawable == 0 && rmSwitchToggleNotCheckedDrawable != 0)
                rmSwitchToggleCheckedDrawable = rmSwitchToggleNotCheckedDrawable;

		    mToggleCheckedDrawable = rmSwitchToggleCheckedDrawable != 0 ? 
                Android.Support.V4.Content.ContextCompat.GetDrawable(Context, rmSwitchToggleCheckedDrawable) : null;
		    mToggleNotCheckedDrawable = rmSwitchToggleNotCheckedDrawable != 0 ? 
                Android.Support.V4.Content.ContextCompat.GetDrawable(Context, rmSwitchToggleNotCheckedDrawable) : null;

		    // Runs the Checked setter so the appearance and toggle position match the defaults.
		    Checked = mIsChecked;
		}

		protected override void ChangeToggleGravity()
		{
			// Example: when checked, AlignParentRight is added and AlignParentLeft is removed,
			// since leaving both rules in place would stretch the toggle across the parent.
			// Reassigning LayoutParameters makes the view lay out again.
			RelativeLayout.LayoutParams layoutParams = (RelativeLayout.LayoutParams)mImgToggle.LayoutParameters;
			layoutParams.AddRule(GetCurrentLayoutRule());
			RemoveRule(layoutParams, GetPreviousLayoutRule());
			mImgToggle.LayoutParameters = layoutParams;
		}

		private LayoutRules GetCurrentLayoutRule()
		{
			return (mIsChecked) ? LayoutRules.AlignParentRight : LayoutRules.AlignParentLeft;
		}

		private LayoutRules GetPreviousLayoutRule()
		{
			return (mIsChecked) ? LayoutRules.AlignParentLeft : LayoutRules.AlignParentRight;
		}

		public override bool Checked
		{
			get { return mIsChecked; }
			set
		    {
                mIsChecked = value;
                SetupSwitchAppearance();
                ChangeToggleGravity();
		    }
		}

		public override float GetSwitchAspectRatio()
		{
			return SWITCH_STANDARD_ASPECT_RATIO;
		}

		public override int GetSwitchStandardWidth()
		{
			// Uses the Android-design dimension when GetSwitchDesign returns
			// TriStateDesign.Android and the standard one otherwise, converted to whole pixels.
			return Resources.GetDimensionPixelSize((GetSwitchDesign() == TriStateDesign.Android)
				? Resource.Dimension.rm_switch_android_width : Resource.Dimension.rm_switch_standard_width);
		}

		public override int GetSwitchStandardHeight()
		{
			return Resources.GetDimensionPixelSize((GetSwitchDesign() == TriStateDesign.Android)
				? Resource.Dimension.rm_switch_android_height : Resource.Dimension.rm_switch_standard_height);
		}

		public override Drawable GetSwitchCurrentToggleDrawable()
		{
			// May return null when no drawable was set for the current state.
			if (!mIsChecked) return mToggleNotCheckedDrawable; else return mToggleCheckedDrawable;
		}

		public override Drawable GetSwitchCurrentToggleBkgDrawable()
		{
            // Mutate gives this drawable its own state, so SetColor does not recolor other
            // drawables loaded from rounded_border_bkg. The resource must be a GradientDrawable or
            // the cast throws. A new drawable is built on each call.
            Drawable td = Android.Support.V4.Content.ContextCompat.GetDrawable(Context, Resource.Drawable.rounded_border_bkg).Mutate();
            ((GradientDrawable) td).SetColor(mIsChecked ? mToggleCheckedColor : mToggleNotCheckedColor);
			return td;
		}

		public override Drawable GetSwitchCurrentBkgDrawable()
		{
            // Built the same way as the toggle background, but colored with the background colors.
            Drawable td = Android.Support.V4.Content.ContextCompat.GetDrawable(Context, Resource.Drawable.rounded_border_bkg).Mutate();
            ((GradientDrawable) td).SetColor(mIsChecked ? mBkgCheckedColor : mBkgNotCheckedColor);
			return td;
		}


		public override void Toggle()
		{
			// Unlike setting Checked directly, flipping the state through Toggle also notifies
			// observers.
			Checked = !mIsChecked;
			NotifyObservers();
		}

		public override int[] GetTypedArrayResource()
		{
			return new int[0];
		}
	}
}
