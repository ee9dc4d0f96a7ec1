/*
 * Operating system facts for callers; OSHelper reads them from the registry and Environment.
 */
namespace ClrLib.OS.Intf
{
    public interface OSHelperInterface
    {
        string GetName();
        bool Is64Bit();
        string GetInstallLanguage();
        string GetBuild();
    }
}
