// Stands in for the phone's System.Windows.Threading.DispatcherTimer: its ticks are run by the device
// on its one UI thread.
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace System.Windows.Threading
{
    public class DispatcherTimer
    {
        private static readonly List<DispatcherTimer> started = new List<DispatcherTimer>();

        private DateTime due;

        public TimeSpan Interval { get; set; }

        public event EventHandler Tick;

        public void Start()
        {
            due = DateTime.Now + Interval;
            if (!started.Contains(this))
                started.Add(this);
        }

        /// <summary>
        /// Ticks each started timer that is due; returns the milliseconds until the next is due.
        /// </summary>
        internal static int TickDue()
        {
            foreach (var timer in started.ToArray())
            {
                if (timer.due <= DateTime.Now)
                {
                    timer.due = DateTime.Now + timer.Interval;
                    timer.Tick?.Invoke(timer, EventArgs.Empty);
                }
            }
            if (started.Count == 0)
                return Timeout.Infinite;
            return (int)Math.Max(0, started.Min(timer => (timer.due - DateTime.Now).TotalMilliseconds));
        }
    }
}
