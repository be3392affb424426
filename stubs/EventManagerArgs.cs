// Stand-in for the agent framework's EventManagerArgs.
namespace Torritix.Client.Framework.Common
{
    public class EventManagerArgs : EventArgs
    {
    }
}
