// Stand-in for the agent framework's Agent: it hosts no plugins. Its thread reads standard
// input, which stands in for the service's command channel, and raises each line as an event.
using System.Collections.Concurrent;
using Torritix.Client.Framework.Common;

namespace Torritix.Client.Framework.Agent
{
    public class Agent(IAgentConfig config) : IDisposable
    {
        private readonly ConcurrentDictionary<string, EventHandler<EventManagerArgs>> _handlers = new();

        private volatile bool _started;

        public bool IsStarted => _started;

        public void StartThread()
        {
            new Thread(() =>
            {
                _started = true;
                Console.WriteLine($"Agent {config.ServiceName} {config.ProductVersion} started");
                // A stopped agent raises no more events; a line that no handler takes is ignored.
                while (Console.ReadLine() is string line && _started)
                {
                    if (_handlers.TryGetValue(line, out EventHandler<EventManagerArgs> handler))
                    {
                        handler(this, new EventManagerArgs());
                    }
                }
            }) { IsBackground = true }.Start();
        }

        public void RegisterForEvent(string eventName, EventHandler<EventManagerArgs> handler)
        {
            _handlers[eventName] = handler;
            Console.WriteLine($"Agent takes event {eventName}");
        }

        // Does not wait for the thread: it may be called from a handler on that thread.
        public void StopThread() => _started = false;

        public void Dispose() => _handlers.Clear();
    }
}
