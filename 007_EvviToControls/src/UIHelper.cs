using System;
using System.Windows.Threading;
using System.Windows.Input;
using System.Windows;

namespace EvviTo.Controls
{
    /// <summary>
    /// Shows a wait cursor until the dispatcher next becomes idle, so callers never have to clear
    /// it themselves.
    /// </summary>
    public static class UIHelper
    {
        /// <summary>
        /// The is busy
        /// </summary>
        private static bool IsBusy;

        /// <summary>
        /// Sets the busy state.
        /// </summary>
        public static void SetBusyState()
        {
            SetBusyState(true);
        }

        /// <summary>
        /// Sets the busy state.
        /// </summary>
        /// <param name="busy">if set to <c>true</c> [busy].</param>
        private static void SetBusyState(bool busy)
        {
            // Repeat calls while already busy do nothing, so only one timer is ever pending.
            if (busy != IsBusy)
            {
                IsBusy = busy;
                Mouse.OverrideCursor = busy ? Cursors.Wait : null;

                if (IsBusy)
                {
                    // A zero-interval timer at ApplicationIdle priority fires only after the
                    // queued UI work has run. The dispatcher keeps the timer alive until it is
                    // stopped.
                    new DispatcherTimer(TimeSpan.FromSeconds(0), DispatcherPriority.ApplicationIdle, dispatcherTimer_Tick, Application.Current.Dispatcher);
                }
            }
        }

        /// <summary>
        /// Handles the Tick event of the dispatcherTimer control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private static void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            var dispatcherTimer = sender as DispatcherTimer;
            if (dispatcherTimer != null)
            {
                // Resets the cursor before stopping the timer, so the next SetBusyState call can
                // start a new one.
                SetBusyState(false);
                dispatcherTimer.Stop();
            }
        }
    }

   
}
