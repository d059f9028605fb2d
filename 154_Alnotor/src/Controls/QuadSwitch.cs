/*
 * A four-position switch control that keeps one of Left, Middle1, Middle2 or Right in
 * mCurrentState, with a background color, toggle color and toggle drawable for each position.
 * Every visible change goes through the QuadState setter, which stores the state, then calls
 * SetupSwitchAppearance and ChangeToggleGravity so the colors and the toggle's RelativeLayout
 * position follow it. Toggle steps through the positions in a cycle whose direction depends on
 * mRightToLeft, and then tells the registered observers. The current state, the direction and the
 * eight colors go into the saved-state Bundle and are read back, with default colors, on restore.
 */
using System; 
using System.Collections.Generic; 
using Android.Content; 
using Android.Content.Res; 
using Android.Graphics; 
using Android.Graphics.Drawables; 
using Android.OS; 
using Android.Util; 
using Android.Support.V4.Content; 
using Android.Widget; 
using Alnotor.CompactForms; 
using Color = Android.Graphics.Color; 

namespace Alnotor.Controls
{
	public class QuadSwitch : AbstractSwitch
    {
        private static string BUNDLE_KEY_STATE = "bundle_key_state";
        private static string BUNDLE_KEY_RIGHT_TO_LEFT = "bundle_key_right_to_left";
        private static string BUNDLE_KEY_BKG_LEFT_COLOR = "bundle_key_bkg_left_color";
        private static string BUNDLE_KEY_BKG_MIDDLE1_COLOR = "bundle_key_bkg_middle1_color";
        private static string BUNDLE_KEY_BKG_MIDDLE2_COLOR = "bundle_key_bkg_middle2_color";
        private static string BUNDLE_KEY_BKG_RIGHT_COLOR = "bundle_key_bkg_right_color";
        private static string BUNDLE_KEY_TOGGLE_LEFT_COLOR = "bundle_key_toggle_left_color";
        private static string BUNDLE_KEY_TOGGLE_MIDDLE1_COLOR = "bundle_key_toggle_middle1_color";
        private static string BUNDLE_KEY_TOGGLE_MIDDLE2_COLOR = "bundle_key_toggle_middle2_color";
        private static string BUNDLE_KEY_TOGGLE_RIGHT_COLOR = "bundle_key_toggle_right_color";
        private static string BUNDLE_KEY_TOGGLE_LEFT_DRAWABLE = "bundle_key_toggle_left_drawable";
        private static string BUNDLE_KEY_TOGGLE_MIDDLE1_DRAWABLE = "bundle_key_toggle_middle1_drawable";
        private static string BUNDLE_KEY_TOGGLE_MIDDLE2_DRAWABLE = "bundle_key_toggle_middle2_drawable";
        private static string BUNDLE_KEY_TOGGLE_RIGHT_DRAWABLE = "bundle_key_toggle_right_drawable";
        /// <summary>
        /// Returned by GetSwitchAspectRatio.
        /// </summary>
        private static float SWITCH_STANDARD_ASPECT_RATIO = 2.6f;

        /// <summary>
        /// Created on the first AddSwitchObserver call, so it stays null until then; all the
        /// observer methods check for null before using it.
        /// </summary>
        private List<IQuadSwitchObserver> mObservers;
        /// <summary>
        /// Chooses which of the four color and drawable sets the Current getters return and where
        /// ChangeToggleGravity places the toggle.
        /// </summary>
        private QuadState mCurrentState;
        /// <summary>
        /// Read only by GetNextState and the save and restore methods; false moves Left toward
        /// Right on Toggle, true moves the other way.
        /// </summary>
        private bool mRightToLeft;
        private int mBkgLeftColor;
        private int mBkgMiddle1Color;
        private int mBkgMiddle2Color;
        private int mBkgRightColor;
        private int mToggleLeftColor;
        private int mToggleMiddle1Color;
        private int mToggleMiddle2Color;
        private int mToggleRightColor;
        private Drawable mToggleLeftDrawable;
        private Drawable mToggleMiddle1Drawable;
        private Drawable mToggleMiddle2Drawable;
        private Drawable mToggleRightDrawable;

        public QuadSwitch(Context context) : this(context, null)
        {
        }

