/*
 * Connects the host's classification bridge to the classification dialogs. vInit must run first:
 * it stores the bridge admins, finds the system, user and project folders, creates the dispatcher
 * unless one was assigned, and builds the localization and both dialogs. vClassify then configures
 * the classifier dialog for a mapping id and shows it modeless or modal. vClassifyNodes shows it
 * modal for a node tree passed in. Both entry points catch every exception and report it in a
 * message box.
 */
using CommonClassification.Entities;
using CommonClassification.UI;
using Definition.Entities;
using ClrLib;
using weldavik.bridge;
using weldavik.bridge.cache;
using weldavik.bridge.classification;
using weldavik.bridge.cmc;
using weldavik.bridge.definition;
using WeldavikDefinitionBridge;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Level = weldavik.bridge.cache.Level;

namespace CommonClassification.Modules
{
    public class CommonClassificationModule
    {
        private string m_sSysClassificationPath;
        private string m_sUserClassificationPath;
        private string m_sProjectClassificationPath;

        private weldavik.bridge.ILocalization m_localization;
        private weldavik.bridge.classification.Admin m_classificationAdmin;
        private weldavik.bridge.definition.Admin m_definitionAdmin;

        public IClassificationDispatcher ClassificationDispatcher { get; set; }
        public IClassifierUI ClassifierUI { get; set; }
        public ISelectItemsUI SelectItemsUI { get; set; }
        /// <summary>
        /// Set to a FileSystem by the constructor; assign another before vInit to change how the
        /// system folder is found.
        /// </summary>
        public IFileSystem FileSystem { get; set; }

        public CommonClassificationModule()
        {
            FileSystem = new FileSystem();
        }

        #region IClassificationBridge
        public void vInit(weldavik.bridge.IDirectories directories, weldavik.bridge.classification.Admin classificationAdmin, weldavik.bridge.definition.Admin definitionAdmin)
        {
            m_classificationAdmin = classificationAdmin;
            m_definitionAdmin = definitionAdmin;

            // Picks the classification folder among the system directories. The dispatcher below
            // is given that folder's parent, not the folder itself.
            m_sSysClassificationPath = FileSystem.sDirectoryGet(directories.sysDirectories(), "classification");
            // Only the first user directory is used.
            m_sUserClassificationPath = directories.userDirectories()[0];
            m_sProjectClassificationPath = directories.projectDirectory();

            // A dispatcher assigned before vInit is kept; only a missing one is created here.
            if(ClassificationDispatcher == null)
            {
                ClassificationDispatcher = new ClassificationDispatcher(Directory.GetParent(m_sSysClassificationPath).FullName, m_sUserClassificationPath, m_sProjectClassificationPath);
            }

            m_localization = new Localization();
            
            // The dialog receives the dispatcher's DefinitionDispatcher, the same object
            // vClassifyNodes fills.
            ClassifierUI = new ClassifierUi(m_localization, classificationAdmin, ClassificationDispatcher.GetDefinition());

            SelectItemsUI = new SelectItemsUI(m_localization);
        }

        public void vClassify(string sClassificationMappingId, string sClassificationFilterMappingId, int iLevel, int iOutputLevel,
                              string sDefinitionToUpdate, CommonClassificationCallback uiCallback)
        {
            try
            {
                // A modeless dialog is disposed when it closes, so the next call makes a new one.
                if (ClassifierUI is Form closedForm && closedForm.IsDisposed)
                {
                    ClassifierUI = new ClassifierUi(m_localization, m_classificationAdmin, ClassificationDispatcher.GetDefinition());
                }

                // An empty id makes the user pick a mapping file, and its name without extension
                // becomes the id: Doors.xml gives Doors. If the dialog is cancelled, the id stays
                // empty.
                if (sClassificationMappingId.Length == 0)
                {
                    OpenFileDialog openDialog = new OpenFileDialog();
                    openDialog.Filter = m_localization.localize("CommonClassification", "OPEN_CLASSIFICATION_FILTER");
                    openDialog.Title = m_localization.localize("CommonClassification", "OPEN_CLASSIFICATION_TITLE");
                    if (openDialog.ShowDialog() == DialogResult.OK)
                    {
                        sClassificationMappingId = Path.GetFileNameWithoutExtension(openDialog.FileName);
                    }
                }

                // The dialog is configured only when an id is known. The int levels are translated
                // by getLevel and getOutputLevel.
                if (sClassificationMappingId != null && sClassificationMappingId.Length > 0)
                {
                    ClassifierUI.uiCallback = uiCallback;
                    ClassifierUI.vSetClassificationMapper(sClassificationMappingId, sClassificationFilterMappingId, getLevel(iLevel), getOutputLevel(iOutputLevel), sDefinitionToUpdate);
                }

                // With a callback the dialog opens modeless, owned by the process main window when
                // there is one; without one it blocks until closed.
                if (uiCallback != null)
                {
                    IntPtr mainWindow = System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle;
                    ClassifierUI.Show(mainWindow == IntPtr.Zero ? null : new WindowsWrapper(mainWindow));
                }
                else
                {
                    ClassifierUI.ShowDialog();
                }
            }
            catch (Exception err)
            {
                System.Windows.Forms.MessageBox.Show("Exception: " + err);
            }
        }

        public void vClassifyNodes(string sClassificationMappingId, Node sourceNodes)
        {
            try
            {
                // Input and output level are both fixed to installation, with no filter mapping
                // and no definition to update.
                ClassifierUI.vSetClassificationMapper(sClassificationMappingId, null, Level.LEVEL_INSTALLATION, Level.LEVEL_INSTALLATION, "");
                // The node tree is converted once, and the same definition goes to the dialog and,
                // at installation level, to the shared definition dispatcher.
                Definition.Entities.DefinitionAdmin sourceDefinition = Definition.Util.TreeHelper.ConvertToDefinition(sourceNodes);
                ClassifierUI.vSetSourceDefinition(sourceDefinition);
                ClassificationDispatcher.GetDefinition().vSetDefinition(sourceDefinition, Definition.Entities.Level.Installation);
                // Modal, so the COM release below happens only after the user closes the dialog.
                ClassifierUI.ShowDialog();

                // Releases the runtime wrapper of the node tree only when it is a COM object.
                if(sourceNodes != null && Marshal.IsComObject(sourceNodes))
                {
                    Marshal.ReleaseComObject(sourceNodes);
                }
            }
            catch(System.Exception err)
            {
                System.Windows.Forms.MessageBox.Show("Exception: " + err);
            }
        }
        #endregion

        #region private
        /// <summary>
        /// Maps 0 to product and 1 to installation; every other value, such as 2 or -1, gives
        /// complete.
        /// </summary>
        private Level getLevel(int iLevel)
        {
            if (iLevel == 0)
            {
                return Level.LEVEL_PRODUCT;
            }
            else if (iLevel == 1)
            {
                return Level.LEVEL_INSTALLATION;
            }
            return Level.LEVEL_COMPLETE;
        }

        /// <summary>
        /// Only 2 gives complete output; 0, 1 and any other value give installation.
        /// </summary>
        private Level getOutputLevel(int iLevel)
        {
            if (iLevel == 2)
            {
                return Level.LEVEL_COMPLETE;
            }
            return Level.LEVEL_INSTALLATION;
        }
        #endregion
    }
}
