namespace TerProAdmModule.ApiModels
{
    /// <summary>
    /// A measurement registered in a project against a file (and an object inside it).
    /// </summary>
    public class Measurement
    {
        public string id { get; set; }
        public string fileId { get; set; }
        public string internalFileId { get; set; }
    }
}
