/*
 * Forwards the project administration calls to one ProAdmApi and owns the notification connection,
 * which reads its sign-in token from that api on each connect. Response codes reach the caller
 * through the out or ref parameters, as the api sets them.
 */
using System.Collections.Generic;
using TerProAdmModule.ApiModels;

namespace TerProAdmModule
{
    /// <summary>
    /// Wraps ProAdmApi and the notification connection of the signed-in user.
    /// </summary>
    public class ProAdmWorkerClass
    {
        private readonly ProAdmApi _api;

        /// <summary>
        /// Raised by HelpEventInvoke; the host shows the help page.
        /// </summary>
        public event HelpAction OnHelpEvent;

        public ProAdmWorkerClass(string url)
        {
            _api = new ProAdmApi(url);
            // The token is read through the lambda at each connect, so a token the api gets later
            // is still used.
            SignalR = new SignalRConnection(url, () => _api.AccessToken);
        }

        /// <summary>
        /// The connection to the data server's notification hub. It connects on EnsureConnected.
        /// </summary>
        public SignalRConnection SignalR { get; private set; }

        public bool HelpEventInvoke(string helpKey)
        {
            // With no handler attached, the help counts as not shown.
            return OnHelpEvent?.Invoke(helpKey) ?? false;
        }

        public void SetTenantUniqueId(string tenantUniqueId)
        {
            _api.SetTenantUniqueId(tenantUniqueId);
        }

        public UserDetails GetUserDetails(out int responsecode)
        {
            return _api.GetUserDetails(out responsecode);
        }

        /// <summary>
        /// The value passed in through ref is not read; the api's code overwrites it.
        /// </summary>
        public List<Tenant> GetTenants(string userPrincipalName, string module, ref int responsecode)
        {
            return _api.GetTenants(userPrincipalName, module, out responsecode);
        }

        public List<Project> GetUserProjectsMeta(out int responsecode)
        {
            return _api.GetUserProjectsMeta(out responsecode);
        }

        public Project GetProject(string projectId, out int responsecode)
        {
            return _api.GetProject(projectId, out responsecode);
        }

        public Project CreateProject(string name, string projectNumber, out int responsecode)
        {
            return _api.CreateProject(name, projectNumber, out responsecode);
        }

        public List<User> GetUsersInProject(string projectId, out int responsecode)
        {
            return _api.GetUsersInProject(projectId, out responsecode);
        }

        public bool AnyMeasurementsExistsForFileId(string projectId, string fileId, out int responsecode)
        {
            // Without an object id, the whole file is asked about.
            return AnyMeasurementsExistsForFileId(projectId, fileId, null, out responsecode);
        }

        public bool AnyMeasurementsExistsForFileId(string projectId, string fileId, string internalFileId, out int responsecode)
        {
            // A failed request that gives a null list makes null > 0 false, as does an empty list.
            // One or more measurements give true.
            return _api.GetMeasurements(projectId, fileId, internalFileId, out responsecode)?.Count > 0;
        }

        public bool ServiceAvailable()
        {
            return _api.ServiceAvailable();
        }

        public void UpdateConnectionStatus(ref int responsecode)
        {
            // As with GetTenants, the incoming value is ignored and replaced.
            _api.UpdateConnectionStatus(out responsecode);
        }
    }
}
