namespace Torritix.SupportAssist.Client.Agent.DataMigration
{
    /// <summary>
    /// Calls may come from the framework's event, the unhandled-exception handler or the main
    /// thread.
    /// </summary>
    public interface IDataMigrationSubAgent
    {
        /// <summary>
        /// This method starts the dataMigration Subagent
        /// </summary>
        void StartAgent();

        /// <summary>
        /// This method Signal the dataMigration Subagent
        /// </summary>
        void SignalAgentToClose();

        /// <summary>
        /// This method disposes the dataMigration Subagent
        /// </summary>
        void DisposeAgent();
    }
}
