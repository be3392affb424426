using Torritix.SupportAssist.Client.AgentContracts;

namespace Torritix.SupportAssist.Client.ServiceRegistry
{
    /// <summary>
    /// Answers from the agent itself
    /// </summary>
    public class AgentWrapper : IAgentWrapper
    {
        public bool IsStarted(Torritix.Client.Framework.Agent.Agent agent) => agent.IsStarted;
    }
}
