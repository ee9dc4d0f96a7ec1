/*
 * Wraps a REST service in one typed method per endpoint. Each method builds a RestSharp request
 * from a path template, fills the tenantId and projectId segments from state held on the object,
 * and fills systemId too where the template has one. It then hands the request to the inherited
 * Execute, and the parsed result and status code go back to the caller. Tenant and project are set
 * by separate setters and read on every request, so they must be set before the first call, and
 * changing them redirects all later calls. The two POST methods wrap a single file id in a small
 * object that becomes the JSON body.
 */
using RestSharp;
using System.Collections.Generic;
using TerProAdmModule.Exceptions;
using TerProAdmModule.Logger;
using TerProAdmModule.Utils;
using ValroLor;
using SylaRo.ApiModels;

namespace SylaRo
{
    /// <summary>
    /// Body of the machine-control schedule POST; SetExportMcFile puts exactly one id into
    /// filesids.
    /// </summary>
    public class McfilesToScheduleSend
    {
        public string exportType;
        public List<string> unittypes;
        public List<string> filesids;
        public string sourceFileId;
        public int sourceFileRev;

    }
    /// <summary>
    /// Same shape as McfilesToScheduleSend but without a unit types list; only SetExportVtFile
    /// builds it.
    /// </summary>
    public class VtfilesToScheduleSend
    {
        public string exportType;
        public List<string> filesids;
        public string sourceFileId;
        public int sourceFileRev;

    }


    /// <summary>
    /// Every endpoint method below substitutes the inherited TenantUniqueId and this object's
    /// ProjectID into its path.
    /// </summary>
    public class MachineControlApi : BaseApi
    {
        #region ApiURL Templates

        // Local resources & templates
        const string ExportRulesUriTemplate = "{tenantId}/projects/{projectId}/exportRules";
        /// <summary>
        /// The MC and VT templates differ only in the machinecontrol or visualizationtools segment,
        /// and the methods below come in matching MC/VT pairs.
        /// </summary>
        const string SystemsMCUriTemplate = "{tenantId}/projects/{projectId}/machinecontrol/systems";
        const string SystemsVTUriTemplate = "{tenantId}/projects/{projectId}/visualizationtools/systems";
        /// <summary>
        /// This template and UnitsForSystemUriTemplate carry a third placeholder, systemId, which
        /// is filled from the caller's argument.
        /// </summary>
        const string SystemUriTemplate = "{tenantId}/projects/{projectId}/systems/{systemId}";
        const string ConnectionsMCUriTemplate = "{tenantId}/projects/{projectId}/machinecontrol/connections";
        const string ConnectionsVTUriTemplate = "{tenantId}/projects/{projectId}/visualizationtools/connections";
        const string UnitsForSystemUriTemplate = "{tenantId}/projects/{projectId}/systems/{systemId}/units";
        const string TypesUriTemplate = "{tenantId}/projects/{projectId}/units/types/localized";
        /// <summary>
        /// The two schedule templates are the only POST targets; every other template is read with
        /// GET.
        /// </summary>
        const string McFilesUriTemplate = "{tenantId}/projects/{projectId}/machinecontrol/export/send/schedule";
        const string VtFilesUriTemplate = "{tenantId}/projects/{projectId}/visualizationtools/export/send/schedule";
        const string FormatsUriTemplate = "{tenantId}/projects/{projectId}/exportFormats";
        const string DomainsUriTemplate = "{tenantId}/projects/{projectId}/domains";



        #endregion

        public string ProjectID { get; private set; }

        /// <summary>
        /// Passes baseUrl and a fixed second argument to BaseApi unchanged.
        /// </summary>
        public MachineControlApi(string baseUrl) : base(baseUrl, "2.0")
        {
        }

        /// <summary>
        /// Stores the tenant in the inherited TenantUniqueId, which every request built afterwards
        /// reads.
        /// </summary>
        public void SetTenantUniqueId(string tenantuniqueid)
        {
            TenantUniqueId = tenantuniqueid;
        }

        /// <summary>
        /// No check is made here; the value is read each time a request is built, so a change
        /// affects only later calls.
        /// </summary>
        public void SetProjectID(string projectId)
        {
            ProjectID = projectId;
        }


