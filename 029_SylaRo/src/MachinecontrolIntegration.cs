/*
 * Exposes the worker through static methods, so the whole process shares one client, one tenant
 * and one project. The static constructor builds that worker once and logs the assembly version.
 * Every public method forwards to it with the same arguments and returns its result untouched.
 * Because this state is shared, calling SetTenantUniqueId or SetProject from one caller changes
 * the target of every later call from any other.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ValroLor;
using SylaRo.ApiModels;
using TerProAdmModule.Utils;

namespace SylaRo
{
    public static class MachineControlIntegration
    {
        /// <summary>
        /// Readonly and assigned only in the static constructor; if that constructor throws, every
        /// later use of the class throws TypeInitializationException.
        /// </summary>
        private static readonly MachineControlWorkerClass _worker;

        /// <summary>
        /// Runs once, on first use of the class. The base URL is read from
        /// TerSettings.DataApiUrl at that moment and never re-read.
        /// </summary>
        static MachineControlIntegration()
        {
            _worker = new MachineControlWorkerClass(TerSettings.DataApiUrl);
            // Logged after the worker is created, so the message appears only when construction
            // succeeded.
            Logger.Info($"Initialized MachineControlIntegration version {Assembly.GetExecutingAssembly().GetName().Version}");
        }


        /// <summary>
        /// Must run, together with SetProject, before any request, because both values fill every
        /// request path.
        /// </summary>
        public static void SetTenantUniqueId(string tenantUniqueId)
        {
            _worker.SetTenantUniqueId(tenantUniqueId);
        }

        public static void SetProject(string project)
        {
            _worker.SetProject(project);
        }

        public static List<ExportRule> GetExportRules(out int responsecode)
        {
            return _worker.GetExportRules(out responsecode);
        }
        public static Systems GetSystemsMC(out int responsecode)
        {
            return _worker.GetSystemsMC(out responsecode);
        }
        public static Systems GetSystemsVT(out int responsecode)
        {
            return _worker.GetSystemsVT(out responsecode);
        }
        public static List<Connection> GetConnectionsMC(out int responsecode)
        {
            return _worker.GetConnectionsMC(out responsecode);
        }
        public static List<Connection> GetConnectionsVT(out int responsecode)
        {
            return _worker.GetConnectionsVT(out responsecode);
        }
        public static ApiModels.System GetSystem(string systemId, out int responsecode)
        {
            return _worker.GetSystem(systemId, out responsecode);
        }


        /// <summary>
        /// Reports the login state of the single shared client.
        /// </summary>
        public static bool IsLoggedIn()
        {
            return _worker.IsLoggedIn();
        }


        public static List<UnitTypes> GetTypes(out int responsecode)
        {
            return _worker.GetTypes(out responsecode);
        }
        /// <summary>
        /// responsecode flows out from the API through the worker, and exceptions pass through
        /// unchanged as well.
        /// </summary>
        public static void SetExportMcFile(string exportfileid, List<string> UnitTypes, string exporttype, string sourcefileid, int sourcefilerev, out int responsecode)
        {
             _worker.SetExportMcFile(exportfileid, UnitTypes, exporttype, sourcefileid, sourcefilerev, out responsecode);
        }
        public static void SetExportVtFile(string exportfileid, string exporttype, string sourcefileid, int sourcefilerev, out int responsecode)
        {
            _worker.SetExportVtFile(exportfileid, exporttype, sourcefileid, sourcefilerev, out responsecode);
        }
        public static List<string> GetExportFormats(List<string> UnitTypes, string ruletype, out int responsecode)
        {
            return _worker.GetExportFormats(UnitTypes, ruletype,out responsecode);
        }

        /// <summary>
        /// Returns domain names, not Domain objects; the list is empty rather than null when the
        /// API returns none.
        /// </summary>
        public static List<string> GetDomains(out int responsecode)
        {
            return _worker.GetDomains(out responsecode);
        }

        public static void Logout()
        {
            _worker.Logout();
        }
    }
}
