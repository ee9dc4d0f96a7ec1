using System.Collections.Generic;

namespace GalleTraCommon.JsonMessages
{
    /// <summary>
    /// The entry names of an archive, e.g. {"component":"ZipArchive","messageType":"ZipArchiveEntriesData","entries":["a.txt"]}.
    /// </summary>
    public class JsonZipArchiveData : JsonMessage
    {
        public List<string> entries { get; set; }
    }
}
