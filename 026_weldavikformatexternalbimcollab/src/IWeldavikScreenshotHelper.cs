/*
 * Declares the snapshot steps: set the plugin interface, request a snapshot file path, then wait
 * until the file exists.
 */
using weldavik.bridge.csharp;

namespace weldavik.format.external.bimcollab
{
    public interface IWeldavikScreenshotHelper
    {
        BimCollabPluginNetInterface PluginNetInterface { set; }

        string PrepareToTakeScreenshot();
        void WaitMaxSecondsUntilSnapshotWasCreated(string snapshotFile);
    }
}
