using System.Diagnostics;

namespace Obrotro.CMI.PSE.Core.Classes
{
    /// <summary>
    /// A timer for profiling sections: measures the time between Start and Stop, in seconds.
    /// </summary>
    public class HighPerformanceTimer
    {
        private readonly Stopwatch m_stopwatch = new Stopwatch();

        public void Start()
        {
            m_stopwatch.Start();
        }

        public void Stop()
        {
            m_stopwatch.Stop();
        }

        public void Reset()
        {
            m_stopwatch.Reset();
        }

        public bool IsRunning
        {
            get { return m_stopwatch.IsRunning; }
        }

        /// <summary>The time measured so far, in seconds.</summary>
        public decimal TotalDuration
        {
            get { return (decimal)m_stopwatch.ElapsedTicks / Stopwatch.Frequency; }
        }
    }
}
