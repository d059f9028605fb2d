/*
 * Ends every change animation at once and requests no pending run, so rows whose content changes
 * are rebound without a cross-fade.
 */
using System;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Views.Animations;
using AndroidX.RecyclerView.Widget;
using Java.Util;
using Math = System.Math;

namespace Alnotor.CompactForms
{
    internal class CustomMultiColumnItemAnimator : DefaultItemAnimator
    {
        public override bool AnimateChange(RecyclerView.ViewHolder oldHolder, RecyclerView.ViewHolder newHolder, int fromX, int fromY, int toX, int toY) {
            DispatchAnimationFinished(oldHolder);
            // When a row changes in place, both holders are the same, so the finish is reported
            // once.
            if (oldHolder != newHolder) {
                DispatchAnimationFinished(newHolder);
            }

            return false;
        }
    }
}
