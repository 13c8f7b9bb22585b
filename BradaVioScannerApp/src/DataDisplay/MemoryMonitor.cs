using System;
using System.Timers;

namespace BradaVio.ScannerApp.DataDisplay
{
    /// <summary>
    /// Watches the memory the program's collected data takes and raises MemoryLow once each time
    /// it grows past the limit: SCANNER_MEMORY_LIMIT_MB megabytes if that environment variable
    /// is set, else 512.
    /// </summary>
    internal static class MemoryMonitor
    {
        private const int CHECK_INTERVAL = 1000;
        private const long DEFAULT_LIMIT_MB = 512;

        private static long s_limit = ReadLimit();
        private static bool s_low;
        private static System.Windows.Forms.Timer s_timer;
        private static ElapsedEventHandler s_memoryLow;

        /// <summary>
        /// Raised on the UI thread when memory use passed the limit; the first handler added starts
        /// the checks.
        /// </summary>
        public static event ElapsedEventHandler MemoryLow
        {
            add
            {
                s_memoryLow += value;
                if (s_timer == null)
                {
                    s_timer = new System.Windows.Forms.Timer();
                    s_timer.Interval = CHECK_INTERVAL;
                    s_timer.Tick += OnTick;
                    s_timer.Start();
                }
            }
            remove
            {
                s_memoryLow -= value;
            }
        }

        /// <summary>
        /// Raises the limit by half, for a user who chose to go on collecting.
        /// </summary>
        public static void RelaxLimit()
        {
            s_limit += s_limit / 2;
        }

        private static long ReadLimit()
        {
            long megabytes;
            if (!long.TryParse(Environment.GetEnvironmentVariable("SCANNER_MEMORY_LIMIT_MB"), out megabytes))
            {
                megabytes = DEFAULT_LIMIT_MB;
            }
            return megabytes * 1024 * 1024;
        }

        // The timer stops while the handlers run, as they may show a modal dialog.
        private static void OnTick(object sender, EventArgs e)
        {
            if (s_memoryLow == null)
            {
                return;
            }
            bool low = GC.GetTotalMemory(false) > s_limit;
            if (low && !s_low)
            {
                s_low = true;
                s_timer.Stop();
                s_memoryLow(null, null);
                s_timer.Start();
            }
            else
            {
                s_low = low;
            }
        }
    }
}
