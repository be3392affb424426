namespace Torritix.SupportAssist.Client.Logger
{
    /// <summary>
    /// Gives each type a logger that writes to standard output with the time, the level and the type's name
    /// </summary>
    public static class LogManager
    {
        public static ILogger GetLogger(Type type) => new ConsoleLogger(type.Name);

        private class ConsoleLogger(string typeName) : ILogger
        {
            public void Info(string message) => Write("INFO", message);

            public void Error(string message) => Write("ERROR", message);

            private void Write(string level, string message) => Console.WriteLine($"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {level} {typeName} {message}");
        }
    }
}
