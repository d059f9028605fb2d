/*
 * Ties named background operations to the shared progress dialog and its cancel button.
 * ShowProgress registers a cancellation source under a name and shows the dialog, workers fetch
 * the token by name, and HideProgress disposes that name's source and hides the dialog once none
 * remain. A cancel from the dialog cancels and drops every registered source at once. All access
 * to the dictionary goes through one lock on it.
 */
using System.Collections.Generic;
using System.Threading;

namespace Alnotor.CompactForms
{
    public class ProgressCancellationService
    {
        private static Dictionary<string, CancellationTokenSource> cancellationTokenSources;

        static ProgressCancellationService()
        {
            cancellationTokenSources = new Dictionary<string, CancellationTokenSource>();

            // Runs once when the type is first used, so cancel handling is wired before any
            // progress is shown.
            ProgressDialogCustom.Cancel += ProgressDialogCustom_Cancel;
        }

        public static CancellationToken GetCancellationToken(string name)
        {
            lock (cancellationTokenSources)
            {
                CancellationTokenSource cts = null;
                if (!cancellationTokenSources.TryGetValue(name, out cts))
                {
                    // An unknown name, including one already hidden or cancelled, gets a token
                    // that can never be cancelled.
                    return CancellationToken.None;
                }

                return cts.Token;
            }
        }

        public static void ShowProgress(string name)
        {
            lock (cancellationTokenSources)
            {
                CancellationTokenSource cts = null;

                // Showing again under a registered name keeps its existing source, so tokens
                // handed out earlier stay tied to it.
                if (!cancellationTokenSources.TryGetValue(name, out cts))
                {
                    cts = new CancellationTokenSource();
                    cancellationTokenSources.Add(name, cts);
                }

                ProgressDialogCustom.Show("", null);
            }
        }

        public static void HideProgress(string name)
        {
            bool noneLeft;
            lock (cancellationTokenSources)
            {
                CancellationTokenSource cts = null;
                if (cancellationTokenSources.TryGetValue(name, out cts))
                {
                    cancellationTokenSources.Remove(name);
                    // After removal the name starts with a fresh source on its next ShowProgress.
                    cts.Dispose();
                }

                noneLeft = cancellationTokenSources.Count == 0;
            }

            // The dialog is hidden only once no registered operation remains, outside the lock:
            // the hide waits for the UI thread, whose Cancel handler takes the lock.
            if (noneLeft)
            {
                ProgressDialogCustom.Hide("");
            }
        }

        private static void ProgressDialogCustom_Cancel(object sender, CancelEventArgs e)
        {
            lock (cancellationTokenSources)
            {
                foreach (var kv in cancellationTokenSources)
                {
                    // Cancels every source, not only one, then empties the dictionary, so a later
                    // HideProgress finds none left and hides the dialog.
                    kv.Value.Cancel();
                    kv.Value.Dispose();
                }
                cancellationTokenSources.Clear();
            }
        }
    }
}
