/*
 * Starts the issue panel for a host application and passes issues into it. ShowBimCollabPlugin
 * wires the shared plugin interface into the callback and the screenshot helper, initializes the
 * callback, writes the assembly path into the current user's registry, and then opens the panel as
 * a modal dialog on its own STA thread. While that dialog is open, m_view is set and IsAvailable
 * returns true. AddIssue takes a snapshot and marshals the issue onto the dialog's thread, where
 * ImportIssue builds it. Closing the form closes the plugin interface and clears m_view.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using BCF_Manager;
using ClrLib;
using ClrLib.OS.Registry.Impl;
using weldavik.bridge.csharp;

namespace weldavik.format.external.bimcollab
{
    public class Starter
    {
        private readonly IWeldavikAppInterfaceCallback m_weldavikAppInterfaceCallback;
        private readonly IWeldavikScreenshotHelper m_screenshotHelper;
        private BimCollabPluginNetInterface m_pluginNetInterface;
        private BimCollabView m_view;
        private readonly ClrLib.System_wrappers.IWeldavikMessageBox m_weldavikMessageBox;

        /// <summary>
        /// The callback, screenshot helper and message box are created once here and reused by
        /// every later call to ShowBimCollabPlugin.
        /// </summary>
        public Starter()
        {
            m_weldavikAppInterfaceCallback = new WeldavikAppInterfaceCallback();
            m_screenshotHelper = new WeldavikScreenshotHelper();
            m_weldavikMessageBox = new WeldavikMessageBox();
        }

        /// <summary>
        /// True only between the dialog's creation on its thread and its FormClosed event.
        /// </summary>
        public bool IsAvailable()
        {
            return m_view != null;
        }

        /// <summary>
        /// The order matters: the callback and helper need the plugin interface before the panel
        /// can call them, and App_Interface.Callback must be assigned before the panel starts. Any
        /// exception, such as an unsupported application name, is shown as a message and the panel
        /// is not started.
        /// </summary>
        public void ShowBimCollabPlugin(InputDTO input, BimCollabPluginNetInterface pluginNetInterface)
        {
            try
            {
                // Initialize the callback object
                if (m_weldavikAppInterfaceCallback is WeldavikAppInterfaceCallback)
                {
                    ((WeldavikAppInterfaceCallback)m_weldavikAppInterfaceCallback).PluginNetInterface = pluginNetInterface;
                    ((WeldavikAppInterfaceCallback)m_weldavikAppInterfaceCallback).ScreenshotHelper = m_screenshotHelper;
                }

                m_screenshotHelper.PluginNetInterface = pluginNetInterface;

                m_pluginNetInterface = pluginNetInterface;
                // Throws ArgumentException from GetPrefix for an unknown ApplicationName, so
                // nothing after this line runs in that case.
                InitializeAppInterfaceCallback(input);
                App_Interface.Callback = m_weldavikAppInterfaceCallback;

                SetRegistry(input);

                // Start BimCollab plugin
                StartupBimCollabPlugin();

            }
            catch (Exception e)
            {
                // plugin could not be loaded. Don't show BimCollab plugin.
                m_weldavikMessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// The product name comes from the running WinForms application, not from the input, and is
        /// passed on as the callback's ApplicationName.
        /// </summary>
        private void InitializeAppInterfaceCallback(InputDTO input)
        {
            string languagesSourceDirectory = input.LanguagesSourceDirectory;
            string prefix = GetPrefix(input);
            string token = GetToken(input);
            string productName = Application.ProductName;

            m_weldavikAppInterfaceCallback.Initialize(token, prefix, languagesSourceDirectory, productName);
        }

        /// <summary>
        /// "Ifc" gets its own token, and every other name gets the model token, including names
        /// that GetPrefix would reject.
        /// </summary>
        private string GetToken(InputDTO inputDTO)
        {
            if (inputDTO.ApplicationName == "Ifc")
            {
                // IFC
                return "<BIMCOLLAB_IFC_TOKEN>";
            }
            else
            {
                // DDScad models 
                return "<BIMCOLLAB_MODEL_TOKEN>";
            }
        }

        /// <summary>
        /// For example, ApplicationName "Bcp" with ApplicationVersion "12" gives "DDSBCP12_". "Ifc"
        /// ignores the version, and the match is case-sensitive.
        /// </summary>
        private string GetPrefix(InputDTO inputDTO)
        {
            // defines prefix for registry values under HKCU/Software/KUBUS/BIMcollab
            switch (inputDTO.ApplicationName)
            {
                case "Bcp":
                    return $"DDSBCP{inputDTO.ApplicationVersion}_";
                case "Bsp":
                    return $"DDSCD{inputDTO.ApplicationVersion}_";
                case "Bua":
                    return $"DDSBUA{inputDTO.ApplicationVersion}_";
                case "Ifc":
                    return $"DDSVW05_";
                default:
                    throw new ArgumentException($"Application not supported: {inputDTO.ApplicationName}",
                        "inputDTO.ApplicationName");
            }
        }

        /// <summary>
        /// For example, the prefix "DDSBCP12_" writes the value "DDSBCP12_INSTALL_PATH" under
        /// HKCU\SOFTWARE\KUBUS\BIMcollab, holding AssembliesDirectoryPath.
        /// </summary>
        private void SetRegistry(InputDTO input)
        {
            string registryValuePrefix = GetPrefix(input);
            string registrySubTree = @"SOFTWARE\KUBUS\BIMcollab";

            // set path to assemblies
            RegistryUtils.SetToCurrentUserSubTree(registrySubTree, registryValuePrefix + "INSTALL_PATH", input.AssembliesDirectoryPath);
        }

        private void StartupBimCollabPlugin()
        {
            Thread bimcollabThread = CreateBimCollabThread();
            bimcollabThread.Start();
        }

        /// <summary>
        /// The form needs an STA thread, and the apartment state must be set before Start.
        /// ShowDialog blocks this thread until the form closes, so the thread lives as long as the
        /// panel.
        /// </summary>
        private Thread CreateBimCollabThread()
        {
            var bimcollabThread = new Thread(() =>
            {
                try
                {
                    m_view = new BimCollabView();
                    m_view.FormClosed += View_FormClosed;
                    m_view.ShowDialog();
                }
                catch (Exception exception)
                {
                    m_weldavikMessageBox.Show(exception.ToString(), "BimCollab BCF Manager has an issue!", MessageBoxButtons.OK);
                }
            }) { Name = "BimCollabThread" };
            bimcollabThread.SetApartmentState(ApartmentState.STA);
            return bimcollabThread;
        }

        /// <summary>
        /// Runs on the dialog's thread when the form closes. Clearing m_view makes IsAvailable
        /// false and turns later AddIssue calls into no-ops.
        /// </summary>
        private void View_FormClosed(object sender, FormClosedEventArgs e)
        {
            m_pluginNetInterface.close();
            m_view = null;
        }

        /// <summary>
        /// Takes a local copy of m_view so that a concurrent close cannot null it between the check
        /// and its use. Nothing happens when no panel is open, or when the caller is already on the
        /// panel's thread, because then InvokeRequired is false.
        /// </summary>
        public void AddIssue(string title, string description)
        {
            var view = m_view;
            if (view == null)
            {
                return;
            }

            if (view.InvokeRequired)
            {
                // We cannot access the screenshotHelper from the main STA thread, so we ask for creating a new snapshot and the path to it.
                var tmpFile = m_screenshotHelper.PrepareToTakeScreenshot();

                // Move into a new thread only because we already have a StackOverflow Thread
                var importIssue = new Thread(() =>
                {
                    try
                    {
                        // Invoke blocks this worker thread until ImportIssue has run on the
                        // panel's thread, passing the three arguments in the delegate's order.
                        view.Invoke(new ImportIssueDelegate(ImportIssue), title, description, tmpFile);
                    }
                    catch (InvalidOperationException)
                    {
                        // The panel was closed before the issue could be handed to it.
                    }
                    catch (System.ComponentModel.InvalidAsynchronousStateException)
                    {
                        // The panel's thread ended before the issue could be handed to it.
                    }
                });

                importIssue.Start();
            }
        }

        /// <summary>
        /// Runs on the panel's thread. Any exception, including a snapshot timeout, ends up as a
        /// message box and no issue is added.
        /// </summary>
        private void ImportIssue(string title, string description, string pathToSnapshot)
        {
            try
            {
                // Without an AddIssues handler on App_Interface, the issue is dropped silently.
                if (App_Interface.AddIssues == null)
                {
                    return;
                }

                var issue = new Issue()
                {
                    title = title,
                    description = description
                };

                // An empty or whitespace path gives an issue with no comment and no viewpoint.
                if (!string.IsNullOrWhiteSpace(pathToSnapshot))
                {
                    // Waits up to about 10 seconds for the file to exist and have a nonzero
                    // length. If it does not, a FileNotFoundException ends the import.
                    m_screenshotHelper.WaitMaxSecondsUntilSnapshotWasCreated(pathToSnapshot);

                    // The viewpoint's components come from the current selected and visible
                    // components, and the snapshot is loaded from the temp file.
                    var viewpoint = m_pluginNetInterface.create3dViewPoint(true/*use the selAndVisibleComponentIDs*/);
                    viewpoint.snapShot = new Bitmap(pathToSnapshot);

                    issue.comments.Add(new Comment()
                    {
                        viewPoint = viewpoint
                    });
                }

                // A non-empty return string is treated as an error message.
                string result = App_Interface.AddIssues(new List<Issue>() { issue });
                if (!string.IsNullOrEmpty(result))
                {
                    // Error occurred
                    m_weldavikMessageBox.Show(result); // @important Unfortunately BimCollab will not block the code until ShowDialog is called, so both messageboxes are displayed simultaneously.
                }
            }
            catch (Exception e)
            {
                m_weldavikMessageBox.Show(e.Message);
            }
        }

        private delegate void ImportIssueDelegate(string title, string description, string pathToSnapshot);
    }
}
