using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Alnotor.Controls
{
    /// <summary>
    /// The base of the two-, three- and four-state switches (in no part: written from its callers TwostateSwitch,
    /// TristateSwitch and QuadSwitch): a track with the toggle image on it, which the switch places by its layout
    /// rules (ChangeToggleGravity); the switch reads its attributes once (SetupSwitchCustomAttributes) and gives the
    /// drawables of its current state, which SetupSwitchAppearance puts on the track and the toggle; a click toggles
    /// an enabled switch.
    /// </summary>
    public abstract class AbstractSwitch : RelativeLayout, ITristateCheckable, IQuadStateCheckable
    {
        protected ImageView mImgToggle;
        protected bool mForceAspectRatio;
        protected bool mIsEnabled;

        protected AbstractSwitch(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            mImgToggle = new ImageView(context);
            AddView(mImgToggle, new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent));
            TypedArray typedArray = context.ObtainStyledAttributes(attrs, GetTypedArrayResource());
            SetupSwitchCustomAttributes(typedArray);
            typedArray.Recycle();
            Click += (sender, e) =>
            {
                if (mIsEnabled)
                    Toggle();
            };
        }

        public virtual bool Checked { get; set; }

        public virtual TristateState State { get; set; }

        public virtual QuadState QuadState { get; set; }

        public abstract void Toggle();

        TriStateDesign mSwitchDesign = TriStateDesign.Large;

        public TriStateDesign GetSwitchDesign() => mSwitchDesign;

        public void SetSwitchDesign(TriStateDesign design)
        {
            mSwitchDesign = design;
        }

        public abstract float GetSwitchAspectRatio();

        public abstract int GetSwitchStandardWidth();

        public abstract int GetSwitchStandardHeight();

        public abstract int[] GetTypedArrayResource();

        public abstract Drawable GetSwitchCurrentToggleDrawable();

        public abstract Drawable GetSwitchCurrentToggleBkgDrawable();

        public abstract Drawable GetSwitchCurrentBkgDrawable();

        protected abstract void SetupSwitchCustomAttributes(TypedArray typedArray);

        protected abstract void ChangeToggleGravity();

        /// <summary>The current state's track and toggle.</summary>
        protected void SetupSwitchAppearance()
        {
            Background = GetSwitchCurrentBkgDrawable();
            mImgToggle.Background = GetSwitchCurrentToggleBkgDrawable();
            mImgToggle.SetImageDrawable(GetSwitchCurrentToggleDrawable());
        }

        protected void RemoveRule(LayoutParams layoutParams, LayoutRules rule)
        {
            layoutParams.RemoveRule(rule);
        }

        protected void RemoveRules(LayoutParams layoutParams, params LayoutRules[] rules)
        {
            foreach (var rule in rules)
                layoutParams.RemoveRule(rule);
        }

        /// <summary>The switch's standard size (the width kept to its aspect ratio when forced).</summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            int height = GetSwitchStandardHeight();
            int width = mForceAspectRatio ? (int)(height * GetSwitchAspectRatio()) : GetSwitchStandardWidth();
            SetMeasuredDimension(width, height);
        }

        protected override IParcelable OnSaveInstanceState()
        {
            return new Bundle();
        }
    }
}
