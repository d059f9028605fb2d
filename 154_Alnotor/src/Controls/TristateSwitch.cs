/*
 * A three-position switch (Left, Middle, Right) built on AbstractSwitch, which asks it for sizes,
 * drawables and toggle layout. Each position has its own background colour, its own toggle colour
 * and an optional toggle image. Images left unset are copied from the first one that is set.
 * Assigning State repaints the switch and moves the toggle by swapping RelativeLayout rules, while
 * Toggle also steps to the next position and tells every registered observer. Colours, direction
 * and position are saved in a Bundle with the view state; images are not saved, and on restore the
 * same copying rule refills them.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Android.Widget;
using Android.Graphics.Drawables;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Views;
using static Android.Views.View;
using static AndroidX.Core.Content.ContextCompat;
using Resource = Alnotor.CompactForms.Resource;

namespace Alnotor.Controls
{
    public class TristateSwitch : AbstractSwitch
    {    
        public TristateSwitch(Context context) : this (context, null)
        {
        }

        public TristateSwitch(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public TristateSwitch(Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr)
        {

        }
        
        public override float GetSwitchAspectRatio()
        {
            return SWITCH_STANDARD_ASPECT_RATIO;
        }

        public override int GetSwitchStandardWidth()
        {
            // The Android design reads its own width dimension; every other design uses the
            // standard one.
            return Resources.GetDimensionPixelSize(GetSwitchDesign().Equals(TriStateDesign.Android) ? Resource.Dimension.rm_triswitch_android_width : Resource.Dimension.rm_triswitch_standard_width);
        }

        public override int GetSwitchStandardHeight()
        {
            // Height reads the shared switch dimensions, not the tristate-specific ones used for
            // width.
            return Resources.GetDimensionPixelSize(GetSwitchDesign().Equals(TriStateDesign.Android) ? Resource.Dimension.rm_switch_android_height : Resource.Dimension.rm_switch_standard_height);
        }

        public override int[] GetTypedArrayResource()
        {
            return new int[] { };
        }

        /// <summary>
        /// Fills every unset toggle image from the first set one, in left, middle, right order. If
        /// only the right image is set, left and middle both get it; if none is set, all three stay
        /// null.
        /// </summary>
        private void SetMissingImages()
        {
            if (mToggleLeftDrawable != null) 
            {
                SetMissingImagesFromDrawable(mToggleLeftDrawable);
            } else if (mToggleMiddleDrawable != null) {
                SetMissingImagesFromDrawable(mToggleMiddleDrawable);
            } else if (mToggleRightDrawable != null) {
                SetMissingImagesFromDrawable(mToggleRightDrawable);
            }
        }

        /// <summary>
        /// Only null slots are written, so an image that was set explicitly is never replaced.
        /// </summary>
        private void SetMissingImagesFromDrawable(Drawable resource)
        {
            if (mToggleLeftDrawable == null) 
            {
                mToggleLeftDrawable = resource;
            }
            if (mToggleMiddleDrawable == null) 
            {
                mToggleMiddleDrawable = resource;
            }
            if (mToggleRightDrawable == null) 
            {
                mToggleRightDrawable = resource;
            }
        }

        protected override IParcelable OnSaveInstanceState()
        {
            // Extends the base class's saved state, which must be a Bundle for the cast to
            // succeed; the state enum is stored as its int value.
            Bundle bundle = (Bundle)base.OnSaveInstanceState();
            bundle.PutInt(BUNDLE_KEY_STATE, (int)mCurrentState);
            bundle.PutBoolean(BUNDLE_KEY_RIGHT_TO_LEFT, mRightToLeft);
            bundle.PutInt(BUNDLE_KEY_BKG_LEFT_COLOR, mBkgLeftColor);
            bundle.PutInt(BUNDLE_KEY_BKG_MIDDLE_COLOR, mBkgMiddleColor);
            bundle.PutInt(BUNDLE_KEY_BKG_RIGHT_COLOR, mBkgRightColor);
            bundle.PutInt(BUNDLE_KEY_TOGGLE_LEFT_COLOR, mToggleLeftColor);
            bundle.PutInt(BUNDLE_KEY_TOGGLE_MIDDLE_COLOR, mToggleMiddleColor);
            bundle.PutInt(BUNDLE_KEY_TOGGLE_RIGHT_COLOR, mToggleRightColor);
            return bundle;
        }

        protected override void OnRestoreInstanceState(IParcelable state)
        {
            // The whole bundle, including the keys added below, is passed back to the base class
            // and is then read again as a Bundle.
            base.OnRestoreInstanceState(state);
            Bundle bundle = (Bundle)state;
            // Each read falls back to the same default that SetupSwitchCustomAttributes uses, so a
            // missing key behaves like a fresh switch; the middle and right backgrounds default to
            // the restored left one.
            mBkgLeftColor = bundle.GetInt(BUNDLE_KEY_BKG_LEFT_COLOR, UtilsTri.GetDefaultBackgroundColor(Context));
            mBkgMiddleColor = bundle.GetInt(BUNDLE_KEY_BKG_MIDDLE_COLOR, mBkgLeftColor);
            mBkgRightColor = bundle.GetInt(BUNDLE_KEY_BKG_RIGHT_COLOR, mBkgLeftColor);
            mToggleLeftColor = bundle.GetInt(BUNDLE_KEY_TOGGLE_LEFT_COLOR, Color.White.ToArgb());
            mToggleMiddleColor = bundle.GetInt(BUNDLE_KEY_TOGGLE_MIDDLE_COLOR, UtilsTri.GetPrimaryColor(Context));
            mToggleRightColor = bundle.GetInt(BUNDLE_KEY_TOGGLE_RIGHT_COLOR, UtilsTri.GetAccentColor(Context));
            mRightToLeft = bundle.GetBoolean(BUNDLE_KEY_RIGHT_TO_LEFT, false);
            // Images are refilled and colours set before State is assigned, because the State
            // setter repaints from the current fields.
            SetMissingImages();
            State = (TristateState) bundle.GetInt(BUNDLE_KEY_STATE, (int) TristateState.Left);
            // Restoring notifies observers even though the user made no change, which assigning
            // State directly does not do.
            NotifyObservers();
        }      

        public void SetRightToLeft(bool rightToLeft)
        {
            // Changes only the order in which Toggle walks the positions; nothing is redrawn until
            // the next state change.
            mRightToLeft = rightToLeft;
        }

        /// <summary>
        /// Each colour setter repaints right away through SetupSwitchAppearance.
        /// </summary>
        public void SetSwitchBkgLeftColor(int color)
        {
            mBkgLeftColor = color;
            SetupSwitchAppearance();
        }

        public void SetSwitchBkgMiddleColor(int color)
        {
            mBkgMiddleColor = color;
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

        public void SetSwitchToggleMiddleColor(int color)
        {
            mToggleMiddleColor = color;
            SetupSwitchAppearance();
        }

        public void SetSwitchToggleRightColor(int color)
        {
            mToggleRightColor = color;
            SetupSwitchAppearance();
        }

        /// <summary>
        /// A resource id of 0 means no image for this slot.
        /// </summary>
        public void SetSwitchToggleLeftDrawableRes(int drawable)
        {
            SetSwitchToggleLeftDrawable (drawable == 0 ? null : GetDrawable(Context, drawable));
        }

        public void SetSwitchToggleMiddleDrawableRes(int drawable)
        {
            SetSwitchToggleMiddleDrawable (drawable == 0 ? null : GetDrawable(Context, drawable));
        }

        public void SetSwitchToggleRightDrawableRes(int drawable)
        {
            SetSwitchToggleRightDrawable (drawable == 0 ? null : GetDrawable(Context, drawable));
        }

        public void SetSwitchToggleLeftDrawable(Drawable drawable)
        {
            this.mToggleLeftDrawable = drawable;
            // After a null assignment, SetMissingImages copies the first remaining image into this
            // slot, so a slot stays empty only when all three are null.
            SetMissingImages();
            SetupSwitchAppearance();
        }

        public void SetSwitchToggleMiddleDrawable(Drawable drawable)
        {
            this.mToggleMiddleDrawable = drawable;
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

        public int GetSwitchBkgMiddleColor()
        {
            return mBkgMiddleColor;
        }

        public int GetSwitchBkgRightColor()
        {
            return mBkgRightColor;
        }

        public int GetSwitchToggleLeftColor()
        {
            return mToggleLeftColor;
        }

        public int GetSwitchToggleMiddleColor()
        {
            return mToggleMiddleColor;
        }

        public int GetSwitchToggleRightColor()
        {
            return mToggleRightColor;
        }

        public Drawable GetSwitchToggleLeftDrawable()
        {
            return mToggleLeftDrawable;
        }

        /// <summary>
        /// Returns the Drawable itself, not a resource id; the right getter below does the same.
        /// </summary>
        public Drawable GetSwitchToggleMiddleDrawableRes()
        {
            return mToggleMiddleDrawable;
        }

        public Drawable GetSwitchToggleRightDrawableRes()
        {
            return mToggleRightDrawable;
        }

        public override Drawable GetSwitchCurrentToggleDrawable()
        {
            // Any state other than Left or Middle shows the right image.
            if (mCurrentState == TristateState.Left) 
            {
                return mToggleLeftDrawable;
            } 
            else if (mCurrentState == TristateState.Middle) 
            {
                return mToggleMiddleDrawable;
            } 
            else 
            {
                return mToggleRightDrawable;
            }
        }

        public override Drawable GetSwitchCurrentToggleBkgDrawable()
        {
            // Mutate gives this drawable its own state, so setting the colour does not recolour
            // other drawables loaded from the same resource. The cast requires the resource to be
            // a GradientDrawable shape, and a new drawable is built on each call.
            Drawable bkg = GetDrawable(Context, Resource.Drawable.rounded_border_bkg).Mutate();
            GradientDrawable shape = (GradientDrawable)bkg;
            shape.SetColor(mCurrentState == TristateState.Left ? mToggleLeftColor : 
                (mCurrentState == TristateState.Middle ? mToggleMiddleColor : mToggleRightColor));
            return bkg;
        }

        public override Drawable GetSwitchCurrentBkgDrawable()
        {
            // Works like the toggle background but uses the track colour of the current state.
            Drawable bkg = GetDrawable(Context, Resource.Drawable.rounded_border_bkg).Mutate();
            GradientDrawable shape = (GradientDrawable)bkg;
            shape.SetColor(mCurrentState == TristateState.Left ? mBkgLeftColor : 
                (mCurrentState == TristateState.Middle ? mBkgMiddleColor : mBkgRightColor));
            return bkg;
        }

        /// <summary>
        /// Null observers are ignored and the list is created on the first add; adding the same
        /// observer twice means it is notified twice.
        /// </summary>
        public void AddSwitchObserver(ITristateSwitchObserver switchObserver)
        {
            if (switchObserver == null) 
            {
                return;
            }
            if (mObservers == null) 
            {
                mObservers = new List<ITristateSwitchObserver>();
            }
            mObservers.Add(switchObserver);
        }

        public void RemoveSwitchObserver(ITristateSwitchObserver switchObserver)
        {
            // Returns quietly when there is nothing to remove; List.Remove takes out only the
            // first occurrence of a duplicate.
            if (switchObserver == null || mObservers == null || mObservers.Count <= 0 || !mObservers.Contains(switchObserver)) 
            {
                return;
            }
            mObservers.Remove(switchObserver);
        }

        private void NotifyObservers()
        {
            if (mObservers != null) 
            {
                // Observers must not add or remove observers inside the callback, because changing
                // a List while it is being enumerated throws InvalidOperationException.
                foreach (ITristateSwitchObserver observer in mObservers) 
                {
                    observer.OnCheckStateChange(this, mCurrentState);
                }
            }
        }

        public void RemoveSwitchObservers() 
        {
            if (mObservers != null && mObservers.Count > 0) 
            {
                mObservers.Clear();    
            }
        }

        //Atributos personalizados que se usaran para dibujar
        protected override void SetupSwitchCustomAttributes(TypedArray typedArray)
        {    
            //Tristate default
            mCurrentState = TristateState.Left;
            // Defaults: all three track colours share the theme's highlight colour, and the toggle
            // is white at Left, primary at Middle and accent at Right.
            mForceAspectRatio = true;
            mIsEnabled = true;
            mRightToLeft = false;
            mBkgLeftColor = UtilsTri.GetDefaultBackgroundColor(Context);
            mBkgMiddleColor = mBkgLeftColor;
            mBkgRightColor = mBkgLeftColor;
            mToggleLeftColor = Color.White;
            mToggleMiddleColor = UtilsTri.GetPrimaryColor(Context);
            mToggleRightColor = UtilsTri.GetAccentColor(Context);

            int leftDrawableRes = 0;
            int middleDrawableRes = 0;
            int rightDrawableRes = 0;

            if (leftDrawableRes != 0) 
            {
                mToggleLeftDrawable = GetDrawable(Context, leftDrawableRes);
            } 
            else 
            {
                mToggleLeftDrawable = null;
            }
            if (middleDrawableRes != 0) 
            {
                mToggleMiddleDrawable = GetDrawable(Context, middleDrawableRes);
            } 
            else 
            {
                mToggleMiddleDrawable = null;
            }
            if (rightDrawableRes != 0) 
            {
                mToggleRightDrawable = GetDrawable(Context, rightDrawableRes);
            } 
            else 
            {
                mToggleRightDrawable = null;
            }
            SetMissingImages();
            // Going through the setter applies the colours and toggle position for the starting
            // state without notifying observers.
            State = mCurrentState;
        }

        protected override void ChangeToggleGravity()
        {
            // The toggle image must sit in a RelativeLayout, because its layout parameters are
            // cast to that type.
            RelativeLayout.LayoutParams toggleParams = (RelativeLayout.LayoutParams)mImgToggle.LayoutParameters;
            // Adds the rule for the new state and then drops the other two, so one horizontal rule
            // is left: for Middle it adds CenterHorizontal and removes AlignParentLeft and
            // AlignParentRight. Reassigning the parameters makes the change take effect.
            toggleParams.AddRule(GetCurrentLayoutRule());
            RemovePreviousRules(toggleParams);
            mImgToggle.LayoutParameters = toggleParams;
        }

        private LayoutRules GetCurrentLayoutRule()
        {
            if (mCurrentState == TristateState.Left) 
            {
                return LayoutRules.AlignParentLeft;
            } 
            else if (mCurrentState == TristateState.Middle) 
            {
                return LayoutRules.CenterHorizontal;
            } 
            else 
            {
                return LayoutRules.AlignParentRight;
            }
        }

        private void RemovePreviousRules(RelativeLayout.LayoutParams toggleParams)
        {
            // These are separate ifs, not else-if; a state outside the three values removes
            // nothing.
            if (mCurrentState == TristateState.Left) 
            {
                RemoveRules(toggleParams, LayoutRules.CenterHorizontal, LayoutRules.AlignParentRight);
            } 
            if (mCurrentState == TristateState.Middle) 
            {
                RemoveRules(toggleParams, LayoutRules.AlignParentLeft, LayoutRules.AlignParentRight);
            } 
            if (mCurrentState == TristateState.Right) 
            {
                RemoveRules(toggleParams, LayoutRules.AlignParentLeft, LayoutRules.CenterHorizontal);
            }
        }
        public override TristateState State
        {
            get
            {
                return mCurrentState;
            }
            set
            {
                // Neither checks for an unchanged value nor notifies observers; only Toggle and
                // state restore notify.
                mCurrentState = value;
                SetupSwitchAppearance();
                ChangeToggleGravity();
            }
        }

        public override void Toggle()
        {
            State = GetNextState();
            NotifyObservers(); // Notifica a los objetos de tipo ITristateSwitchObserver que cambio el estado del switch
        }

        /// <summary>
        /// Left to right cycles Left, Middle, Right, Left; right to left cycles Right, Middle,
        /// Left, Right. Any state not matched by the explicit cases wraps to the starting end.
        /// </summary>
        private TristateState GetNextState() 
        {
            if (!mRightToLeft) 
            {
                if (mCurrentState == TristateState.Left) 
                {
                    return TristateState.Middle;
                } 
                else if (mCurrentState == TristateState.Middle) 
                {
                    return TristateState.Right;
                }
                return TristateState.Left;
            } 
            //right to left
            if (mCurrentState == TristateState.Right) 
            {
                return TristateState.Middle;
            } 
            else if (mCurrentState == TristateState.Middle) 
            {
                return TristateState.Left;
            }
            return TristateState.Right;
        }

        /// <summary>
        /// Null until the first observer is added.
        /// </summary>
        private List<ITristateSwitchObserver> mObservers;

        private TristateState mCurrentState;
        private bool mRightToLeft; //direccion del toggle.
        /// <summary>
        /// Colours are packed ARGB ints, one per switch position.
        /// </summary>
        private int mBkgLeftColor, mBkgMiddleColor, mBkgRightColor;
        private int mToggleLeftColor, mToggleMiddleColor, mToggleRightColor;
        private Drawable mToggleLeftDrawable, mToggleMiddleDrawable, mToggleRightDrawable;

        /// <summary>
        /// Keys under which OnSaveInstanceState stores its values.
        /// </summary>
        private static String BUNDLE_KEY_STATE = "bundle_key_state";
        private static String BUNDLE_KEY_RIGHT_TO_LEFT = "bundle_key_right_to_left";
        private static String BUNDLE_KEY_BKG_LEFT_COLOR = "bundle_key_bkg_left_color";
        private static String BUNDLE_KEY_BKG_MIDDLE_COLOR = "bundle_key_bkg_middle_color";
        private static String BUNDLE_KEY_BKG_RIGHT_COLOR = "bundle_key_bkg_right_color";
        private static String BUNDLE_KEY_TOGGLE_LEFT_COLOR = "bundle_key_toggle_left_color";
        private static String BUNDLE_KEY_TOGGLE_MIDDLE_COLOR = "bundle_key_toggle_middle_color";
        private static String BUNDLE_KEY_TOGGLE_RIGHT_COLOR = "bundle_key_toggle_right_color";
        private static String BUNDLE_KEY_TOGGLE_LEFT_DRAWABLE = "bundle_key_toggle_left_drawable";
        private static String BUNDLE_KEY_TOGGLE_MIDDLE_DRAWABLE = "bundle_key_toggle_middle_drawable";
        private static String BUNDLE_KEY_TOGGLE_RIGHT_DRAWABLE = "bundle_key_toggle_right_drawable";


        /// <summary>
        /// Width divided by height, returned by GetSwitchAspectRatio.
        /// </summary>
        private static float SWITCH_STANDARD_ASPECT_RATIO = 2.6f;
    }
}
