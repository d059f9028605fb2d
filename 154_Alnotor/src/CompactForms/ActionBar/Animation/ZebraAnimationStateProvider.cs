/*
 * Declares four animation states and a disposable provider contract that returns the current state
 * and exposes an event for announcing type updates.
 */
using System;
using Android.App;
using Android.Content;
using Android.Database;
using Android.Net;
using Android.Provider;
using Java.Lang;
using Java.Net;
using Uri = Android.Net.Uri;

namespace Alnotor.CompactForms.ActionBar.Animation;

public enum ZebraAnimationType
{
    Online,
    Offline,
    WaitingFiles,
    ExchangeInProcess
}

public interface IZebraAnimationStateProvider : IDisposable
{
    event EventHandler? AnimationTypeUpdateEvent;

    ZebraAnimationType GetAnimationType();
}
