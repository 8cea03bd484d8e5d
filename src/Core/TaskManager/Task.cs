using System;

namespace zaltanix.taskmanager
{
    public abstract class Task
    {
        private Action _onComplete;

        public void Start(Action onComplete)
        {
            _onComplete = onComplete;
            DoStart();
        }

        protected abstract void DoStart();

        protected void Complete()
        {
            _onComplete?.Invoke();
        }
    }
}
