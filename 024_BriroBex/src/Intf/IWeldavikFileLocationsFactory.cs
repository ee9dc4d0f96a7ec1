/*
 * Declares one factory method that builds an IWeldavikFileLocations from a given IDirectories.
 */
using ClrLib;

namespace BriroBex.Intf
{
    public interface IWeldavikFileLocationsFactory
    {
        IWeldavikFileLocations createWeldavikFileLocations(weldavik.bridge.IDirectories directories);
    }
}
