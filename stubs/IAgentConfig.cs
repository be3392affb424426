// Stand-in for the agent framework's IAgentConfig: only what the stand-in Agent reads.
namespace Torritix.Client.Framework.Common
{
    public interface IAgentConfig
    {
        string ServiceName { get; }

        string ProductVersion { get; }
    }
}
