/*
 * Holds a file's name, identifier and vendor as plain settable strings, without validation.
 */
namespace TerCldapi
{
    public class FileToImport
    {
        public string FileName { get; set; }
        public string FileId { get; set; }
        public string Vendor { get; set; }        
    }
}
