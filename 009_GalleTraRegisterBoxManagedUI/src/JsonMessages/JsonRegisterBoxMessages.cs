using System.Collections.Generic;

namespace GalleTraCommon.JsonMessages
{
    /// <summary>
    /// The host's start message for the register box.
    /// </summary>
    public class JsonRegisterBoxStartingData
    {
        public JsonWindowPosition parentWindowPosition { get; set; }
        public int formWidthPercentage { get; set; }
        public bool locationAvailable { get; set; }
        public string userName { get; set; }
        public string defaultAttachmentsDir { get; set; }
    }

    /// <summary>
    /// The host's GeometryInfo message: the registered "terObject" and the choices for storing it.
    /// </summary>
    public class JsonGeometryInfo : JsonMessage
    {
        public List<JsonMessageProperty> typesOfRegistration { get; set; }
        public List<JsonMessageProperty> contractPostIds { get; set; }
    }

    public class JsonLocationAvailability : JsonMessage
    {
        public bool locationAvailable { get; set; }
    }

    /// <summary>
    /// A photo taken for the registration.
    /// </summary>
    public class JsonAttachment
    {
        public string filename { get; set; }
        public string comment { get; set; }
    }

    /// <summary>
    /// The RegisterGeometry message: what the user chose for the registration, and its photos.
    /// </summary>
    public class JsonStoreGeometry : JsonMessage
    {
        public string typeOfRegistration { get; set; }
        public string contractPostId { get; set; }
        public string comment { get; set; }
        public List<JsonAttachment> attachments { get; set; }
    }
}
