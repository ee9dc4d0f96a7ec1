using System.Collections.Generic;

namespace BriroBex.Intf
{
    /// <summary>
    /// Finds settings files through the registry for each product in both the WELDAVIK and BELRITRO
    /// key families. The product lookups return lists; the viewer lookups return a single entry or
    /// null.
    /// </summary>
    public interface IRegistryLocator
    {
        IList<IniFileInRegistry> LookForMepInWeldavik();
        IList<IniFileInRegistry> LookForArchitectInWeldavik();
        IList<IniFileInRegistry> LookForConstructionInWeldavik();
        IniFileInRegistry LookOutForViewerInWeldavik();

        IList<IniFileInRegistry> LookForMepInBelritro();
        IList<IniFileInRegistry> LookForArchitectInBelritro();
        IList<IniFileInRegistry> LookForConstructionInBelritro();
        IniFileInRegistry LookOutForViewerInBelritro();

        IniFileInRegistry getPathToIniFilesFor(string product, string versionM, string versionS);

        string GetBitnessWithRegistry(string subKeyPath);
    }
}
