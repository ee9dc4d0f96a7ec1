/*
 * Entry points that either show the PDF printer picker dialog when no printer is stored yet, or
 * build the HTML system log and then open it or return its path. One process starter and one
 * localization object are created per plugin and shared with every dialog and log service it
 * creates, while each call builds a fresh service.
 */
using ClrLib.System_wrappers;

namespace BriroBex
{
    public class BriroBexPlugin
    {
        ClrLib.Interfaces.IProcessStarter m_processStarter = null;
        private weldavik.bridge.ILocalization m_localization;

        public BriroBexPlugin()
        {
            this.m_processStarter = new ClrLib.System_wrappers.ProcessStarter();
            this.m_localization = new weldavik.bridge.Localization();
        }
        public void vChoosePdfPrinter(weldavik.bridge.IDirectories directories)
        {
            var choosePdfPrinterService = new Services.Impl.ChoosePdfPrinterService(directories);
            // The dialog is shown modally only when no printer is stored or Ctrl was held;
            // otherwise nothing is displayed.
            if (choosePdfPrinterService.isUserInputNeeded())
            {
                var view = new View.ChoosePdfPrinterView(directories, m_localization);
                view.ShowDialog();
            }
        }

        public void vCreateAndOpenWeldavikSystemLog(weldavik.bridge.IDirectories directories)
        {
            var service = this.createWeldavikSystemLogService(directories);
            service.create();
            // open relies on create having written the file first; reversing the calls would open
            // whatever an earlier run left at the fixed temp path.
            service.open();
        }

        /// <summary>
        /// Same report as vCreateAndOpenWeldavikSystemLog, but the caller gets the temp file path
        /// instead of having it opened.
        /// </summary>
        public string CreateAndReturnWeldavikSystemLog(weldavik.bridge.IDirectories directories)
        {
            var service = this.createWeldavikSystemLogService(directories);
            service.create();
            return service.getHtmlFile();
        }

        private Services.Intf.IWeldavikSystemLogService createWeldavikSystemLogService(weldavik.bridge.IDirectories directories)
        {
            var osHelper = new ClrLib.OS.Impl.OSHelper();
            // A new OSHelper is made for each service, while the process starter and localization
            // are the plugin's shared ones.
            return new Services.Impl.WeldavikSystemLogService(directories, m_localization, m_processStarter, osHelper);
        }
    }
}
