namespace TerProAdmModule.Models
{
    /// <summary>
    /// One post of the project's contract (bill of quantities): attributes that name
    /// S_CONTRACTPOST carry its post number.
    /// </summary>
    public class ContractPost
    {
        public string Id { get; set; }
        public string PostNumber { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Unit { get; set; }
    }
}
