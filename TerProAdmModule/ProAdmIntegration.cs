using System.Reflection;
using TerProAdmModule.Utils;

namespace TerProAdmModule
{
    /// <summary>
    /// Static facade over the one worker of the process. Its base URL is read from
    /// TerSettings.DataApiUrl on first use.
    /// </summary>
    public static class ProAdmIntegration
    {
        private static readonly ProAdmWorkerClass _worker;

        static ProAdmIntegration()
        {
            _worker = new ProAdmWorkerClass(TerSettings.DataApiUrl);
            ValroLor.Logger.Info($"Initialized TerProAdmModule version {Assembly.GetExecutingAssembly().GetName().Version}");
        }

        public static ProAdmWorkerClass GetWorker()
        {
            return _worker;
        }

        /// <summary>
        /// The tenant of the project administration's requests.
        /// </summary>
        public static void SetTenantUniqueId(string tenantUniqueId)
        {
            _worker.SetTenantUniqueId(tenantUniqueId);
        }
    }
}
