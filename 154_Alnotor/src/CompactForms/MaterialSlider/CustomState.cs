/*
 * Saved view state that carries a slider's progress, max and min through a Parcel, after the base
 * state. An instance also serves as the parcel creator, which is exposed to Java as CREATOR.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Java.Lang;

namespace Alnotor.CompactForms.MaterialSlider
{
    class CustomState : View.BaseSavedState, IParcelableCreator
    {
        public int progress,
  max,
  min;

        public CustomState() : base(AbsSavedState.EmptyState) { }
        public CustomState(Parcel source) : base(source)
        {
            progress = source.ReadInt();
            max = source.ReadInt();
            min = source.ReadInt();
        }
        public CustomState(IParcelable superState) : base(superState) { }

        /// <summary>
        /// The write order here must match the reads in the Parcel constructor, or the restored
        /// values shift between fields.
        /// </summary>
        public override void WriteToParcel(Parcel outcoming, [GeneratedEnum] ParcelableWriteFlags flags)
        {
            base.WriteToParcel(outcoming, flags);

            outcoming.WriteInt(progress);
            outcoming.WriteInt(max);
            outcoming.WriteInt(min);
        }

        [Android.Runtime.Register("CREATOR")]
        public static new IParcelableCreator Creator
        {
            get { return new CustomState(); }
        }
        public Object[] NewArray(int size)
        {
            Object[] ret = new CustomState[size];
            return ret;
        }
        public Object CreateFromParcel(Parcel incoming)
        {
            return new CustomState(incoming);
        }
    }
}
