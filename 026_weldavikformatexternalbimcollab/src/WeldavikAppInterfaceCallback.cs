/*
 * Answers the issue panel's callbacks for the host. Toolbar and settings options return fixed
 * values, while view, selection, zoom and IFC type requests are passed to the plugin interface.
 * Snapshots go through the screenshot helper and are re-encoded as PNG. PluginNetInterface,
 * ScreenshotHelper and Initialize must all be set before the panel calls in.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using BCF_Manager;
using ClrLib;
using weldavik.bridge.csharp;

namespace weldavik.format.external.bimcollab
{
    public class WeldavikAppInterfaceCallback : IWeldavikAppInterfaceCallback
    {
        /// <summary>
        /// Set by the starter before the panel starts. Every view, selection and zoom method
        /// dereferences it without a null check.
        /// </summary>
        public BimCollabPluginNetInterface PluginNetInterface
        {
            private get { return m_PluginNetInterface; }
            set { m_PluginNetInterface = value; }
        }

        public IWeldavikScreenshotHelper ScreenshotHelper { private get; set; }

        public string Token { get; private set; }
        public string RegistryValuePrefix { get; private set; }
        public string LanguageFilesPath { get; private set; }
        public string ApplicationName { get; private set; }

        // ----------- Interactions with the BCF Manager toolbar

        public bool HasModel
        {
            // Reports that a model is always present. The button properties below hide the
            // bounding box, quick zoom, color toggle, import and min/max buttons.
            get { return true; }
        }

        public bool HasButtonBoundingBox
        {
            get { return false; }
        }

        public bool HasButtonQuickZoom
        {
            get { return false; }
        }

        public bool HasButtonToggleColor
        {
            get { return false; }
        }

        public bool HasButtonImportIssues
        {
            get { return false; }
        }

        public bool HasButtonMinMax
        {
            get { return false; }
        }

        // ----------- Interactions with the BCF Manager settings window

        public bool HasComponentsInViewpointOptionVisible
        {
            // This pair hides the components-in-viewpoint option and presets it to selected, and
            // the next property enables saving the selection.
            get { return false; }
        }

        public bool HasComponentsInViewpointOptionSelected
        {
            get { return true; }
        }

        public bool HasSaveSelectionAsSelectedComponentsOption
        {
            get { return true; }
        }

        private BimCollabPluginNetInterface m_PluginNetInterface;

        public string ImportIssuesToolTip
        {
            // Empty because the import button is hidden (HasButtonImportIssues is false).
            get { return string.Empty; /* returns tool tip text for Import Issues button, or "" when button is NOT visible */ }
        }


        // ------------ Interactions with the BCF Manager logic

        public void Initialize(string token, string registryValuePrefix, string languageFilesPath, string applicationName)
        {
            // Fills the read-only values that the panel reads through the matching properties.
            Token = token;
            RegistryValuePrefix = registryValuePrefix;
            LanguageFilesPath = languageFilesPath;
            ApplicationName = applicationName;
        }

        public string GetComponentIfcType(string ifcGuid)
        {
            return PluginNetInterface.getIfcTypeForComponent(ifcGuid);
        }

        public bool IsComponentCacheCreated(ViewPoint viewpoint)
        {
            return false;
        }

        /// <summary>
        /// Never refuses and never changes message. is2D reports whether the host currently shows a
        /// 2D view.
        /// </summary>
        public bool IsItOkToSetView(ref string message, ref bool is2D, bool resetView = false)
        {
            is2D = PluginNetInterface.is2dActive();
            return true;
        }

        public bool SelectComponent(string ifcGuid)
        {
            PluginNetInterface.selectComponent(ifcGuid);
            return true;
        }

        public void SetBoundingBox()
        {
            // Not supported
        }

        /// <summary>
        /// Takes the camera and components from a fresh 2D viewpoint, then overwrites the camera's
        /// view name and viewport client on that same camera object.
        /// </summary>
        public void SetView2D(ViewPoint viewpoint, Settings settings)
        {
            var new2DViewpoint = PluginNetInterface.create2dViewPoint(settings.linkSelectedObjects);

            viewpoint.cameraDrawing = new2DViewpoint.cameraDrawing;
            viewpoint.cameraDrawing.viewName = "2D View";
            viewpoint.cameraDrawing.viewportClient = "DDScad BIMcollab";

            viewpoint.components = new2DViewpoint.components;
        }

        /// <summary>
        /// For example, with linkSelectedObjects true and saveSelected false, each captured
        /// component is appended as visible but not selected. When both are false, only the
        /// perspective camera is copied.
        /// </summary>
        public bool SetView3D(ViewPoint viewpoint, Settings settings)
        {
            var isComponentSelectionRequiredInViewpoint = settings.linkSelectedObjects || settings.saveSelected;
            var new3DViewpoint = PluginNetInterface.create3dViewPoint(isComponentSelectionRequiredInViewpoint);

            viewpoint.cameraPerspective = new3DViewpoint.cameraPerspective;
            if (isComponentSelectionRequiredInViewpoint)
            {
                foreach (var comp in new3DViewpoint.components)
                {
                    comp.selected = settings.saveSelected;
                    comp.visible = settings.linkSelectedObjects;
                    viewpoint.components.Add(comp);
                }
            }

            return true;
        }

        /// <summary>
        /// Always writes the file "snapshot.png" inside snapshotPath and returns true. Failures
        /// surface only as exceptions.
        /// </summary>
        public bool CreateSnapshot(string snapshotPath)
        {
            var snapshotFQN = Path.Combine(snapshotPath, "snapshot.png");
            TakeSnapshot(snapshotFQN);
            return true;
        }

        /// <summary>
        /// The finally block deletes the temp file even when the wait times out or the export
        /// throws.
        /// </summary>
        private void TakeSnapshot(string snapshotFQN)
        {
            var tmpSnapshot = ScreenshotHelper.PrepareToTakeScreenshot();
            try
            {
                ScreenshotHelper.WaitMaxSecondsUntilSnapshotWasCreated(tmpSnapshot);

                PrepareSnapshotCreation(snapshotFQN);

                ExportTmpSnapshotAsPng(tmpSnapshot, snapshotFQN);
            }
            finally
            {
                if (File.Exists(tmpSnapshot))
                {
                    File.Delete(tmpSnapshot);
                }
            }
        }

        /// <summary>
        /// Creates a missing folder, or else deletes an existing target file so the save below can
        /// write it fresh.
        /// </summary>
        private void PrepareSnapshotCreation(string snapshotFQN)
        {
            var fileInfo = new FileInfo(snapshotFQN);
            if (!fileInfo.Directory.Exists)
            {
                fileInfo.Directory.Create();
                return;
            }

            // Remove the file if it exist, it will be overwritten
            if (fileInfo.Exists)
            {
                fileInfo.Delete();
            }
        }

        /// <summary>
        /// The using block releases the file handle that Image.FromFile keeps open, so TakeSnapshot
        /// can delete the temp file afterwards.
        /// </summary>
        private void ExportTmpSnapshotAsPng(string tmpSnapshot, string targetSnapshot)
        {
            using (var image = Image.FromFile(tmpSnapshot))
            {
                image.Save(targetSnapshot, ImageFormat.Png);
            }
        }

        public void ZoomTo2D(ViewPoint viewpoint, Settings settings)
        {
            PluginNetInterface.zoomTo2dViewPoint(viewpoint);
        }

        /// <summary>
        /// Only the viewpoint is passed on. The settings, fullZoom and controlKeyPressed arguments
        /// are ignored, as settings is in ZoomTo2D.
        /// </summary>
        public void ZoomTo3D(ViewPoint viewpoint, Settings settings, bool fullZoom, bool controlKeyPressed = false)
        {
            PluginNetInterface.zoomTo3dViewPoint(viewpoint);
        }

        public void ImportIssues()
        {
            // Not supported
        }
    }
}
