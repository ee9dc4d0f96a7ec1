// Host stand-in command for 029_SylaRo: runs MachineControlIntegration's calls against the data
// server at TER_DATA_API_URL (signed in with TER_ACCESS_TOKEN) and prints each result as JSON.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using SylaRo;
using TerProAdmModule.Utils;

namespace Host
{
    public class MachineControlCommand : ICommand
    {
        public string Name => "machinecontrol";

        public string Usage => "<tenant> <project> [rules|systems-mc|systems-vt|connections-mc|connections-vt|types|domains"
            + "|system <id>|units <systemId>|formats <ruleType> <unitType>...|send-mc <fileId> <exportType> <sourceFileId> <rev> <unitType>..."
            + "|send-vt <fileId> <exportType> <sourceFileId> <rev>|logout]  (no call: every read)";

        delegate object Call(string[] args, out int responsecode);

        public int Run(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: machinecontrol " + Usage);
                return 2;
            }
            var calls = new Dictionary<string, Call>
            {
                ["rules"] = (string[] a, out int rc) => MachineControlIntegration.GetExportRules(out rc),
                ["systems-mc"] = (string[] a, out int rc) => MachineControlIntegration.GetSystemsMC(out rc),
                ["systems-vt"] = (string[] a, out int rc) => MachineControlIntegration.GetSystemsVT(out rc),
                ["connections-mc"] = (string[] a, out int rc) => MachineControlIntegration.GetConnectionsMC(out rc),
                ["connections-vt"] = (string[] a, out int rc) => MachineControlIntegration.GetConnectionsVT(out rc),
                ["types"] = (string[] a, out int rc) => MachineControlIntegration.GetTypes(out rc),
                ["domains"] = (string[] a, out int rc) => MachineControlIntegration.GetDomains(out rc),
                ["system"] = (string[] a, out int rc) => MachineControlIntegration.GetSystem(a[0], out rc),
                ["units"] = (string[] a, out int rc) => Units(args[0], args[1], a[0], out rc),
                ["formats"] = (string[] a, out int rc) => MachineControlIntegration.GetExportFormats(a.Skip(1).ToList(), a[0], out rc),
                ["send-mc"] = (string[] a, out int rc) =>
                {
                    MachineControlIntegration.SetExportMcFile(a[0], a.Skip(4).ToList(), a[1], a[2], int.Parse(a[3]), out rc);
                    return null;
                },
                ["send-vt"] = (string[] a, out int rc) =>
                {
                    MachineControlIntegration.SetExportVtFile(a[0], a[1], a[2], int.Parse(a[3]), out rc);
                    return null;
                },
            };

            MachineControlIntegration.SetTenantUniqueId(args[0]);
            MachineControlIntegration.SetProject(args[1]);
            if (args.Length > 2 && args[2] == "logout")
            {
                MachineControlIntegration.Logout();
                Console.WriteLine("logged in: " + MachineControlIntegration.IsLoggedIn());
                return 0;
            }
            var names = args.Length > 2 ? new[] { args[2] } : new[] { "rules", "systems-mc", "systems-vt", "connections-mc", "connections-vt", "types", "domains" };
            int failures = 0;
            foreach (string name in names)
            {
                int responsecode = 0;
                try
                {
                    object result = calls[name](args.Skip(3).ToArray(), out responsecode);
                    Console.WriteLine($"{name}: {responsecode}");
                    if (result != null)
                    {
                        Console.WriteLine(JsonConvert.SerializeObject(result, Formatting.Indented));
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine($"{name}: {responsecode} {e.Message}");
                    failures++;
                }
            }
            Console.WriteLine("logged in: " + MachineControlIntegration.IsLoggedIn());
            return failures == 0 ? 0 : 1;
        }

        /// <summary>
        /// The units of a system come from a worker: the facade has no call for them.
        /// </summary>
        static object Units(string tenant, string project, string systemId, out int responsecode)
        {
            var worker = new MachineControlWorkerClass(TerSettings.DataApiUrl);
            worker.SetTenantUniqueId(tenant);
            worker.SetProject(project);
            return worker.GetUnitsForSystem(systemId, out responsecode);
        }
    }
}
