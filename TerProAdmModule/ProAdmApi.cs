using System.Collections.Generic;
using System.Net;
using RestSharp;
using TerProAdmModule.ApiModels;
using TerProAdmModule.Utils;

namespace TerProAdmModule
{
    /// <summary>
    /// The project administration's REST calls: the signed-in user, the tenants, and the projects,
    /// members and measurements of the current tenant.
    /// </summary>
    public class ProAdmApi : BaseApi
    {
        const string UserUriTemplate = "admin/user";
        const string TenantsUriTemplate = "admin/tenants";
        const string ProjectsUriTemplate = "{tenantId}/admin/projects";
        const string ProjectUriTemplate = "{tenantId}/admin/projects/{projectId}";
        const string ProjectUsersUriTemplate = "{tenantId}/admin/projects/{projectId}/users";
        const string MeasurementsUriTemplate = "{tenantId}/admin/projects/{projectId}/measurements";

        public ProAdmApi(string baseUrl) : base(baseUrl, "2.0")
        {
        }

        public void SetTenantUniqueId(string tenantUniqueId)
        {
            TenantUniqueId = tenantUniqueId;
        }

        public UserDetails GetUserDetails(out int responsecode)
        {
            return Execute<UserDetails>(new RestRequest(UserUriTemplate, Method.GET), out responsecode);
        }

        /// <summary>
        /// The tenants of a user; a module name, when given, keeps those that have the module.
        /// </summary>
        public List<Tenant> GetTenants(string userPrincipalName, string module, out int responsecode)
        {
            RestRequest request = new RestRequest(TenantsUriTemplate, Method.GET);
            request.AddQueryParameter("userPrincipalName", userPrincipalName);
            if (module != null)
            {
                request.AddQueryParameter("module", module);
            }
            return Execute<List<Tenant>>(request, out responsecode);
        }

        /// <summary>
        /// The projects of the tenant that the user is a member of.
        /// </summary>
        public List<Project> GetUserProjectsMeta(out int responsecode)
        {
            RestRequest request = new RestRequest(ProjectsUriTemplate, Method.GET);
            AddUrlSegment(request, "tenantId", TenantUniqueId);
            return Execute<List<Project>>(request, out responsecode);
        }

        public Project GetProject(string projectId, out int responsecode)
        {
            RestRequest request = new RestRequest(ProjectUriTemplate, Method.GET);
            AddUrlSegment(request, "tenantId", TenantUniqueId);
            AddUrlSegment(request, "projectId", projectId);
            return Execute<Project>(request, out responsecode);
        }

        /// <summary>
        /// Creates a project. Without the right to create, the service answers 403 and the result
        /// is null.
        /// </summary>
        public Project CreateProject(string name, string projectNumber, out int responsecode)
        {
            RestRequest request = new RestRequest(ProjectsUriTemplate, Method.POST);
            AddUrlSegment(request, "tenantId", TenantUniqueId);
            request.AddJsonBody(new Project { name = name, projectNumber = projectNumber });
            var validator = new ResponseValidator
            {
                Validator = response => response < 300 || response == (int)HttpStatusCode.Forbidden
            };
            return Execute<Project>(request, out responsecode, validator);
        }

        public List<User> GetUsersInProject(string projectId, out int responsecode)
        {
            RestRequest request = new RestRequest(ProjectUsersUriTemplate, Method.GET);
            AddUrlSegment(request, "tenantId", TenantUniqueId);
            AddUrlSegment(request, "projectId", projectId);
            return Execute<List<User>>(request, out responsecode);
        }

        /// <summary>
        /// The measurements registered against a file, or against one object of it when
        /// internalFileId is given.
        /// </summary>
        public List<Measurement> GetMeasurements(string projectId, string fileId, string internalFileId, out int responsecode)
        {
            RestRequest request = new RestRequest(MeasurementsUriTemplate, Method.GET);
            AddUrlSegment(request, "tenantId", TenantUniqueId);
            AddUrlSegment(request, "projectId", projectId);
            request.AddQueryParameter("fileId", fileId);
            if (internalFileId != null)
            {
                request.AddQueryParameter("internalFileId", internalFileId);
            }
            return Execute<List<Measurement>>(request, out responsecode);
        }
    }
}
