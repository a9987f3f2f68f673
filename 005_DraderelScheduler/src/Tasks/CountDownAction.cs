using System;

namespace Draderel.Scheduler.Tasks
{
    /// <summary>
    /// Runs its action once, when it is armed and every CountUp has been matched by a CountDown,
    /// provided no CountDown reported a failure.
    /// </summary>
    public class CountDownAction
    {
        private readonly object locker = new object();
        private readonly Action action;
        private int count;
        private bool armed;
        private bool failed;
        private bool done;

        public CountDownAction(int count, Action action)
        {
            this.count = count;
            this.action = action;
        }

        public void CountUp()
        {
            lock (locker)
                count++;
        }

        public void CountDown(bool success)
        {
            lock (locker)
            {
                count--;
                failed |= !success;
            }
            Fire();
        }

        public void Arm()
        {
            lock (locker)
                armed = true;
            Fire();
        }

        private void Fire()
        {
            lock (locker)
            {
                if (!armed || done || failed || count > 0)
                    return;
                done = true;
            }
            action();
        }
    }
}
