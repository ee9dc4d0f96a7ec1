using System.IO;
using System.Threading;
using weldavik.bridge.csharp;

namespace weldavik.format.external.bimcollab
{
    /// <summary>
    /// Asks the host to export the current view to a temporary PNG and then polls until the file
    /// exists and is not empty.
    /// </summary>
    public class WeldavikScreenshotHelper : IWeldavikScreenshotHelper
    {
        public BimCollabPluginNetInterface PluginNetInterface { private get; set; }

        public string PrepareToTakeScreenshot()
        {
            // GetTempFileName creates an empty .tmp file; only the name is reused with a .png
            // extension, and that .tmp file is left in place.
            var tmpSnapshot = Path.GetTempFileName();
            tmpSnapshot = Path.ChangeExtension(tmpSnapshot, "png");

            // Clears any existing file at the .png path so the wait below cannot mistake an old
            // file for the new export.
            File.Delete(tmpSnapshot);
            // Ask Ddscad to export the current view to the temp location
            PluginNetInterface.takeSnapshot(tmpSnapshot);
            return tmpSnapshot;
        }

        public void WaitMaxSecondsUntilSnapshotWasCreated(string snapshotFile)
        {
            var numberLoops = 0;

            // Both checks are needed: the host may create the file before it writes any bytes. 200
            // loops of 50 ms give a 10 second limit.
            while ((!File.Exists(snapshotFile)) || (new FileInfo(snapshotFile).Length == 0))
            {
                // Sleep a little bit until file is created
                Thread.Sleep(50);

                // Do not wait more than 10 seconds
                if (++numberLoops > 200)
                {
                    throw new FileNotFoundException("", snapshotFile);
                }
            }

            // Wait a bit to give enough time to Ddscad to finish to write the file
            Thread.Sleep(250);
        }
    }
}
