using System;
using System.Collections.Generic;
using System.IO;

namespace BCF_Manager
{
    public class App_Interface
    {
        /// <summary>
        /// Set only through the Callback setter, which also copies the host's capability flags.
        /// </summary>
        private static IWeldavikAppInterfaceCallback s_callback;
        /// <summary>
        /// These flags are copied once when Callback is assigned. Later changes on the host side
        /// show up only after Callback is assigned again.
        /// </summary>
        public static bool hasModel;
        public static bool hasButtonBoundingBox;
        public static bool hasButtonQuickZoom;
        public static bool hasButtonToggleColor;
        public static bool hasButtonImportIssues;
        public static bool hasButtonMinMax;
        public static bool hasComponentsInViewpointOptionVisible;
        public static bool hasComponentsInViewpointOptionSelected;
        public static bool hasSaveSelectionAsSelectedComponentsOption;
        public static string importIssuesToolTip;

        /// <summary>
        /// Each delegate is installed by its matching Set method; AddIssues and the Get delegates
        /// are public fields, so callers can also assign them directly.
        /// </summary>
        public delegate void ShowZoomMessageDelegate();
        public delegate void AddZoomMessageDelegate(string message);
        public delegate string AddIssuesDelegate(List<Issue> issues);
        /// <summary>
        /// Every dictionary is passed by ref, so the host may replace any of them. The returned
        /// string comes from the host.
        /// </summary>
        public delegate string GetDictionariesDelegate(ref Dictionary<uint, Entry> statuses, ref Dictionary<uint, Entry> types, ref Dictionary<uint, Entry> priorities, ref Dictionary<uint, Entry> labels, ref Dictionary<uint, Entry> assignedTos, ref Dictionary<uint, Entry> areas, ref Dictionary<uint, Entry> milestones, ref Dictionary<uint, Entry> visibilities, ref Dictionary<uint, Entry> customselects1, ref Dictionary<uint, Entry> customselects2);
        public delegate string GetMandatoryFieldsDelegate(ref bool bArea, ref bool bAssignedTo, ref bool bDeadLine, ref bool bDescription, ref bool bLabels, ref bool bMileStone, ref bool bPriority, ref bool bType, ref bool bCustomSelect1, ref bool bCustomSelect2, ref bool bCustomField1, ref bool bCustomField2);
        public delegate string GetEnabledFieldsDelegate(ref bool bArea, ref bool bAssignedTo, ref bool bDeadLine, ref bool bDescription, ref bool bLabels, ref bool bMileStone, ref bool bPriority, ref bool bType, ref bool bCustomSelect1, ref bool bCustomSelect2, ref bool bCustomField1, ref bool bCustomField2);

        private static ShowZoomMessageDelegate ShowZoomMessage;
        private static AddZoomMessageDelegate AddZoomMessage;
        public static AddIssuesDelegate AddIssues;
        public static GetDictionariesDelegate GetDictionaries;
        public static GetMandatoryFieldsDelegate GetMandatoryFields;
        public static GetEnabledFieldsDelegate GetEnabledFields;

        /// <summary>
        /// Several members below dereference Callback without a null check, so it must be assigned
        /// before any of them is used.
        /// </summary>
        public static IWeldavikAppInterfaceCallback Callback
        {
            get
            {
                return s_callback;
            }
            set
            {
                // The value must not be null: the next line reads HasModel from it at once and
                // would throw NullReferenceException.
                s_callback = value;

                hasModel = s_callback.HasModel;

                hasButtonBoundingBox = Callback.HasButtonBoundingBox;
                hasButtonQuickZoom = Callback.HasButtonQuickZoom;
                hasButtonToggleColor = Callback.HasButtonToggleColor;
                hasButtonImportIssues = Callback.HasButtonImportIssues;
                hasButtonMinMax = Callback.HasButtonMinMax;

                hasComponentsInViewpointOptionVisible = Callback.HasComponentsInViewpointOptionVisible;
                hasComponentsInViewpointOptionSelected = Callback.HasComponentsInViewpointOptionSelected;
                hasSaveSelectionAsSelectedComponentsOption = Callback.HasSaveSelectionAsSelectedComponentsOption;

                importIssuesToolTip = Callback.ImportIssuesToolTip;
            }
        }
        public static void SetShowZoomMessageDelegate(ShowZoomMessageDelegate showZoomMessageDelegate)
        {
            ShowZoomMessage = showZoomMessageDelegate;
        }
        public static void SetAddZoomMessageDelegate(AddZoomMessageDelegate addZoomMessageDelegate)
        {
            AddZoomMessage = addZoomMessageDelegate;
        }
        public static void SetAddIssuesDelegate(AddIssuesDelegate addIssuesDelegate)
        {
            AddIssues = addIssuesDelegate;
        }
        public static void SetGetDictionariesDelegate(GetDictionariesDelegate getDictionariesDelegate)
        {
            GetDictionaries = getDictionariesDelegate;
        }
        public static void SetGetMandatoryFieldsDelegate(GetMandatoryFieldsDelegate getMandatoryFieldsDelegate)
        {
            GetMandatoryFields = getMandatoryFieldsDelegate;
        }
        public static void SetGetEnabledFieldsDelegate(GetEnabledFieldsDelegate getEnabledFieldsDelegate)
        {
            GetEnabledFields = getEnabledFieldsDelegate;
        }

        /// <summary>
        /// Returns the token.
        /// </summary>
        /// <returns>The token.</returns>
        public static string GetToken()
        {
            return Callback.Token;
        }

