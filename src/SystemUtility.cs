namespace Torritix.SupportAssist.Client.Utilities
{
    /// <summary>
    /// Process-wide helpers: the single-instance mutex and the thread pool's size
    /// </summary>
    public static class SystemUtility
    {
        private const int MaxThreadsInThreadPool = 50;

        private static Mutex _instanceMutex;

        /// <summary>
        /// Takes and holds the named mutex; true only where this process created it
        /// </summary>
        public static bool IsFirstInstance(string name)
        {
            _instanceMutex = new Mutex(true, name, out bool createdNew);
            return createdNew;
        }

        /// <summary>
        /// Releases the mutex taken by IsFirstInstance, on the thread that took it
        /// </summary>
        public static void ReleaseMutex()
        {
            _instanceMutex.ReleaseMutex();
            _instanceMutex.Dispose();
        }

        /// <summary>
        /// Caps the thread pool; the pool refuses a cap below the processor count
        /// </summary>
        public static void SetMaxThreadsInThreadPool()
        {
            int maxThreads = Math.Max(MaxThreadsInThreadPool, Environment.ProcessorCount);
            ThreadPool.SetMaxThreads(maxThreads, maxThreads);
        }
    }
}