        public QuadSwitch(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public QuadSwitch(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public override float GetSwitchAspectRatio()
        {
            return SWITCH_STANDARD_ASPECT_RATIO;
        }

        public override int GetSwitchStandardWidth()
        {
            // The Android design and every other design use different width dimensions, both
            // converted to whole pixels by GetDimensionPixelSize.
            return this.Resources.GetDimensionPixelSize(GetSwitchDesign() != TriStateDesign.Android ? Resource.Dimension.rm_triswitch_standard_width : Resource.Dimension.rm_triswitch_android_width);
        }

        public override int GetSwitchStandardHeight()
        {
            return this.Resources.GetDimensionPixelSize(GetSwitchDesign() != TriStateDesign.Android ? Resource.Dimension.rm_switch_standard_height : Resource.Dimension.rm_switch_android_height);
        }

        public override int[] GetTypedArrayResource()
        {
            return new int[] { };
        }

        /// <summary>
        /// Finds the first non-null drawable in the order left, middle1, middle2, right and copies
        /// it into every slot that is still null. If only Middle2 has an image, all four slots end
        /// up holding that same drawable object; if all are null, nothing changes.
        /// </summary>
        private void SetMissingImages()
        {
            if (mToggleLeftDrawable != null)
            {
                SetMissingImagesFromDrawable(mToggleLeftDrawable);
                return;
            }
            if (mToggleMiddle1Drawable != null)
            {
                SetMissingImagesFromDrawable(mToggleMiddle1Drawable);
                return;
            }
            if (mToggleMiddle2Drawable != null)
            {
                SetMissingImagesFromDrawable(mToggleMiddle2Drawable);
                return;
            }
            if (mToggleRightDrawable != null)
            {
                SetMissingImagesFromDrawable(mToggleRightDrawable);
                return;
            }
        }

        /// <summary>
        /// Fills only null slots, so drawables that were already set keep their values.
        /// </summary>
        private void SetMissingImagesFromDrawable(Drawable resource)
        {
            if (mToggleLeftDrawable == null)
            {
                mToggleLeftDrawable = resource;
            }
            if (mToggleMiddle1Drawable == null)
            {
                mToggleMiddle1Drawable = resource;
            }
            if (mToggleMiddle2Drawable == null)
            {
                mToggleMiddle2Drawable = resource;
            }
            if (mToggleRightDrawable == null)
            {
                mToggleRightDrawable = resource;
            }
        }

        protected override IParcelable OnSaveInstanceState()
        {
            // The cast needs the base class to return a Bundle; anything else makes the cast
            // throw.
            Bundle bundle = (Bundle)base.OnSaveInstanceState();
            bundle.PutInt(BUNDLE_KEY_STATE, (int)mCurrentState);
            bundle.PutBoolean(BUNDLE_KEY_RIGHT_TO_LEFT, mRightToLeft);
            bundle.PutInt(BUNDLE_KEY_BKG_LEFT_COLOR, mBkgLeftColor);
            bundle.PutInt(BUNDLE_KEY_BKG_MIDDLE1_COLOR, mBkgMiddle1Color);
            bundle.PutInt(BUNDLE_KEY_BKG_MIDDLE2_COLOR, mBkgMiddle2Color);
            bundle.PutInt(BUNDLE_KEY_BKG_RIGHT_COLOR, mBkgRightColor);
            bundle.PutInt(BUNDLE_KEY_TOGGLE_LEFT_COLOR, mToggleLeftColor);
            bundle.PutInt(BUNDLE_KEY_TOGGLE_MIDDLE1_COLOR, mToggleMiddle1Color);
            bundle.PutInt(BUNDLE_KEY_TOGGLE_MIDDLE2_COLOR, mToggleMiddle2Color);
            bundle.PutInt(BUNDLE_KEY_TOGGLE_RIGHT_COLOR, mToggleRightColor);
            
            return bundle;
        }

        protected override void OnRestoreInstanceState(IParcelable state)
        {
            base.OnRestoreInstanceState(state);
            Bundle bundle = (Bundle)state;
            
            // The left background is read first because the middle and right backgrounds use it as
            // their default when their keys are missing.
            mBkgLeftColor = bundle.GetInt(BUNDLE_KEY_BKG_LEFT_COLOR, UtilsTri.GetDefaultBackgroundColor(Context));
            mBkgMiddle1Color = bundle.GetInt(BUNDLE_KEY_BKG_MIDDLE1_COLOR, mBkgLeftColor);
            mBkgMiddle2Color = bundle.GetInt(BUNDLE_KEY_BKG_MIDDLE2_COLOR, mBkgLeftColor);
            mBkgRightColor = bundle.GetInt(BUNDLE_KEY_BKG_RIGHT_COLOR, mBkgLeftColor);
            // These defaults match the values SetupSwitchCustomAttributes sets: a white left
            // toggle, primary-colored middle toggles and an accent-colored right toggle.
            mToggleLeftColor = bundle.GetInt(BUNDLE_KEY_TOGGLE_LEFT_COLOR, Color.White.ToArgb());
            mToggleMiddle1Color = bundle.GetInt(BUNDLE_KEY_TOGGLE_MIDDLE1_COLOR, UtilsTri.GetPrimaryColor(Context));
            mToggleMiddle2Color = bundle.GetInt(BUNDLE_KEY_TOGGLE_MIDDLE2_COLOR, UtilsTri.GetPrimaryColor(Context));
            mToggleRightColor = bundle.GetInt(BUNDLE_KEY_TOGGLE_RIGHT_COLOR, UtilsTri.GetAccentColor(Context));
            mRightToLeft = bundle.GetBoolean(BUNDLE_KEY_RIGHT_TO_LEFT, false);
            
            // Runs before the state is set, because the QuadState setter redraws the switch with
            // the drawable for the restored position.
            SetMissingImages();
            // A missing key restores to Left; assigning the property redraws the switch and moves
            // the toggle.
            QuadState = (QuadState)bundle.GetInt(BUNDLE_KEY_STATE, (int)QuadState.Left);
            // Observers hear about the restored state here, whereas setting QuadState directly
            // does not notify them.
            NotifyObservers();
        }

        /// <summary>
        /// Changes only the Toggle direction and causes no redraw.
        /// </summary>
        public void SetRightToLeft(bool rightToLeft)
        {
            this.mRightToLeft = rightToLeft;
        }

        /// <summary>
        /// Each color setter redraws right away through SetupSwitchAppearance, so the change shows
        /// even when it is for a state that is not current.
        /// </summary>
        public void SetSwitchBkgLeftColor(int color)
        {
            mBkgLeftColor = color;
            SetupSwitchAppearance();
        }

        public void SetSwitchBkgMiddle1Color(int color)
        {
            mBkgMiddle1Color = color;
            SetupSwitchAppearance();
        }

        public void SetSwitchBkgMiddle2Color(int color)
        {
            mBkgMiddle2Color = color;
            SetupSwitchAppearance();
        }

        public void SetSwitchBkgRightColor(int color)
        {
            mBkgRightColor = color;
            SetupSwitchAppearance();
        }

        public void SetSwitchToggleLeftColor(int color)
        {
            mToggleLeftColor = color;
            SetupSwitchAppearance();
        }

        public void SetSwitchToggleMiddle1Color(int color)
        {
            mToggleMiddle1Color = color;
            SetupSwitchAppearance();
        }

        public void SetSwitchToggleMiddle2Color(int color)
        {
            mToggleMiddle2Color = color;
            SetupSwitchAppearance();
        }

        public void SetSwitchToggleRightColor(int color)
        {
            mToggleRightColor = color;
            SetupSwitchAppearance();
        }

        /// <summary>
        /// A resource id of 0 is passed on as null, and SetMissingImages may then fill that slot
        /// from another drawable.
        /// </summary>
        public void SetSwitchToggleLeftDrawableRes(int drawable)
        {
            SetSwitchToggleLeftDrawable(drawable != 0 ? ContextCompat.GetDrawable(Context, drawable) : null);
        }

        public void SetSwitchToggleMiddle1DrawableRes(int drawable)
        {
            SetSwitchToggleMiddle1Drawable(drawable != 0 ? ContextCompat.GetDrawable(Context, drawable) : null);
        }

        public void SetSwitchToggleMiddle2DrawableRes(int drawable)
        {
            SetSwitchToggleMiddle2Drawable(drawable != 0 ? ContextCompat.GetDrawable(Context, drawable) : null);
        }

        public void SetSwitchToggleRightDrawableRes(int drawable)
        {
            SetSwitchToggleRightDrawable(drawable != 0 ? ContextCompat.GetDrawable(Context, drawable) : null);
        }

        /// <summary>
        /// Once any drawable is set, passing null here does not leave the slot empty:
        /// SetMissingImages copies the first non-null drawable back into it.
        /// </summary>
        public void SetSwitchToggleLeftDrawable(Drawable drawable)
        {
            this.mToggleLeftDrawable = drawable;
            SetMissingImages();
            SetupSwitchAppearance();
        }

        public void SetSwitchToggleMiddle1Drawable(Drawable drawable)
        {
            this.mToggleMiddle1Drawable = drawable;
            SetMissingImages();
            SetupSwitchAppearance();
        }

        public void SetSwitchToggleMiddle2Drawable(Drawable drawable)
        {
            this.mToggleMiddle2Drawable = drawable;
            SetMissingImages();
            SetupSwitchAppearance();
        }

        public void SetSwitchToggleRightDrawable(Drawable drawable)
        {
            this.mToggleRightDrawable = drawable;
            SetMissingImages();
            SetupSwitchAppearance();
        }

        public bool IsRightToLeft()
        {
            return mRightToLeft;
        }

        public int GetSwitchBkgLeftColor()
        {
            return mBkgLeftColor;
        }

        public int GetSwitchBkgMiddle1Color()
        {
            return mBkgMiddle1Color;
        }

        public int GetSwitchBkgMiddle2Color()
        {
            return mBkgMiddle2Color;
        }

        public int GetSwitchBkgRightColor()
        {
            return mBkgRightColor;
        }

        public int GetSwitchToggleLeftColor()
        {
            return mToggleLeftColor;
        }

        public int GetSwitchToggleMiddle1Color()
        {
            return mToggleMiddle1Color;
        }

        public int GetSwitchToggleMiddle2Color()
        {
            return mToggleMiddle2Color;
        }

        public int GetSwitchToggleRightColor()
        {
            return mToggleRightColor;
        }

        public Drawable GetSwitchToggleLeftDrawable()
        {
            return mToggleLeftDrawable;
        }

        public Drawable GetSwitchToggleMiddle1DrawableRes()
        {
            return mToggleMiddle1Drawable;
        }

        public Drawable GetSwitchToggleMiddle2DrawableRes()
        {
            return mToggleMiddle2Drawable;
        }

        public Drawable GetSwitchToggleRightDrawableRes()
        {
            return mToggleRightDrawable;
        }

        /// <summary>
        /// Any state value other than Left, Middle1 or Middle2 falls through to the right drawable.
        /// </summary>
        public override Drawable GetSwitchCurrentToggleDrawable()
        {
            if (mCurrentState == QuadState.Left)
                return mToggleLeftDrawable;
            else if (mCurrentState == QuadState.Middle1)
                return mToggleMiddle1Drawable;
            else if (mCurrentState == QuadState.Middle2)
                return mToggleMiddle2Drawable;
            else
                return mToggleRightDrawable;
        }

        public override Drawable GetSwitchCurrentToggleBkgDrawable()
        {
            // Mutate gives this drawable its own state, so SetColor does not change other
            // drawables loaded from the same resource; the cast needs the resource to be a
            // GradientDrawable.
            Drawable d = ContextCompat.GetDrawable(Context, Resource.Drawable.rounded_border_bkg).Mutate();
            ((GradientDrawable)d).SetColor(mCurrentState == QuadState.Left ? mToggleLeftColor :
                    mCurrentState == QuadState.Middle1 ? mToggleMiddle1Color :
                        mCurrentState == QuadState.Middle2 ? mToggleMiddle2Color : mToggleRightColor);
            return d;
        }

        public override Drawable GetSwitchCurrentBkgDrawable()
        {
            // Built the same way as the toggle background, but colored with the background color
            // for the current state.
            Drawable d = ContextCompat.GetDrawable(Context, Resource.Drawable.rounded_border_bkg).Mutate();
            ((GradientDrawable)d).SetColor(mCurrentState == QuadState.Left ? mBkgLeftColor :
                    mCurrentState == QuadState.Middle1 ? mBkgMiddle1Color :
                        mCurrentState == QuadState.Middle2 ? mBkgMiddle2Color : mBkgRightColor);
            return d;
        }

        /// <summary>
        /// Null is ignored and duplicates are not checked, so an observer added twice is notified
        /// twice per change.
        /// </summary>
        public void AddSwitchObserver(IQuadSwitchObserver switchObserver)
        {
            if (switchObserver == null) return;
            if (mObservers == null)
                mObservers = new List<IQuadSwitchObserver>();
            mObservers.Add(switchObserver);
        }

        public void RemoveSwitchObserver(IQuadSwitchObserver switchObserver)
        {
            // Removes a single occurrence, so an observer added twice stays registered once.
            if (switchObserver == null || mObservers == null || mObservers.Count <= 0 || !mObservers.Contains(switchObserver)) return;
            mObservers.Remove(switchObserver);
        }

        /// <summary>
        /// Uses foreach over the live list, so an observer that adds or removes observers inside
        /// OnCheckStateChange makes the enumeration throw.
        /// </summary>
        private void NotifyObservers()
        {
            if (mObservers != null)
            {
                foreach (IQuadSwitchObserver o in mObservers)
                    o.OnCheckStateChange(this, this.mCurrentState);
            }
        }

        public void RemoveSwitchObservers()
        {
            if (mObservers != null && mObservers.Count > 0)
                mObservers.Clear();
        }

        /// <summary>
        /// Puts every field back to its starting value (Left, left-to-right, enabled, forced aspect
        /// ratio, default colors) before the first redraw.
        /// </summary>
        protected override void SetupSwitchCustomAttributes(TypedArray typedArray)
        {
            mCurrentState = QuadState.Left;
            mForceAspectRatio = true;
            mIsEnabled = true;
            mRightToLeft = false;
            // All four background colors start out the same, so changing the state alone does not
            // change the background until one is set.
            mBkgLeftColor = UtilsTri.GetDefaultBackgroundColor(Context);
            mBkgMiddle1Color = mBkgLeftColor;
            mBkgMiddle2Color = mBkgLeftColor;
            mBkgRightColor = mBkgLeftColor;
            mToggleLeftColor = (int)Color.White;
            mToggleMiddle1Color = UtilsTri.GetPrimaryColor(Context);
            mToggleMiddle2Color = UtilsTri.GetPrimaryColor(Context);
            mToggleRightColor = UtilsTri.GetAccentColor(Context);

            int toggleLeftResId = 0;
            int metToggleMiddle1ResId = 0;
            int mToggleMiddle2ResId = 0;
            int mToggleRightResId = 0;
            if (toggleLeftResId != 0)
                mToggleLeftDrawable = ContextCompat.GetDrawable(Context, toggleLeftResId);
            else
                mToggleLeftDrawable = null;
            if (metToggleMiddle1ResId != 0)
                mToggleMiddle1Drawable = ContextCompat.GetDrawable(Context, metToggleMiddle1ResId);
            else
                mToggleMiddle1Drawable = null;
            if (mToggleMiddle2ResId != 0)
                mToggleMiddle2Drawable = ContextCompat.GetDrawable(Context, mToggleMiddle2ResId);
            else
                mToggleMiddle2Drawable = null;
            if (mToggleRightResId != 0)
                mToggleRightDrawable = ContextCompat.GetDrawable(Context, mToggleRightResId);
            else
                mToggleRightDrawable = null;

            // Assigning the property at the end applies the reset values to the appearance and the
            // toggle position.
            SetMissingImages();
            QuadState = mCurrentState;
        }

        protected override void ChangeToggleGravity()
        {
            // The toggle image must be inside a RelativeLayout, or the cast to
            // RelativeLayout.LayoutParams throws.
            RelativeLayout.LayoutParams toggleParams = (RelativeLayout.LayoutParams)mImgToggle.LayoutParameters;
            // The middle positions use the same parent alignment as the ends next to them, moved
            // 100 pixels inward by a margin: Middle1 is aligned left with LeftMargin 100, and
            // Middle2 is aligned right with RightMargin 100.
            if (QuadState == QuadState.Middle1 || QuadState == QuadState.Middle2)
            {
                if (QuadState == QuadState.Middle1)
                    toggleParams.LeftMargin = 100;
                else
                    toggleParams.RightMargin = 100;
            }
            else
            {
                // The end positions clear both margins so the toggle sits flush against the parent
                // edge.
                toggleParams.RightMargin = 0;
                toggleParams.LeftMargin = 0;
            }

            // Adds the rule for the current state, then removes the other alignment rules, so an
            // earlier state's rule cannot pull the toggle the other way.
            toggleParams.AddRule(GetCurrentLayoutRule());
            RemovePreviousRules(toggleParams);
            // Assigning the parameters back makes the view apply the new rules and margins.
            mImgToggle.LayoutParameters = toggleParams;
        }

        /// <summary>
        /// Left and Middle1 align to the parent's left edge, and Middle2 and Right align to its
        /// right edge; the margins in ChangeToggleGravity set the middle positions apart from the
        /// ends.
        /// </summary>
        private LayoutRules GetCurrentLayoutRule()
        {
            return mCurrentState == QuadState.Left ? LayoutRules.AlignParentLeft :
                    mCurrentState == QuadState.Middle1 ? LayoutRules.AlignParentLeft :
                        mCurrentState == QuadState.Middle2 ? LayoutRules.AlignParentRight : LayoutRules.AlignParentRight;
        }

        /// <summary>
        /// Each state passes CenterInParent and the opposite edge's alignment to RemoveRules,
        /// leaving only the rule just added.
        /// </summary>
        private void RemovePreviousRules(RelativeLayout.LayoutParams toggleParams)
        {
            if (mCurrentState == QuadState.Left)
                RemoveRules(toggleParams, LayoutRules.CenterInParent, LayoutRules.AlignParentRight);
            if (mCurrentState == QuadState.Middle1)
                RemoveRules(toggleParams, LayoutRules.CenterInParent, LayoutRules.AlignParentRight);
            if (mCurrentState == QuadState.Middle2)
                RemoveRules(toggleParams, LayoutRules.AlignParentLeft, LayoutRules.CenterInParent);
            if (mCurrentState == QuadState.Right)
                RemoveRules(toggleParams, LayoutRules.AlignParentLeft, LayoutRules.CenterInParent);
        }

		/// <summary>
		/// Setting the state here does not notify observers; only Toggle and OnRestoreInstanceState
		/// do.
		/// </summary>
		public override QuadState QuadState
        {
            get
            {
                return mCurrentState;
            }
            set
            {
                mCurrentState = value;
                SetupSwitchAppearance();
                ChangeToggleGravity();
            }
        }

        public override void Toggle()
        {
            // The new state is applied and drawn before observers are told, so they see the
            // updated mCurrentState.
            QuadState = GetNextState();
            NotifyObservers();
        }

        /// <summary>
        /// Left to right the cycle is Left, Middle1, Middle2, Right, then back to Left; right to
        /// left it is Right, Middle2, Middle1, Left, then back to Right. For example, Middle2 goes
        /// to Right when mRightToLeft is false and to Middle1 when it is true; any other state
        /// value returns Left.
        /// </summary>
        private QuadState GetNextState()
        {
            if (!mRightToLeft && mCurrentState == QuadState.Left)
                return QuadState.Middle1;
            if (!mRightToLeft && mCurrentState == QuadState.Middle1)
                return QuadState.Middle2;
            if (!mRightToLeft && mCurrentState == QuadState.Middle2)
                return QuadState.Right;
            if (!mRightToLeft && mCurrentState == QuadState.Right)
                return QuadState.Left;
            if (mRightToLeft && mCurrentState == QuadState.Right)
                return QuadState.Middle2;
            if (mRightToLeft && mCurrentState == QuadState.Middle2)
                return QuadState.Middle1;
            if (mRightToLeft && mCurrentState == QuadState.Middle1)
                return QuadState.Left;
            if (mRightToLeft && mCurrentState == QuadState.Left)
                return QuadState.Right;
            else return QuadState.Left;
        }
    }
}