        /// <summary>
        /// Issues a GET for the project's export rules and parses the response into a list; the
        /// status code comes back through responsecode.
        /// </summary>
        public List<ExportRule> GetExportRules(out int responsecode)
        {
            RestRequest request = new RestRequest
            {
                Method = Method.GET,
                Resource = ExportRulesUriTemplate,
            };

            // Each segment name matches a placeholder in the template, and the last argument
            // passes this method's name along.
            AddUrlSegment(request, "tenantId", TenantUniqueId, "GetExportRules");
            AddUrlSegment(request, "projectId", ProjectID, "GetExportRules");

            // The null and true arguments are the same for every Execute call in this class.
            return this.Execute<List<ExportRule>>(request, out responsecode, null, true,"GetExportRules");
        }
        /// <summary>
        /// Sends unitTypes as repeated query parameters plus one exportRuleType, and returns the
        /// formats as plain strings.
        /// </summary>
        public List<string> GetExportFormats(List<string> unitTypes,string ruletype, out int responsecode)
        {
            RestRequest request = new RestRequest
            {
                Method = Method.GET,
                Resource = FormatsUriTemplate,
            };

            AddUrlSegment(request, "tenantId", TenantUniqueId, "GetExportFormats");
            AddUrlSegment(request, "projectId", ProjectID, "GetExportFormats");
            // Adds one unitTypes parameter per list entry, in list order: ["A","B"] gives
            // unitTypes=A&unitTypes=B. An empty list adds none, and a null list throws here before
            // any request is sent.
            foreach (var unittype in unitTypes)
            {
                request.AddQueryParameter("unitTypes", unittype);
            }
            request.AddQueryParameter("exportRuleType", ruletype);


            return this.Execute<List<string>>(request, out responsecode, null, true, "GetExportFormats");
        }


        public List<Domain> GetDomains(out int responsecode)
        {
            RestRequest request = new RestRequest
            {
                Method = Method.GET,
                Resource = DomainsUriTemplate,
            };

            AddUrlSegment(request, "tenantId", TenantUniqueId, "GetDomains");
            AddUrlSegment(request, "projectId", ProjectID, "GetDomains");

            // Execute is typed as the ExportDomains wrapper, and .Domains is read straight off its
            // result.
            return this.Execute<ExportDomains>(request, out responsecode, null, true, "GetDomains").Domains;
        }

        /// <summary>
        /// Issues a GET for machine-control systems and parses the response into the Systems
        /// wrapper, whose systems list holds each entry.
        /// </summary>
        public Systems GetSystemsMC(out int responsecode)
        {
            RestRequest request = new RestRequest
            {
                Method = Method.GET,
                Resource = SystemsMCUriTemplate,
            };

            AddUrlSegment(request, "tenantId", TenantUniqueId, "GetSystemsMC");
            AddUrlSegment(request, "projectId", ProjectID, "GetSystemsMC");

            return  this.Execute<Systems>(request, out responsecode, null, true, "GetSystemsMC");
        }
        /// <summary>
        /// Same as GetSystemsMC, but against the visualizationtools path.
        /// </summary>
        public Systems GetSystemsVT( out int responsecode)
        {
            RestRequest request = new RestRequest
            {
                Method = Method.GET,
                Resource = SystemsVTUriTemplate,
            };

            AddUrlSegment(request, "tenantId", TenantUniqueId, "GetSystemsVT");
            AddUrlSegment(request, "projectId", ProjectID, "GetSystemsVT");

            return this.Execute<Systems>(request, out responsecode, null, true, "GetSystemsVT");
        }




        /// <summary>
        /// Issues a GET for the project's machine-control connections and returns them as a flat
        /// list.
        /// </summary>
        public List<Connection> GetConnectionsMC(out int responsecode)
        {
            RestRequest request = new RestRequest
            {
                Method = Method.GET,
                Resource = ConnectionsMCUriTemplate,
            };

            AddUrlSegment(request, "tenantId", TenantUniqueId, "GetConnectionsMC");
            AddUrlSegment(request, "projectId", ProjectID, "GetConnectionsMC");

            return this.Execute<List<Connection>>(request, out responsecode, null, true, "GetConnectionsMC");
        }
        /// <summary>
        /// Visualization-tools counterpart of GetConnectionsMC.
        /// </summary>
        public List<Connection> GetConnectionsVT(out int responsecode)
        {
            RestRequest request = new RestRequest
            {
                Method = Method.GET,
                Resource = ConnectionsVTUriTemplate,
            };

            AddUrlSegment(request, "tenantId", TenantUniqueId, "GetConnectionsVT");
            AddUrlSegment(request, "projectId", ProjectID, "GetConnectionsVT");

            return this.Execute<List<Connection>>(request, out responsecode, null, true, "GetConnectionsVT");
        }


