/*
 * Routed event arguments carrying the dates removed from and added to a date selection;
 * InvokeEventHandler calls each DateSelectionChangedEventHandler directly with these arguments.
 */
using System;
using System.Collections.Generic;

namespace Microsoft.Samples.IxsaTec.WPFSamples.DateControls
{
    public class DateSelectionChangedEventArgs : System.Windows.RoutedEventArgs 
    {
        private System.Collections.Generic.List<DateTime> _addedDates;
        private System.Collections.Generic.List<DateTime> _removedDates;

        /// <summary>
        /// Both lists are required and are copied, so later changes the caller makes to
        /// removedDates or addedDates do not show up in the event.
        /// </summary>
        public DateSelectionChangedEventArgs(System.Windows.RoutedEvent id, System.Collections.Generic.IList<DateTime> removedDates, System.Collections.Generic.IList<DateTime> addedDates)
        {
            // Make some defensive copies
            if (removedDates == null)
            {
                throw new ArgumentNullException("removedDates");
            }
            if (addedDates == null)
            {
                throw new ArgumentNullException("addedDates");
            }

            RoutedEvent = id;
            _removedDates = new System.Collections.Generic.List<DateTime>(removedDates);
            _addedDates = new System.Collections.Generic.List<DateTime>(addedDates);
        }
 
        /// <summary>
        /// Shortcut that ties the arguments to MonthCalendar.DateSelectionChangedEvent.
        /// </summary>
        internal DateSelectionChangedEventArgs(
            System.Collections.Generic.IList<DateTime> removedDates,
            System.Collections.Generic.IList<DateTime> addedDates) : this(MonthCalendar.DateSelectionChangedEvent, removedDates, addedDates)
        {
        }
 
        /// <summary>
        /// Empty arguments for the same event: both lists start empty rather than null, so handlers
        /// can iterate them without checks.
        /// </summary>
        internal DateSelectionChangedEventArgs() // blank event
        {
            RoutedEvent = MonthCalendar.DateSelectionChangedEvent;
            _removedDates = new System.Collections.Generic.List<DateTime>(1);
            _addedDates = new System.Collections.Generic.List<DateTime>(1);
        }

        /// <summary>
        /// Handlers get the internal lists themselves, so edits made by one handler are seen by the
        /// next.
        /// </summary>
        public System.Collections.Generic.IList<DateTime> RemovedDates
        {
            get { return _removedDates; }
        }
 
        public System.Collections.Generic.IList<DateTime> AddedDates
        {
            get { return _addedDates; }
        }
 
        protected override void InvokeEventHandler(Delegate genericHandler, object genericTarget)
        {
            // Any handler attached to this event must be a DateSelectionChangedEventHandler;
            // another delegate type fails this cast.
            DateSelectionChangedEventHandler handler = (DateSelectionChangedEventHandler)genericHandler;
            handler(genericTarget, this);
        }
    }
}
