/*
 * Declares SystemSection's two queries: the found installations with their settings locations, and
 * a bitness lookup that gives null for unusable versions.
 */
using BriroBex.Intf;
using System.Collections.Generic;

namespace BriroBex.Services.Intf.SysLog
{
    public interface ISystemSection
    {
        IList<WeldavikApplicationInfo> GetInstalledWeldavikCadApplicationAndTheirIniFileLocations();
        string GetBitnessOfWeldavikApplication(string appName, string appVersion);
    }
}
