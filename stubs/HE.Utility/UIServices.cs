/*
 * Stand-in for HE.Utility's UIServices, which no package registry serves: only the member Central
 * Pro calls. SetBusyState shows the WPF wait cursor until the dispatcher is idle again.
 */
using System;
using System.Windows.Input;
using System.Windows.Threading;

namespace HE.Utility
{
    public static class UIServices
    {
        private static bool _isBusy;

        public static void SetBusyState()
        {
            if (_isBusy) return;
            _isBusy = true;
            Mouse.OverrideCursor = Cursors.Wait;
            var dispatcher = Dispatcher.CurrentDispatcher;
            dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
            {
                _isBusy = false;
                Mouse.OverrideCursor = null;
            }));
        }
    }
}
