using Torritix.SupportAssist.Client.Agent.DataMigration;
using Xunit;

public class DataMigrationSubAgentTests
{
    [Fact]
    public void SignalAgentToCloseReleasesStartAgent()
    {
        DataMigrationSubAgent agent = new DataMigrationSubAgent();
        Thread thread = new Thread(agent.StartAgent) { IsBackground = true };
        thread.Start();
        Assert.False(thread.Join(500));
        agent.SignalAgentToClose();
        Assert.True(thread.Join(30000));
    }

    // Signals that still come while StartAgent disposes the event must not throw.
    [Fact]
    public void SignalAgentToCloseWhileStartAgentEnds()
    {
        for (int i = 0; i < 100; i++)
        {
            DataMigrationSubAgent agent = new DataMigrationSubAgent();
            Thread thread = new Thread(agent.StartAgent) { IsBackground = true };
            thread.Start();
            while (thread.IsAlive)
            {
                agent.SignalAgentToClose();
            }
        }
    }
}
