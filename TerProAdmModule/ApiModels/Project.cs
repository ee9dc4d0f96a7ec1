namespace TerProAdmModule.ApiModels
{
    /// <summary>
    /// A project of a tenant, as the project administration lists it.
    /// </summary>
    public class Project
    {
        public string id { get; set; }
        public string name { get; set; }
        public string projectNumber { get; set; }
    }
}
