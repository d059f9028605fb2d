/*
 * Adapts Android's animator listener interface to four optional delegates, so callers assign
 * handlers only for the animation phases they care about.
 */
using System;
using Android.Animation;

#nullable enable
namespace Alnotor.Warehouse.Compact
{
    internal class AnimationListener :Java.Lang.Object, Animator.IAnimatorListener
    {
        /// <summary>
        /// Each handler receives the animator Android passes, which may be null; a handler left
        /// null makes that event do nothing.
        /// </summary>
        public Action<Animator>? OnStart;
        public Action<Animator>? OnRepeat;
        public Action<Animator>? OnCancel;
        public Action<Animator>? OnEnd;

        public void OnAnimationCancel(Animator? animation)
        {
            if (OnCancel == null)
            {
                return;
            }
            OnCancel(animation);
        }

        public void OnAnimationRepeat(Animator? animation)
        {
            if (OnRepeat == null)
            {
                return;
            }
            OnRepeat(animation);
        }

        public void OnAnimationEnd(Animator? animation)
        {
            if (OnEnd == null)
            {
                return;
            }
            OnEnd(animation);
        }

        public void OnAnimationStart(Animator? animation)
        {
            if (OnStart == null)
            {
                return;
            }
            OnStart(animation);
        }
    }
}
