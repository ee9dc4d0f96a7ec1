using System.Collections.Generic;
using System.Linq;
using TerProAdmModule.Models;

namespace TerProAdmModule
{
    /// <summary>
    /// The project store held in memory, one entry per project id.
    /// </summary>
    public class MemStorage
    {
        private readonly Dictionary<string, ProjectMemData> projects = new Dictionary<string, ProjectMemData>();

        public static MemStorage Instance { get; } = new MemStorage();

        /// <summary>
        /// The data of a project, created empty the first time it is asked for; reset drops what is
        /// held and starts the project again empty.
        /// </summary>
        public ProjectMemData GetData(string projectId, bool reset)
        {
            lock (projects)
            {
                var key = projectId ?? string.Empty;
                if (reset || !projects.TryGetValue(key, out var data))
                {
                    data = new ProjectMemData();
                    projects[key] = data;
                }
                return data;
            }
        }
    }

    public class ProjectMemData
    {
        public List<ContractPost> ContractPosts { get; } = new List<ContractPost>();
        public ContractPostNodes ContractPostNodes { get; } = new ContractPostNodes();
    }

    /// <summary>
    /// Links a process (a work step of the project's process tree) to the contract post it is paid by.
    /// </summary>
    public class ContractPostNode
    {
        public string Process { get; set; }
        public ContractPost ContractPost { get; set; }
    }

    public class ContractPostNodes : List<ContractPostNode>
    {
        /// <summary>
        /// The post of the first node whose process is the one given; null when none is.
        /// </summary>
        public ContractPost FindContractPost(string process)
        {
            return this.FirstOrDefault(n => n.Process == process)?.ContractPost;
        }
    }
}
