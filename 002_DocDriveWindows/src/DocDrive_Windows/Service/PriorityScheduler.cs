using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace DocDrive_Windows.Service
{
    /// <summary>
    /// Task scheduler whose tasks run on background threads of one priority (sync work runs at
    /// Lowest, database writes at AboveNormal).
    /// </summary>
    public class PriorityScheduler : TaskScheduler
    {
        public static readonly PriorityScheduler AboveNormal = new PriorityScheduler(ThreadPriority.AboveNormal);
        public static readonly PriorityScheduler Lowest = new PriorityScheduler(ThreadPriority.Lowest);

        private readonly BlockingCollection<Task> _tasks = new BlockingCollection<Task>();
        private readonly ThreadPriority _priority;
        private readonly int _maximumConcurrencyLevel = Math.Max(2, Environment.ProcessorCount);
        private Thread[] _threads;

        [ThreadStatic]
        private static PriorityScheduler _currentThreadScheduler;

        public PriorityScheduler(ThreadPriority priority)
        {
            _priority = priority;
        }

        public override int MaximumConcurrencyLevel
        {
            get { return _maximumConcurrencyLevel; }
        }

        protected override IEnumerable<Task> GetScheduledTasks()
        {
            return _tasks;
        }

        protected override void QueueTask(Task task)
        {
            _tasks.Add(task);
            lock (_tasks)
            {
                if (_threads != null)
                {
                    return;
                }
                _threads = new Thread[_maximumConcurrencyLevel];
                for (int i = 0; i < _threads.Length; i++)
                {
                    _threads[i] = new Thread(() =>
                    {
                        _currentThreadScheduler = this;
                        foreach (Task t in _tasks.GetConsumingEnumerable())
                        {
                            TryExecuteTask(t);
                        }
                    })
                    {
                        Name = "PriorityScheduler: " + _priority,
                        Priority = _priority,
                        IsBackground = true
                    };
                    _threads[i].Start();
                }
            }
        }

        protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
        {
            // Only on this scheduler's own threads, so a task that waits for another one it queued here
            // runs it itself instead of waiting for a free thread.
            return _currentThreadScheduler == this && TryExecuteTask(task);
        }
    }
}
