// Stand-in for the agent framework's UnifiedAgentConfig: it only holds the settings; no plugin
// is loaded and no signer certificate is checked.
using Torritix.Client.Framework.Common;

namespace Torritix.UnifiedAgent.Common
{
    public class UnifiedAgentConfig(Guid serviceId, Guid commandId) : IAgentConfig
    {
        public Guid ServiceId { get; } = serviceId;

        public Guid CommandId { get; } = commandId;

        public string ProductName { get; set; }

        public string ProductVersion { get; set; }

        public string ServiceName { get; set; }

        public List<string> PluginWildcards { get; set; }

        public bool AllowUnelevatedExecution { get; set; }

        public List<Guid> PluginsToPublish { get; set; }

        public string LogPrefixName { get; set; }

        public List<string> ValidCertificateHashes { get; set; }
    }
}
