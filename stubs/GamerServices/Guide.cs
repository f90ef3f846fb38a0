// Stand-in for the Xbox gamer services' Guide (Microsoft.Xna.Framework.GamerServices.Guide).
// Nothing is drawn: a message box or compose-message screen is written to standard output and stays
// up until the next GamerServicesComponent.Update, which answers it as if its focus button were
// pressed. The game is always an unpaid trial unless a test sets SimulateTrialMode to false.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
        // The screen that is up (null when none), the answer it completes with and its callback.
        static TaskCompletionSource<int?> shown;
        static int? shownResult;
        static AsyncCallback shownCallback;

        /// <summary>
        /// True (the default) is an unpaid trial. Only a test's own assignment makes it false; the
        /// marketplace never changes it.
        /// </summary>
        public static bool SimulateTrialMode { get; set; } = true;

        public static bool IsTrialMode
        {
            get { return SimulateTrialMode; }
        }

        /// <summary>
        /// True from a Begin call until the next GamerServicesComponent.Update answers it.
        /// </summary>
        public static bool IsVisible
        {
            get { return shown != null; }
        }

        public static IAsyncResult BeginShowMessageBox(PlayerIndex player, string title, string text, IEnumerable<string> buttons,
            int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            return BeginShowMessageBox(title, text, buttons, focusButton, icon, callback, state);
        }

        /// <summary>
        /// Writes the box to standard output. It completes with focusButton, and AsyncState is state.
        /// </summary>
        public static IAsyncResult BeginShowMessageBox(string title, string text, IEnumerable<string> buttons,
            int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            return Show("[Guide] Message box (" + icon + "): " + title + Environment.NewLine + text + Environment.NewLine +
                "[Guide] Buttons: " + string.Join(" | ", buttons) + " (focus " + focusButton + ")", focusButton, callback, state);
        }

        /// <summary>
        /// Returns the index of the button that closed the box.
        /// </summary>
        public static int? EndShowMessageBox(IAsyncResult result)
        {
            return Closed(result).Result;
        }

        public static void ShowMarketplace(PlayerIndex player)
        {
            Console.WriteLine("[Guide] Marketplace for " + player + " (the stand-in never unlocks the full game)");
        }

        /// <summary>
        /// Writes the text and the recipients' gamertags to standard output; completes like a message box.
        /// </summary>
        public static IAsyncResult BeginShowComposeMessage(PlayerIndex player, string text, IEnumerable<Gamer> recipients,
            AsyncCallback callback, object state)
        {
            string to = recipients == null ? "" : string.Join(", ", recipients.Select(gamer => gamer.Gamertag));
            return Show("[Guide] Message to: " + to + Environment.NewLine + text, null, callback, state);
        }

        public static void EndShowComposeMessage(IAsyncResult result)
        {
            Closed(result);
        }

        /// <summary>
        /// Called by GamerServicesComponent.Update: closes the screen that is up with its answer.
        /// IsVisible is false before the callback runs, so the callback may show the next box.
        /// </summary>
        internal static void CloseShown()
        {
            if (shown == null)
                return;
            TaskCompletionSource<int?> box = shown;
            AsyncCallback callback = shownCallback;
            shown = null;
            shownCallback = null;
            box.SetResult(shownResult);
            if (callback != null)
                callback(box.Task);
        }

        static IAsyncResult Show(string screen, int? result, AsyncCallback callback, object state)
        {
            if (shown != null)
                throw new GuideAlreadyVisibleException("The Guide is already visible.");
            Console.WriteLine(screen);
            shown = new TaskCompletionSource<int?>(state);
            shownResult = result;
            shownCallback = callback;
            return shown.Task;
        }

        // The Begin calls' result, which must have been closed (waiting for it would never end).
        static Task<int?> Closed(IAsyncResult result)
        {
            Task<int?> task = (Task<int?>)result;
            if (!task.IsCompleted)
                throw new InvalidOperationException("The Guide screen has not been closed yet.");
            return task;
        }
    }
}
