/*
 * Plain data holder for a registry key, its found flag and an ini file path.
 */
namespace BriroBex.Intf
{
    public class IniFileInRegistry
    {
        public bool RegistryKeyFound { get; set; }
        public string PathToIniFile { get; set; }
        public string RegistryKey { get; set; }
    }
}