        /// <summary>
        /// Fetches one system; SystemID fills the systemId segment after tenant and project.
        /// </summary>
        public ApiModels.System GetSystem(string SystemID,out int responsecode)
        {
            RestRequest request = new RestRequest
            {
                Method = Method.GET,
                Resource = SystemUriTemplate,
            };

            AddUrlSegment(request, "tenantId", TenantUniqueId, "GetSystem");
            AddUrlSegment(request, "projectId", ProjectID, "GetSystem");
            AddUrlSegment(request, "systemId", SystemID, "GetSystem");

            return this.Execute<ApiModels.System>(request, out responsecode, null, true, "GetSystem");
        }
        /// <summary>
        /// Lists the units under one system, using the same three-segment path as GetSystem with
        /// /units appended.
        /// </summary>
        public List<Unit> GetUnitsForSystem(string SystemID, out int responsecode)
        {
            RestRequest request = new RestRequest
            {
                Method = Method.GET,
                Resource = UnitsForSystemUriTemplate,
            };

            AddUrlSegment(request, "tenantId", TenantUniqueId, "GetUnitsForSystem");
            AddUrlSegment(request, "projectId", ProjectID, "GetUnitsForSystem");
            AddUrlSegment(request, "systemId", SystemID, "GetUnitsForSystem");


            return this.Execute<List<Unit>>(request, out responsecode, null, true, "GetUnitsForSystem");
        }
        /// <summary>
        /// Reads unit types with their localized labels, one UnitTypes object per type.
        /// </summary>
        public List<UnitTypes> GetTypes(out int responsecode)
        {
            RestRequest request = new RestRequest
            {
                Method = Method.GET,
                Resource = TypesUriTemplate,
            };

            AddUrlSegment(request, "tenantId", TenantUniqueId, "GetTypes");
            AddUrlSegment(request, "projectId", ProjectID, "GetTypes");

            return this.Execute<List<UnitTypes>>(request, out responsecode, null, true, "GetTypes");
        }


        /// <summary>
        /// Schedules sending one exported file: fileid becomes the single entry of filesids, and
        /// unittypes goes into the body as given.
        /// </summary>
        public void SetExportMcFile(string fileid, List<string>unittypes,string exporttype,string sourcefileid, int sourcefilerev, out int responsecode)
        {
            RestRequest request = new RestRequest
            {
                Method = Method.POST,
                Resource = McFilesUriTemplate,
            };
            McfilesToScheduleSend tojson = new McfilesToScheduleSend
            {
                exportType = exporttype,
                filesids=new List<string>(),
                unittypes= unittypes,
                sourceFileId = sourcefileid,
                sourceFileRev = sourcefilerev,
            };
            // filesids starts empty, so each call ends with exactly one id in it.
            tojson.filesids.Add(fileid);

            AddUrlSegment(request, "tenantId", TenantUniqueId, "SetExportMcFile");
            AddUrlSegment(request, "projectId", ProjectID, "SetExportMcFile");
            // AddJsonBody serializes tojson as the POST body.
            request.AddJsonBody(tojson);

            // Non-generic Execute returns no parsed result; only the status code comes back
            // through responsecode.
            Execute(request, out responsecode, null, true, "SetExportMcFile");
        }
        /// <summary>
        /// Visualization-tools version of SetExportMcFile; its body carries no unit types.
        /// </summary>
        public void SetExportVtFile(string fileid, string exporttype, string sourcefileid, int sourcefilerev, out int responsecode)
        {
            RestRequest request = new RestRequest
            {
                Method = Method.POST,
                Resource = VtFilesUriTemplate,
            };

            VtfilesToScheduleSend tojson = new VtfilesToScheduleSend
            {
                exportType = exporttype,
                filesids = new List<string>(),
                sourceFileId = sourcefileid,
                sourceFileRev = sourcefilerev,
            };
            tojson.filesids.Add(fileid);

            AddUrlSegment(request, "tenantId", TenantUniqueId, "SetExportVtFile");
            AddUrlSegment(request, "projectId", ProjectID, "SetExportVtFile");
            request.AddJsonBody(tojson);

            Execute(request, out responsecode, null, true, "SetExportVtFile");
        }
    
    }
}
