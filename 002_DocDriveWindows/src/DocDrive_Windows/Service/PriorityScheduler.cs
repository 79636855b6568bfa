using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace DocDrive_Windows.Service
{
    /// <summary>
    /// Task scheduler whose tasks run on background threads of one priority (sync work runs at
    /// Lowest, database writes at AboveNormal). Each task gets a thread of its own: a sync task waits
    /// for the shelf tasks it queued here, and on a fixed few threads a few such waits left no thread
    /// to run what they wait for.
    /// </summary>
    public class PriorityScheduler : TaskScheduler
    {
        public static readonly PriorityScheduler AboveNormal = new PriorityScheduler(ThreadPriority.AboveNormal);
        public static readonly PriorityScheduler Lowest = new PriorityScheduler(ThreadPriority.Lowest);

        private readonly ThreadPriority _priority;

        [ThreadStatic]
        private static PriorityScheduler _currentThreadScheduler;

        public PriorityScheduler(ThreadPriority priority)
        {
            _priority = priority;
        }

        protected override IEnumerable<Task> GetScheduledTasks()
        {
            return Enumerable.Empty<Task>();
        }

        protected override void QueueTask(Task task)
        {
            new Thread(() =>
            {
                _currentThreadScheduler = this;
                TryExecuteTask(task);
            })
            {
                Name = "PriorityScheduler: " + _priority,
                Priority = _priority,
                IsBackground = true
            }.Start();
        }

        protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
        {
            // Only on this scheduler's own threads, so a task that waits for another one it queued here
            // runs it itself instead of waiting for a thread.
            return _currentThreadScheduler == this && TryExecuteTask(task);
        }
    }
}
