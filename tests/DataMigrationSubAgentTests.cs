/*
 * Checks that StartAgent keeps its thread busy until SignalAgentToClose is called, and then
 * returns.
 */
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
        // A thread still alive after half a second shows StartAgent waits.
        Assert.False(thread.Join(500));
        agent.SignalAgentToClose();
        Assert.True(thread.Join(30000));
    }
}
