/*
 * Builds the report viewer's services and controller from start parameters and runs the viewer
 * dialog. Initialize must come before ShowReports, because the directories service must exist
 * before the configuration, data source selector and controller are created from it. ShowReports
 * builds the form, hands it the controller, shows it only when the controller allows, and disposes
 * the controller afterwards. Both public entry points return false on failure, so the caller must
 * check the return value.
 */
using System;
using System.Windows.Forms;
using ReportViewer.Controllers;
using ReportViewer.Interfaces;
using ReportViewer.UI;
using ReportViewerUI;
using ReportViewerUI.Configuration;
using ReportViewerUI.DataSourceSelector;
using ReportViewerUI.Exceptions;
using ReportViewerUI.Services;
using ReportViewerUI.Services.Interfaces;
using ReportViewerUI.UI;

namespace ReportViewer.Modules
{
    public class ReportViewerModule : IDisposable, IReportViewerModule
    {
        private ReportViewerUi m_Gui;
        private IReportViewerController m_reportViewerCtrl;
        private IDirectoriesService m_directoriesService;
        private readonly ILocalizationService m_resourceManager;

        public ReportViewerModule(ILocalizationService resourceManager)
        {
            m_resourceManager = resourceManager;
        }

        public void Initialize(IStartParameters parameter)
        {
            InitDirectoriesService(parameter);
            InitializeController(parameter);
        }

        private void InitDirectoriesService(IStartParameters parameter)
        {
            // Must run before InitializeController, which passes this service to the configuration
            // file, the text file reader and the controller.
            m_directoriesService = new DirectoriesService(parameter, new FileAccessWrapper());
        }

        private bool InitializeController(IStartParameters parameter)
        {
            try
            {
                // A ConfigValidationException from here is reported in a message box, while any
                // other exception fails without a message. In both cases m_reportViewerCtrl stays
                // null if the failure comes before it is assigned.
                IConfigFileSingleton configFile = new ConfigFileSingleton(m_directoriesService, m_resourceManager);
                var dataSourceSelectorUi = InitializeSourceSelector(m_resourceManager);
                m_reportViewerCtrl = new ReportViewerController(m_directoriesService, configFile, dataSourceSelectorUi,
                    m_resourceManager);
                m_reportViewerCtrl.Purpose = parameter.Purpose;
                // Purpose must be assigned first, because this call compares it to decide whether
                // to show the board selector.
                m_reportViewerCtrl.OpenBoardSelectorIfSwitchboardReport();

                // Initialize discards this result, so a failure only becomes visible when
                // ShowReports returns false.
                return true;
            }
            catch (ConfigValidationException exception)
            {
                MessageBox.Show(m_resourceManager.GetString("ERROR_CONFIG_FILE_NOT_VALID") + exception.Message);
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private IDataSourceSelectorUi InitializeSourceSelector(ILocalizationService resourceManager)
        {
            var dataSourceSelectorController = new DataSourceSelectorController(new ElpTextFileReader(m_directoriesService));
            var dataSourceSelectorUi = new DataSourceSelectorUi(dataSourceSelectorController, resourceManager);
            // The controller and the form reference each other, so the form must exist before it
            // is assigned back to the controller.
            dataSourceSelectorController.UI = dataSourceSelectorUi;

            return dataSourceSelectorUi;
        }

        public bool ShowReports()
        {
            try
            {
                vInitReportsViewerUi();
                // When the board selector was cancelled, the form is built but never shown, and
                // cleanup still runs.
                if (m_reportViewerCtrl.ShowReportViewerUi)
                    m_Gui.ShowDialog();

                // Skipped if ShowDialog throws, so the controller and its working directory are
                // then released only by the module's Dispose.
                vCleanUp();

                return true;
            }

            catch (Exception)
            {
                return false;
            }
        }

        private void vInitReportsViewerUi()
        {
            if (m_reportViewerCtrl == null)
            {
                // Thrown when initialization failed or never ran; ShowReports catches it and
                // returns false.
                throw new NullReferenceException("ReportViewerCtrl not initialized.");
            }

            m_Gui = new ReportViewerUi(m_resourceManager);

            if (m_Gui == null)
            {
                throw new NullReferenceException("GUI not initialized.");
            }

            // The controller must be assigned before PopulateTv, which presumably builds the tree
            // through it.
            m_Gui.m_controller = m_reportViewerCtrl;
            m_Gui.PopulateTv();
        }

        public bool GenerateReportsXml()
        {
            return true;
        }

        private void vCleanUp()
        {
            m_reportViewerCtrl.Dispose();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // free other managed objects that implement
                // IDisposable only
                if (m_Gui != null)
                    m_Gui.Dispose();

                if (m_reportViewerCtrl != null)
                    m_reportViewerCtrl.Dispose();
            }
        }
    }
}
