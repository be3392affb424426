namespace Torritix.SupportAssist.Client.ServiceRegistry
{
    /// <summary>
    /// What the agent needs to know of its plugins
    /// </summary>
    public static class PluginsInformation
    {
        /// <summary>
        /// Thumbprints of the certificates trusted to sign plugin DLLs. None is known, so none is trusted.
        /// </summary>
        public static List<string> CertificateHash { get; } = [];
    }
}
