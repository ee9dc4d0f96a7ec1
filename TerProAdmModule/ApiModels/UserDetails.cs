/*
 * The signed-in user as the user endpoint returns it: id, principal name and display name.
 */
namespace TerProAdmModule.ApiModels
{
    /// <summary>
    /// The signed-in user.
    /// </summary>
    public class UserDetails
    {
        public string userUniqueId { get; set; }
        public string userPrincipalName { get; set; }
        public string displayName { get; set; }
    }
}
