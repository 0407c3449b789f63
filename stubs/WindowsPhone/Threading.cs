// Stand-in of the Windows Phone runtime's System.Windows.Threading, which no registry serves:
// only the members that the compiled code calls.
namespace System.Windows.Threading
{
    public class Dispatcher
    {
        /// <summary>
        /// There is no UI thread here: the action runs at once on the calling thread.
        /// </summary>
        public void BeginInvoke(Action a)
        {
            a();
        }
    }

    public class DispatcherTimer
    {
        private System.Threading.Timer m_Timer;

        public TimeSpan Interval { get; set; }

        public event EventHandler Tick;

        public void Start()
        {
            Stop();
            m_Timer = new System.Threading.Timer(
                delegate(object state) { Tick?.Invoke(this, EventArgs.Empty); },
                null, Interval, Interval);
        }

        public void Stop()
        {
            if (m_Timer != null)
            {
                m_Timer.Dispose();
                m_Timer = null;
            }
        }
    }
}
