using Torritix.Client.Framework.Agent;
using Torritix.Client.Framework.Common;
using Torritix.SupportAssist.Client.AgentContracts;
using Torritix.SupportAssist.Client.Logger;
using Torritix.SupportAssist.Client.ServiceRegistry;
using Torritix.SupportAssist.Client.Utilities;
using Torritix.UnifiedAgent.Common;
using System.Diagnostics;
using System.Reflection;

namespace Torritix.SupportAssist.Client.Agent.DataMigration
{
    /// <summary>
    /// DataMigration subagent initialize, start the agent and dispose agent
    /// </summary>
    [System.Runtime.Versioning.SupportedOSPlatform("windows")]

    public class DataMigrationSubAgent : IDataMigrationSubAgent
    {

        #region Private Members
       
        private Torritix.Client.Framework.Agent.Agent _agent { get; set; }
       
        /// <summary>
        /// Auto-reset with no initial signal, so StartAgent blocks until SignalAgentToClose or
        /// DisposeAgent sets it once.
        /// </summary>
        private AutoResetEvent _dataMigrationAutoResetEvent = new AutoResetEvent(false);

        /// <summary>
        /// Held while the event or the agent is used or torn down, as the threads that close the
        /// agent may race.
        /// </summary>
        private readonly object _closeLock = new object();

        /// <summary>
        /// Gets or sets the agent wrapper object which is used to interact with dcf agent
        /// </summary>
        private IAgentWrapper _agentWrapper { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// dataMigrationSubAgent constructor
        /// </summary>
        public DataMigrationSubAgent()
        {
            // The config is built before the agent, because the agent framework takes it only in
            // its constructor.
            IAgentConfig agentConfig = GetDataMigrationSubAgentConfig();
            _agent = new Torritix.Client.Framework.Agent.Agent(agentConfig);
            // A fresh instance always has a null wrapper here, so a new AgentWrapper is always
            // created.
            if (_agentWrapper == null)
            {
                _agentWrapper = new AgentWrapper();
            }
        }
        #endregion

        /// <summary>
        /// This method loads the environment for DataMigration sub agent and starts the agent thead
        /// </summary>
        public void StartAgent()
        {

            //Start the thread 
            _agent.StartThread();
            // Called after the agent thread starts and before waiting on it.
            SystemUtility.SetMaxThreadsInThreadPool();
            Logger.Info($"DataMigration agent started with thread id: {Thread.GetCurrentProcessorId()}");
           
            // The framework's "DisposeAgent" event is one of the two ways to release the wait
            // below; the other is SignalAgentToClose.
            _agent.RegisterForEvent("DisposeAgent", DisposeCDMAgent);

            // Spins without sleeping until the wrapper reports the agent started, and does not
            // time out if it never starts.
            while (!_agentWrapper.IsStarted(_agent))
            {
                Thread.Yield();
            }
            // Blocks the calling thread for the agent's whole lifetime; WaitOne with no timeout
            // only returns once the event is set.
            bool IsSignalled = _dataMigrationAutoResetEvent.WaitOne();
            Logger.Info($"exiting DataMigration sub agent. signal status:{IsSignalled}");
            // The field is nulled after disposal so later SignalAgentToClose calls skip the event
            // through the null-conditional.
            lock (_closeLock)
            {
                _dataMigrationAutoResetEvent.Dispose();
                _dataMigrationAutoResetEvent = null;
                // DisposeAgent may already have stopped and nulled the agent on another thread.
                if (_agent != null)
                {
                    _agent.StopThread();
                }
            }
        }

        private void DisposeCDMAgent(object sender, EventManagerArgs e)
        {
            DisposeAgent();
        }

        /// <summary>
        /// Sets the event that releases the wait in StartAgent; does nothing once StartAgent has
        /// disposed it.
        /// </summary>
        public void SignalAgentToClose()
        {
            lock (_closeLock)
            {
                _dataMigrationAutoResetEvent?.Set();
            }
        }
        
        /// <summary>
        /// This method stops and does dispose for the datamigration thread 
        /// </summary>
        public void DisposeAgent()
        {
            // The signal goes first so StartAgent stops waiting before the agent is torn down.
            SignalAgentToClose();
            lock (_closeLock)
            {
                _agent?.StopThread();
                _agent?.Dispose();
                _agent = null;
            }


            Logger.Info("Data Migration agent disposed");
        }

        /// <summary>
        /// This method creates data migration subagent config which would be used by agent framework to initialize
        /// </summary>
        /// <returns>Returns dataMigration subAgentconfig</returns>
        private static IAgentConfig GetDataMigrationSubAgentConfig()
        {
            // The executing assembly's file version is reported as ProductVersion.
            Assembly currentAssembly = Assembly.GetExecutingAssembly();

            //dataMigration subAgentconfig with service id, command id and plugin id.
            IAgentConfig dataMigrationAgentConfig = new UnifiedAgentConfig(new Guid("{FCB2FB0F-DEEF-4AFF-AF5A-40C6FCE89E31}"), new Guid("{abf2703c-5c83-4bd6-bb15-52d89f65ebae}"))
            {
                ProductName = "SupportAssistDataMigrationSubAgent",

                ProductVersion = FileVersionInfo.GetVersionInfo(currentAssembly.Location).FileVersion,

                ServiceName = "SupportAssistDataMigrationSubAgent",

                PluginWildcards = ["Torritix.Client.Framework.Plugin.*dll", "Torritix.SupportAssist.Client.Plugin.DataMigration.dll"],

                AllowUnelevatedExecution = true,
                // Unified agent needs plugins that it depends on.
                PluginsToPublish = new List<Guid> { new Guid("{C81D5A92-9E69-445D-A311-515395FD9377}") },

                LogPrefixName = "DataMigration",
                // Set the valid certificate hash to validate the signer of plugin dll
                ValidCertificateHashes = PluginsInformation.CertificateHash
            };

            return dataMigrationAgentConfig;
        }

        #region Logger

        private static ILogger Logger { get; } = LogManager.GetLogger(typeof(DataMigrationSubAgent));

        #endregion
    }
}
