namespace GalleTraCommon.TerObjects
{
    /// <summary>
    /// A file or link attached to an object: a photo the user took, or one that came with the data.
    /// </summary>
    public class Attachment
    {
        public enum AttachmentType
        {
            UNKNOWN,
            USER
        }

        public AttachmentType Type { get; set; }
        public string Name { get; set; }
        public string AbsolutePath { get; set; }
        public string Url { get; set; }
        public string Signature { get; set; }
        public string Remarks { get; set; }
        public string Chain { get; set; }
    }
}
