/*
 * Holds a struct of reader protocol settings compared field by field, and a wrapper whose value
 * falls back to a preset after a timed delay. Destructable passes its Reset method to a
 * RepeatingAsyncFunction with the given interval in milliseconds. StartTimer arms that function
 * and Refresh restarts it. When Reset runs, it restores the preset and stops the repeater. The
 * implicit conversion lets the wrapper be read directly as its value.
 */
using System;
using MelleVia.Helpers;

namespace MelleVia.Dorvator.Classes
{
    public struct Gen2Params : IEquatable<Gen2Params>
    {
        public byte Target { get; set; }
        public byte Action { get; set; }
        public byte T { get; set; }
        public byte Q { get; set; }
        public byte StartQ { get; set; }
        public byte MinQ { get; set; }
        public byte MaxQ { get; set; }
        public byte D { get; set; }
        public byte Coding { get; set; }
        public byte P { get; set; }
        public byte Sel { get; set; }
        public byte Session { get; set; }
        public byte G { get; set; }
        public byte Lf { get; set; }

        /// <summary>
        /// True only when all fourteen byte properties match.
        /// </summary>
        public bool Equals(Gen2Params other)
        {
            return Target == other.Target && Action == other.Action && T == other.T && Q == other.Q &&
                   StartQ == other.StartQ && MinQ == other.MinQ && MaxQ == other.MaxQ && D == other.D &&
                   Coding == other.Coding && P == other.P && Sel == other.Sel && Session == other.Session &&
                   G == other.G && Lf == other.Lf;
        }

        /// <summary>
        /// Both operators go straight to the typed Equals, so the struct is never boxed for
        /// comparison.
        /// </summary>
        public static bool operator ==(Gen2Params a, Gen2Params b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(Gen2Params a, Gen2Params b)
        {
            return !a.Equals(b);
        }
    }

    internal class Destructable<T>
    {
        T _object;
        readonly object _lock = new object();

        public T Object
        {
            get { return _object; }
            set
            {
                // Writes take the lock; reads return the field directly.
                lock (_lock)
                {
                    _object = value;
                }
            }
        }

        readonly T _resetValue;
        /// <summary>
        /// The constructor sets this to Reset before building the repeater, because the repeater
        /// receives the delegate at that moment; assigning another action later does not change
        /// what the repeater was given.
        /// </summary>
        public Action ResetAction { private get; set; }
        readonly RepeatingAsyncFunction _repeater;

        public Destructable(T @object, T resetValue, int ms)
        {
            Object = @object;
            _resetValue = resetValue;
            ResetAction = Reset;
            _repeater = new RepeatingAsyncFunction(ResetAction, ms);
        }

        /// <summary>
        /// Stops, then starts the repeater, for callers that want the reset timing to begin again.
        /// </summary>
        public void Refresh()
        {
            StopTimer();
            StartTimer();
        }

        public void StartTimer()
        {
            _repeater.Start(false);
        }

        public void StopTimer()
        {
            _repeater.Stop();
        }

        private void Reset()
        {
            // Uses the locked setter, then stops the repeater, so a further reset needs StartTimer
            // or Refresh.
            Object = _resetValue;
            _repeater.Stop();
        }

        /// <summary>
        /// Reads Object; converting a null wrapper throws NullReferenceException.
        /// </summary>
        public static implicit operator T(Destructable<T> @this)
        {
            return @this.Object;
        }
    }
}
