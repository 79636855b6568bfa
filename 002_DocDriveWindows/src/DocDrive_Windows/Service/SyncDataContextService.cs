using System;
using System.Threading;
using System.Threading.Tasks;

namespace DocDrive_Windows.Service
{
    /// <summary>
    /// Serialises every use of the one shared DBEntities context (DBHelper.GetCurrentContext()):
    /// UI and background threads run their database work through SafeCall, one at a time.
    /// </summary>
    public class SyncDataContextService
    {
        private readonly object _lock = new object();

        public void SafeCall(Action action)
        {
            lock (_lock)
            {
                action();
            }
        }

        public T SafeCall<T>(Func<T> func)
        {
            lock (_lock)
            {
                return func();
            }
        }

        /// <summary>
        /// Runs the work on a thread of the given scheduler (its priority) and waits for it.
        /// </summary>
        public void SafeCall(Action action, TaskScheduler scheduler)
        {
            Task.Factory.StartNew(() => SafeCall(action), CancellationToken.None, TaskCreationOptions.None, scheduler)
                .GetAwaiter().GetResult();
        }
    }
}
