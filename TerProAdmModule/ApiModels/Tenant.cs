namespace TerProAdmModule.ApiModels
{
    /// <summary>
    /// A tenant the user belongs to.
    /// </summary>
    public class Tenant
    {
        public string tenantUniqueId { get; set; }
        public string name { get; set; }
    }
}
