/*
 * Wraps MachineControlApi one-to-one, adding a default status code and a uniform catch-and-rethrow
 * around each data call. Each such method first sets responsecode to 503 (ServiceUnavailable) and
 * then lets the API overwrite it. If the API throws, the exception passes through ExceptionHandler
 * and is rethrown unchanged. The tenant and project setters, IsLoggedIn and Logout are forwarded
 * with no wrapping. GetDomains alone reshapes its result, reducing Domain objects to their names.
 */
using RestSharp;
using System;
using System.Collections.Generic;
using TerProAdmModule.Exceptions;
using TerProAdmModule.Logger;
using ValroLor;
using TerProAdmModule.Utils;
using System.Net;
using SylaRo.ApiModels;

namespace SylaRo
{
    public class MachineControlWorkerClass
    {
        /// <summary>
        /// Created once per worker; it holds the tenant and project state that all of this worker's
        /// calls use.
        /// </summary>
        private  MachineControlApi _api;

        public MachineControlWorkerClass(string url)
        {
            _api = new MachineControlApi(url);
        }

        /// <summary>
        /// Called in every catch block below just before the exception is rethrown.
        /// </summary>
        private void ExceptionHandler()
        {
        }

        public void SetTenantUniqueId(string tenantUniqueId)
        {
            _api.SetTenantUniqueId(tenantUniqueId);
        }

        public void SetProject(string project)
        {
            _api.SetProjectID(project);
        }

        public List<ExportRule> GetExportRules(out int responsecode)
        {
            // The preset matters because out parameters alias the caller's variable: if the API
            // throws before assigning it, the caller's variable still holds 503.
            responsecode = (int)HttpStatusCode.ServiceUnavailable;

            try
            {

                return _api.GetExportRules(out responsecode);
            }
            catch (Exception)
            {
                ExceptionHandler();
                // A bare throw keeps the original exception and its stack trace.
                throw;
            }

        }

        public Systems GetSystemsMC(out int responsecode)
        {
            // Same 503 default and rethrow pattern as GetExportRules; the remaining wrappers
            // repeat it.
            responsecode = (int)HttpStatusCode.ServiceUnavailable;

            try
            {

                return _api.GetSystemsMC(out responsecode);
            }
            catch (Exception)
            {
                ExceptionHandler();
                throw;
            }

        }
        public Systems GetSystemsVT(out int responsecode)
        {
            responsecode = (int)HttpStatusCode.ServiceUnavailable;

            try
            {

                return _api.GetSystemsVT(out responsecode);
            }
            catch (Exception)
            {
                ExceptionHandler();
                throw;
            }

        }

        public List<Connection> GetConnectionsMC(out int responsecode)
        {
            responsecode = (int)HttpStatusCode.ServiceUnavailable;

            try
            {

                return _api.GetConnectionsMC(out responsecode);
            }
            catch (Exception)
            {
                ExceptionHandler();
                throw;
            }
        }
        public List<Connection> GetConnectionsVT(out int responsecode)
        {
            responsecode = (int)HttpStatusCode.ServiceUnavailable;

            try
            {

                return _api.GetConnectionsVT(out responsecode);
            }
            catch (Exception)
            {
                ExceptionHandler();
                throw;
            }
        }
        public ApiModels.System GetSystem(string systemId,out int responsecode)
        {
            responsecode = (int)HttpStatusCode.ServiceUnavailable;

            try
            {

                // systemId is passed through unchanged to fill the URL segment.
                return _api.GetSystem(systemId,out responsecode);
            }
            catch (Exception)
            {
                ExceptionHandler();
                throw;
            }
        }

        public List<UnitTypes> GetTypes(out int responsecode)
        {
            responsecode = (int)HttpStatusCode.ServiceUnavailable;

            try
            {

                return _api.GetTypes(out responsecode);
            }
            catch (Exception)
            {
                ExceptionHandler();
                throw;
            }
        }
        public List<Unit> GetUnitsForSystem(string systemId, out int responsecode)
        {
            responsecode = (int)HttpStatusCode.ServiceUnavailable;

            try
            {
                return _api.GetUnitsForSystem(systemId, out responsecode);
            }
            catch (Exception)
            {
                ExceptionHandler();
                throw;
            }
        }

        /// <summary>
        /// Forwarded with no try block, so any exception reaches the caller directly.
        /// </summary>
        public bool IsLoggedIn()
        {
            return _api.IsLoggedIn();
        }

        /// <summary>
        /// Wraps the POST, which returns no data; only responsecode reports the outcome.
        /// </summary>
        public void SetExportMcFile(string exportfileid, List<string> UnitTypes, string exporttype, string sourcefileid, int sourcefilerev, out int responsecode)
        {
            responsecode = (int)HttpStatusCode.ServiceUnavailable;
            try
            {
                _api.SetExportMcFile(exportfileid,UnitTypes,exporttype, sourcefileid, sourcefilerev, out responsecode);

            }
            catch (Exception)
            {
                ExceptionHandler();
                throw;
            }
        }
        public void SetExportVtFile(string exportfileid, string exporttype, string sourcefileid, int sourcefilerev, out int responsecode)
        {
            responsecode = (int)HttpStatusCode.ServiceUnavailable;
            try
            {
                _api.SetExportVtFile(exportfileid, exporttype, sourcefileid, sourcefilerev, out responsecode);

            }
            catch (Exception)
            {
                ExceptionHandler();
                throw;
            }
        }
        /// <summary>
        /// UnitTypes is passed on as is; a null list throws inside the API before any request and
        /// is rethrown here.
        /// </summary>
        public List<string> GetExportFormats(List<string> UnitTypes, string ruletype, out int responsecode)
        {
            responsecode = (int)HttpStatusCode.ServiceUnavailable;

            try
            {

                return _api.GetExportFormats(UnitTypes, ruletype, out responsecode);
            }
            catch (Exception)
            {
                ExceptionHandler();
                throw;
            }
        }

        public List<string> GetDomains(out int responsecode)
        {
            responsecode = (int)HttpStatusCode.ServiceUnavailable;

            // The list is created before the call, so a null domain list from the API still yields
            // an empty list, never null.
            List<string> domains = new List<string>();

            try
            {
                var domainlist = _api.GetDomains(out responsecode);
                // When the API returns null, the method returns an empty list along with whatever
                // status code the call set.
                if (domainlist != null)
                {
                    // Names are copied in order, with duplicates and nulls kept: domains A and B
                    // give ["A","B"].
                    foreach (Domain domain in domainlist)
                    {
                        domains.Add(domain.Name);
                    }
                }

            }
            catch (Exception)
            {
                ExceptionHandler();
                throw;
            }

            return domains;
        }

        /// <summary>
        /// Forwarded unwrapped, like IsLoggedIn.
        /// </summary>
        public void Logout()
        {
            _api.Logout();
        }

    }
}
