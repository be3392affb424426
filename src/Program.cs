using Torritix.SupportAssist.Client.Logger;
using Torritix.SupportAssist.Client.Utilities;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Torritix.SupportAssist.Client.Agent.DataMigration
{
    [System.Runtime.Versioning.SupportedOSPlatform("windows")]

    public static class Program
    {
        #region Private Members
        private static IDataMigrationSubAgent _dataMigrationAgent { get; set; }

        private static ILogger Logger { get; } = LogManager.GetLogger(typeof(Program));

        #endregion


        /// <summary>
        /// Main entry point for DataMigration agent after agent initialized with default config
        /// </summary>
        /// <param name="args">no args passed</param>
        private static void Main(string[] args)
        {
            // Uses the assembly's GuidAttribute as the single-instance mutex name; GetValue(0)
            // throws if the attribute is absent.
            GuidAttribute mutexName = (GuidAttribute)Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(GuidAttribute), false).GetValue(0);
            // A second instance does nothing and exits at once.
            if (SystemUtility.IsFirstInstance(mutexName.Value))
            {
                InitializeAgent();
                // Returns only after the agent is signalled, so the mutex stays held while the
                // agent runs.
                StartAgentService();
                SystemUtility.ReleaseMutex();
            }
        }
        /// <summary>
        /// Creates DataMigration agent instance.
        /// </summary>
        private static void InitializeAgent()
        {
            if (_dataMigrationAgent == null)
            {
                _dataMigrationAgent = new DataMigrationSubAgent();
            }
        }

        /// <summary>
        /// Starts DataMigration agent.
        /// </summary>
        private static void StartAgentService()
        {
            try
            {
                // The handler is added before StartAgent so faults on other threads still dispose
                // the agent.
                AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
                _dataMigrationAgent.StartAgent();
            }
            catch (Exception ex)
            {
                // Only the message is logged, without the stack trace, and the process then exits
                // normally.
                Logger.Error("Error occurred while running DataMigration Sub Agent process. " + ex.Message);
            }
        }

        /// <summary>
        /// This method gets invoked when the service unexpectedly terminatas DataMigration Agent
        /// </summary>
        /// <param name="sender">object containing DCFAgent Instance</param>
        /// <param name="e"> eventtype which will be strictly an exception</param>
        private static void CurrentDomain_UnhandledException(object sender, EventArgs e)
        {
           
            if (_dataMigrationAgent != null)
            {
                // Disposing sets the close signal, which releases StartAgent if it is still
                // waiting.
                _dataMigrationAgent.DisposeAgent();
            }
            _dataMigrationAgent = null;
            Logger.Error("DataMigration sub agent exited");        
        }
    }
}
