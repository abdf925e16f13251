using System;
using System.Threading;
using System.Windows.Forms;

namespace VehicleVideoPlayer
{
    /// <summary>
    /// Runs actions on the UI thread for code that is called from the players' threads. Every
    /// window that calls Init calls Dispose once when it closes; the context stays until the last
    /// of them is gone, so closing a child window leaves the main window's updates working.
    /// </summary>
    public static class UISync
    {
        private static readonly object _Lock = new object();
        private static SynchronizationContext _Context;
        private static int _UIThreadId;
        private static int _Users;

        public static void Init(Control control)
        {
            lock (_Lock)
            {
                if (_Users++ == 0)
                {
                    _UIThreadId = Thread.CurrentThread.ManagedThreadId;
                    _Context = SynchronizationContext.Current as WindowsFormsSynchronizationContext ?? new WindowsFormsSynchronizationContext();
                }
            }
        }

        public static void Execute(Action action)
        {
            SynchronizationContext context = _Context;
            if (context == null)
                return;
            if (Thread.CurrentThread.ManagedThreadId == _UIThreadId)
                action();
            else
                context.Post(state => action(), null);
        }

        public static void Dispose()
        {
            lock (_Lock)
            {
                if (_Users > 0 && --_Users == 0)
                    _Context = null;
            }
        }
    }
}
