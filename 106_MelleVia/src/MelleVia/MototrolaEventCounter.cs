#region
#endregion

namespace MelleVia {
    public class MototrolaEventCounter {
        public readonly int COUNT_MAX = 20;

        public int LastCount {
            get;
            private set;
        }

        public Symbol.RFID3.Events.STATUS_EVENT_TYPE? LastState {
            get;
            private set;
        }

        /// <summary>
        /// Groups consecutive identical status events into runs and logs each run's state and
        /// length; LastState is null only before the first event.
        /// </summary>
        public void Event(Symbol.RFID3.Events.STATUS_EVENT_TYPE e) {
            if(LastState is null) {
                FirstEvent(e);
                return;
            }

            if(LastState == e) {
                LastCount++;
                // Uses >=, so once a run reaches 20 every further repeat is logged, not just the
                // twentieth.
                if(LastCount >= COUNT_MAX) {
                    PrintState();
                }
            } else {
                // Logs the finished run's state and count before it is replaced, so a change of
                // state writes two log lines: the old run, then the new one at count 1.
                PrintState();
                FirstEvent(e);
            }
        }

        private void FirstEvent(Symbol.RFID3.Events.STATUS_EVENT_TYPE e) {
            LastState = e;
            LastCount = 1;
            PrintState();
        }

        private void PrintState() {
            Log.Write("Last event: '" + LastState.ToString() + "'. Last count: '" + LastCount.ToString() + "'.");
        }
    }
}
