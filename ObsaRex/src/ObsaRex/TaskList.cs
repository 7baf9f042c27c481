using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using SyvoVan;

namespace ObsaRex
{
    /// <summary>
    /// The upload queue and the history. A background thread runs, one at a time, each queued task
    /// whose Status is Started; a Completed task moves to the history.
    /// </summary>
    public class TaskList
    {
        readonly List<BrivaviaTask> queue = new List<BrivaviaTask>();
        readonly List<BrivaviaTask> history = new List<BrivaviaTask>();
        readonly AutoResetEvent wake = new AutoResetEvent(false);
        int lastID;

        /// <summary>
        /// Raised, on the worker's thread, whenever a task changes.
        /// </summary>
        public event Action<BrivaviaTask> TaskChanged = t => { };

        public TaskList()
        {
            new Thread(Work) { IsBackground = true, Name = "TaskList" }.Start();
        }

        public BrivaviaTask[] Queue { get { lock (queue) return queue.ToArray(); } }
        public BrivaviaTask[] History { get { lock (queue) return history.ToArray(); } }

        public BrivaviaTask this[int taskID] { get { lock (queue) return queue.Concat(history).FirstOrDefault(t => t.TaskID == taskID); } }

        public void AddTask(BrivaviaTask task)
        {
            lock (queue)
            {
                task.TaskID = ++lastID;
                queue.Add(task);
            }
            task.Changed = OnChanged;
            OnChanged(task);
        }

        /// <summary>
        /// Starts a waiting task.
        /// </summary>
        public void Start(BrivaviaTask task)
        {
            if (task.Status == enTaskStatus.Completed || task.Status == enTaskStatus.Started) return;
            task.Status = enTaskStatus.Started;
            OnChanged(task);
        }

        public void ClearHistory()
        {
            lock (queue) history.Clear();
            TaskChanged(null);
        }

        void OnChanged(BrivaviaTask task)
        {
            if (task.Status == enTaskStatus.Completed)
                lock (queue)
                    if (queue.Remove(task)) history.Add(task);
            TaskChanged(task);
            wake.Set();
        }

        void Work()
        {
            while (true)
            {
                BrivaviaTask next;
                lock (queue) next = queue.FirstOrDefault(t => t.Status == enTaskStatus.Started);
                if (next == null) wake.WaitOne();
                else next.Run();
            }
        }
    }
}
