/*
 * Gets, writes and deletes values addressed by section and key, checks whether an entry exists,
 * and saves.
 */
namespace ClrLib
{
    public interface IIniFile
    {
        string sGetValue(string sSectionName, string sKey);
        string sGetValue(string sSection, string sKey, string sDefaultValue);
        void vWriteEntry(string sSectionName, string sKey, string sValue);
        void vDeleteEntry(string sSectionName, string sKey);
        bool bEntryExists(string sSection, string sKey);
        void vSave();
    }
}