        /// <summary>
        /// Returns the registry value prefix as passed to the add-in.
        /// </summary>
        /// <returns>The registry value prefix.</returns>
        public static string GetRegistryValuePrefix()
        {
            return Callback.RegistryValuePrefix;
        }

        /// <summary>
        /// Returns the path to the language file.
        /// </summary>
        /// <returns>The path.</returns>
        public static string GetLanguageFilesPath()
        {
            // A separator is always appended, so "Lang" becomes "Lang\" on Windows. A path that
            // already ends with one gets a second.
            return Callback.LanguageFilesPath + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// Returns the application name.
        /// </summary>
        /// <returns>The name.</returns>
        public static string GetApplicationName()
        {
            return Callback.ApplicationName;
        }

        /// <summary>
        /// Returns the application client unique identifier.
        /// </summary>
        /// <returns>The id.</returns>
        public static string GetApplicationClientId()
        {
            // The client id is the registry value prefix itself, so changing the prefix changes
            // the id.
            return GetRegistryValuePrefix();
        }

        /// <summary>
        /// Tries to create a snapshot in the host application.
        /// </summary>
        /// <param name="snapshotPath">The snapshot path.</param>
        /// <returns>true if the host was able to create the snapshot; otherwise false.</returns>
        public static bool CreateSnapshot(string snapshotPath)
        {
            bool result;
            try
            {
                // Any exception from the host is reported as false, the same as a refused
                // snapshot.
                result = Callback.CreateSnapshot(snapshotPath);
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Determines whether it is ok to set view.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <returns>
        ///   <c>true</c> if it is ok to set view; otherwise, <c>false</c>.
        /// </returns>
        public static bool OkToSetView(ref string message, ref bool is2D, bool resetView = false)
        {
            // Exceptions are not caught here and reach the caller. The host may write back message
            // and is2D.
            return Callback.IsItOkToSetView(ref message, ref is2D, resetView);
        }

        /// <summary>
        /// Sets the view 2D.
        /// </summary>
        /// <param name="viewpoint">The viewpoint.</param>
        /// <param name="settings">The settings.</param>
        public static void SetView2D(ViewPoint viewpoint, Settings settings)
        {
            // Exceptions from the host propagate, unlike SetView3D, which maps them to false.
            Callback.SetView2D(viewpoint, settings);
        }

        /// <summary>
        /// Sets the view 3D.
        /// </summary>
        /// <param name="viewpoint">The viewpoint.</param>
        /// <param name="settings">The settings.</param>
        public static bool SetView3D(ViewPoint viewpoint, Settings settings)
        {
            bool result;
            try
            {
                // A host exception yields false, so callers cannot tell a failure from a refusal.
                result = Callback.SetView3D(viewpoint, settings);
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Zooms to 2d.
        /// </summary>
        /// <param name="viewpoint">The viewpoint.</param>
        /// <param name="settings">The settings.</param>
        public static void ZoomTo2D(ViewPoint viewpoint, Settings settings)
        {
            try
            {
                // ZoomTo2D has no return value. Failure is reported only through the zoom message
                // delegates.
                Callback.ZoomTo2D(viewpoint, settings);
            }
            catch (Exception)
            {
                // Both zoom message delegates must be set beforehand, otherwise this handler
                // itself throws NullReferenceException.
                AddZoomMessage("An error occurred when zooming.");
                ShowZoomMessage();
            }
        }

        /// <summary>
        /// Zooms to 3d.
        /// </summary>
        /// <param name="viewpoint">The viewpoint.</param>
        /// <param name="settings">The settings.</param>
        /// <param name="controlKeyPressed">May be used when zooming to a group of viewpoints. Ctrl-key pressed...add viewpoint to the others when zooming!</param>
        public static void ZoomTo3D(ViewPoint viewpoint, Settings settings, bool fullZoom,bool controlKeyPressed = false)
        {
            try
            {
                // fullZoom and controlKeyPressed are passed through unchanged. The host decides
                // what they mean.
                Callback.ZoomTo3D(viewpoint, settings, fullZoom, controlKeyPressed);
            }
            catch(Exception)
            {
                AddZoomMessage("An error occurred when zooming.");
                ShowZoomMessage();
            }
        }

        /// <summary>
        /// Creates the component cache.
        /// </summary>
        /// <param name="viewpoint">The viewpoint.</param>
        public static bool CreateComponentCache(ViewPoint viewpoint)
        {
            // Returns whatever the host reports, and host exceptions propagate.
            return Callback.IsComponentCacheCreated(viewpoint);
        }

        /// <summary>
        /// Selects the component.
        /// </summary>
        /// <param name="ifcGuid">The ifc unique identifier.</param>
        public static bool SelectComponent(string ifcGuid)
        {
            bool result;
            try
            {
                // A host exception yields false, the same as a component that could not be
                // selected.
                result = Callback.SelectComponent(ifcGuid);
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Gets the type of the component ifc.
        /// </summary>
        /// <returns></returns>
        public static string GetComponentIfcType(string ifcGuid)
        {
            try
            {
                // An empty string stands for both a host failure and an empty type from the host.
                return Callback.GetComponentIfcType(ifcGuid);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        #region Additional buttons
        public static void SetBoundingBox()
        {
            // Not guarded: exceptions from the host propagate to the button handler.
            Callback.SetBoundingBox();
        }

        public static void ImportIssues()
        {
            Callback.ImportIssues();
        }
        #endregion
    }
}
