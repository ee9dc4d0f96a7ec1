/*
 * Declares the callbacks through which a download pushes its amounts, speed, remaining time and
 * source address to a display.
 */
namespace Updater
{
    public interface IUpdateViewsUpdater
    {
        void UpdateDownloadedMB(int downloadedMB);
        void UpdateDownloadTotalMB(int downloadTotalMB);
        void UpdateDownloadSpeedMBperSecond(int downloadSpeedMBperSecond);
        void UpdateDownloadTimeRemaining(int downloadTimeRemaining);
        void UpdateDownloadURI(string downloadURI);
    }
}
