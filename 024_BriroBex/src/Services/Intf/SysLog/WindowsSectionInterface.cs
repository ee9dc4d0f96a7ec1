/*
 * Lists WindowsSection's public getters, so callers can read computer name, IPv4 addresses, screen
 * size and DPI, current user and uninstall registry entries without producing report text.
 */
using System;
using System.Collections.Generic;

namespace BriroBex.Services.Intf.SysLog
{
    public interface WindowsSectionInterface
    {
        string GetComputerName();
        IList<string> GetAllLocalIpAddresses();
        string GetScreenResolution();
        int GetScreenDPI();
        string GetCurrentUser();
        IDictionary<string, IList<Tuple<string, string, string>>> GetSoftwareUninstallRegistryKeys();
    }
}
