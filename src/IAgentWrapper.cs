namespace Torritix.SupportAssist.Client.AgentContracts
{
    /// <summary>
    /// Used to interact with the agent framework's agent
    /// </summary>
    public interface IAgentWrapper
    {
        bool IsStarted(Torritix.Client.Framework.Agent.Agent agent);
    }
}
