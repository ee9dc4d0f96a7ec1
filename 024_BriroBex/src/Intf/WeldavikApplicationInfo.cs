/*
 * Plain data holder pairing an application name and exe file name with its IniFileInRegistry
 * record.
 */
using ClrLib;

namespace BriroBex.Intf
{
    public class WeldavikApplicationInfo
    {
        public string ApplicationName { get; set; }
        public IniFileInRegistry IniFileInRegistry { get; set; }
        public string ExeFileName { get; set; }
    }
}
