using System.Collections.Generic;
using UnityEngine;
using Zenject;
using zaltanix.taskmanager;

namespace zaltanix.kernel
{
    /// <summary>
    /// Runs its tasks one after another, starting with the bound start task.
    /// </summary>
    public class Kernel : MonoBehaviour
    {
        [Inject]
        private Task _startTask;

        private readonly Queue<Task> _tasks = new Queue<Task>();
        private Task _currentTask;

        void Start()
        {
            Run(_startTask);
        }

        public void Run(Task task)
        {
            _tasks.Enqueue(task);
            if (_currentTask == null)
            {
                RunNext();
            }
        }

        private void RunNext()
        {
            _currentTask = _tasks.Count > 0 ? _tasks.Dequeue() : null;
            if (_currentTask != null)
            {
                Debug.Log("Kernel: " + _currentTask.GetType().Name + " started");
                _currentTask.Start(OnTaskCompleted);
            }
        }

        private void OnTaskCompleted()
        {
            Debug.Log("Kernel: " + _currentTask.GetType().Name + " completed");
            RunNext();
        }
    }
}
