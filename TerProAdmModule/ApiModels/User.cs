namespace TerProAdmModule.ApiModels
{
    /// <summary>
    /// A member of a project.
    /// </summary>
    public class User
    {
        public string userUniqueId { get; set; }
        public string userPrincipalName { get; set; }
        public string displayName { get; set; }
    }
}
