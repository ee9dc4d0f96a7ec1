/*
 * Lists the zip archive message kinds; ZipArchiveEntriesData, value 0, is the only one.
 */
namespace GalleTraCommon.JsonMessages
{
    public enum ZipArchiveMessageType
    {
        ZipArchiveEntriesData = 0
    }
}
