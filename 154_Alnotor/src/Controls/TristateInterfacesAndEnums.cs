using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Java.Lang;
using Alnotor.Controls;

namespace Alnotor.Controls
{
    public interface ITristateCheckable
    {
        /// <summary>
        /// Change checked state to the next or come back to the first state.
        /// </summary>
        void Toggle();

        /// <summary>
        /// Gets or sets the checked state.
        /// </summary>
        TristateState State { get; set; }
    }

    public interface IQuadStateCheckable
    {
        void Toggle();
        QuadState QuadState { get; set; }
    }

    public enum TriStateDesign
    {
        Large,
        Slim,
        Android,
        NOSIDEWAYS
    }

    /// <summary>
    /// The numeric values give the order in which Toggle moves through the states.
    /// </summary>
    public enum TristateState
    {
        Left = 0,
        Middle = 1,
        Right = 2
    }

    /// <summary>
    /// Runs from Left to Right through two middle states.
    /// </summary>
    public enum QuadState
    {
        Left = 0,
        Middle1 = 1,
        Middle2 = 2,
        Right = 3
    }
}

namespace Alnotor.Controls
{
    public interface ITristateSwitchObserver
    {
        /// <summary>
        /// Called when the switch moves to another state.
        /// </summary>
        void OnCheckStateChange(TristateSwitch switchView, TristateState state);
    }
}
