/*
 * Minimal domain record; GetDomains keeps only its Name.
 */
namespace SylaRo.ApiModels
{
    public class Domain : BaseEntity
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }
}
