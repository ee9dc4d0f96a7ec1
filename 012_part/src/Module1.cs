internal partial class Module1
{
    /// <summary>
    /// Reads the first 8 bytes at browser as a 64-bit value. If that value is non-zero, it is
    /// treated as an address, read a second time to get a GCHandle, and the handle's Target must be
    /// non-null. Every FileBrowserUi* method below calls this check first, so an invalid browser
    /// gives false, null or a silent no-op instead of an exception.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool FileBrowserUiIsValid(global::ter.cld.FileBrowserUi* browser)
    {
        // Two levels of indirection: browser holds the address of a slot, and that slot holds the
        // GCHandle value. This line reads only the first level.
        long wrapper = *(long*)browser;
        // The && short-circuit matters. A zero slot address is never passed on to
        // GetFileBrowserUiConst, which would otherwise dereference address zero.
        if (wrapper != 0L && GetFileBrowserUiConst((global::msclr.iq*)wrapper) != null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the managed browser's HWND as a native window pointer, or null when the browser
    /// fails the validity check. Callers must therefore handle a null window.
    /// </summary>
    internal static unsafe global::HWND__* FileBrowserUiGetHwnd(global::ter.cld.FileBrowserUi* browser)
    {
        if (FileBrowserUiIsValid(browser))
        {
            // The slot is read again here rather than reused from the check. The IntPtr HWND is
            // then converted to a raw pointer without any ownership transfer.
            global::System.IntPtr handle = GetFileBrowserUi((global::msclr.iq*)(*(long*)browser)).HWND;
            return (global::HWND__*)handle.ToPointer();
        }
        return null;
    }

    /// <summary>
    /// Writes PaneIsActive on the managed browser. For an invalid browser the value is silently
    /// dropped, and the caller gets no indication.
    /// </summary>
    internal static unsafe void FileBrowserUiSetPaneActive(global::ter.cld.FileBrowserUi* browser, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool @set)
    {
        if (FileBrowserUiIsValid(browser))
        {
            GetFileBrowserUi((global::msclr.iq*)(*(long*)browser)).PaneIsActive = @set;
        }
    }

    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool FileBrowserUiIsPaneActive(global::ter.cld.FileBrowserUi* browser)
    {
        // For an invalid browser this returns false, which callers cannot tell apart from a valid
        // browser whose pane is inactive.
        if (FileBrowserUiIsValid(browser))
        {
            return GetFileBrowserUi((global::msclr.iq*)(*(long*)browser)).PaneIsActive;
        }
        return false;
    }

    /// <summary>
    /// Forwards one event-handling pass to the managed browser. It does nothing when the validity
    /// check fails.
    /// </summary>
    internal static unsafe void FileBrowserUiHandleEvents(global::ter.cld.FileBrowserUi* browser)
    {
        if (FileBrowserUiIsValid(browser))
        {
            GetFileBrowserUi((global::msclr.iq*)(*(long*)browser)).HandleEvents();
        }
    }

    /// <summary>
    /// Reads 8 bytes at root, wraps them as an IntPtr and converts that to a GCHandle. The explicit
    /// IntPtr-to-GCHandle conversion throws InvalidOperationException when the value is zero. The
    /// final cast throws InvalidCastException if Target is some other type, and yields null if
    /// Target is null.
    /// </summary>
    [global::System.Security.SecuritySafeCritical]
    internal static unsafe global::TerCldapi.UI.FileBrowserUI GetFileBrowserUi(global::msclr.iq* root)
    {
        global::System.IntPtr pointer = new global::System.IntPtr(*(long*)root);
        global::System.Runtime.InteropServices.GCHandle handle = (global::System.Runtime.InteropServices.GCHandle)pointer;
        return (global::TerCldapi.UI.FileBrowserUI)handle.Target;
    }

    /// <summary>
    /// Same steps and same exceptions as GetFileBrowserUi. FileBrowserUiIsValid uses this one for
    /// its null check.
    /// </summary>
    [global::System.Security.SecuritySafeCritical]
    internal static unsafe global::TerCldapi.UI.FileBrowserUI GetFileBrowserUiConst(global::msclr.iq* root)
    {
        global::System.IntPtr pointer = new global::System.IntPtr(*(long*)root);
        global::System.Runtime.InteropServices.GCHandle handle = (global::System.Runtime.InteropServices.GCHandle)pointer;
        return (global::TerCldapi.UI.FileBrowserUI)handle.Target;
    }

    internal static global::System.DateTime UnixEpoch()
    {
        // Kind is Utc, so adding a TimeSpan of seconds gives a UTC instant. For example, adding
        // 86400 seconds gives 1970-01-02 00:00 UTC.
        global::System.DateTime epoch = new global::System.DateTime(1970, 1, 1, 0, 0, 0, global::System.DateTimeKind.Utc);
        return epoch;
    }

    internal static unsafe global::System.TimeSpan ToTimeSpan(global::std.chrono.hw* duration)
    {
        // The stored 64-bit value is used unchanged as a TimeSpan tick count, where one tick is
        // 100 ns and no scaling is applied. For example, a stored 10000000 becomes exactly one
        // second.
        global::System.TimeSpan span = new global::System.TimeSpan(*(long*)duration);
        return span;
    }

    /// <summary>
    /// Each ToNative* method below only forwards to its conversion helper, going from the managed
    /// enum to the native one.
    /// </summary>
    internal static unsafe global::ter.cld.ProgressEventType ToNativeProgressEventType(global::TerCldapi.ProgressEventType* progressEvent)
    {
        return dxe(progressEvent);
    }

    internal static unsafe global::ter.cld.StatusEventType ToNativeStatusEventType(global::TerCldapi.StatusEventType* statusEvent)
    {
        return dxf(statusEvent);
    }

    internal static unsafe global::ter.cld.LockStatus ToNativeLockStatus(global::TerCldapi.LockStatus* lockStatus)
    {
        return dxg(lockStatus);
    }

    internal static unsafe global::ter.cld.WorkflowStatus ToNativeWorkflowStatus(global::TerCldapi.ApiModels.WorkflowStatus* workflowStatus)
    {
        return dxh(workflowStatus);
    }

    /// <summary>
    /// This one converts in the opposite direction, from the native tag category to the managed
    /// one.
    /// </summary>
    internal static unsafe global::TerCldapi.ApiModels.TagCategory ToManagedTagCategory(global::ter.cld.TagCategory* tagCategory)
    {
        return dxi(tagCategory);
    }

    /// <summary>
    /// Both native inputs are converted to List&lt;string&gt; before the managed call. Any
    /// exception, whether from conversion or from the call, returns false, so callers cannot tell a
    /// failure from a genuine false answer.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool GetUserDirectoryFiles(global::std.vs* wildCardFilter, global::std.vs* fileNameList)
    {
        try
        {
            // fileNameList is converted first. If that conversion throws, the filter is never
            // converted.
            global::System.Collections.Generic.List<string> fileNames = egr(fileNameList);
            return global::TerCldapi.Cld_Integration.GetUserDirectoryFiles(egr(wildCardFilter), fileNames);
        }
        catch (global::System.Exception)
        {
            return false;
        }
    }

    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool GetProjectFiles(global::std.vs* wildCardFilter, global::std.vs* fileNameList)
    {
        try
        {
            global::System.Collections.Generic.List<string> fileNames = egr(fileNameList);
            return global::TerCldapi.Cld_Integration.GetProjectFiles(egr(wildCardFilter), fileNames);
        }
        catch (global::System.Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Every exception is swallowed. If conversion fails, the tenant id is never set and the caller
    /// gets no signal.
    /// </summary>
    internal static unsafe void SetTenantUniqueId(global::std.bm* tenantUniqueId)
    {
        try
        {
            string tenantId = dos(tenantUniqueId);
            global::TerCldapi.Cld_Integration.SetTenantUniqueId(tenantId);
        }
        catch (global::System.Exception)
        {
        }
    }

    /// <summary>
    /// The return value only reports whether all seven conversions and the call completed without
    /// throwing. It says nothing about what SetProjectAndPartition did.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool SetProjectAndPartition(global::std.bm* projectId, global::std.bm* projectpath, global::std.bm* partitionId, global::std.bm* partitionpath, global::std.bm* userDirPath, global::std.bm* importpath, global::std.bm* visualizationtoolsimportpath)
    {
        try
        {
            // The strings are converted from the last parameter back to the first, yet they are
            // passed in parameter order. If any conversion throws, the remaining conversions and
            // the managed call are skipped.
            string visualizationToolsImport = dos(visualizationtoolsimportpath);
            string import = dos(importpath);
            string userDir = dos(userDirPath);
            string partitionPathText = dos(partitionpath);
            string partition = dos(partitionId);
            string projectPathText = dos(projectpath);
            string project = dos(projectId);
            global::TerCldapi.Cld_Integration.SetProjectAndPartition(project, projectPathText, partition, partitionPathText, userDir, import, visualizationToolsImport);
            return true;
        }
        catch (global::System.Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Exceptions from starting or stopping directory sync are discarded, so the caller cannot
    /// detect that sync did not change state.
    /// </summary>
    internal static void StartSyncDir()
    {
        try
        {
            global::TerCldapi.Cld_Integration.StartSyncDir();
        }
        catch (global::System.Exception)
        {
        }
    }

    internal static void StopSyncDir()
    {
        try
        {
            global::TerCldapi.Cld_Integration.StopSyncDir();
        }
        catch (global::System.Exception)
        {
        }
    }

    /// <summary>
    /// The bool arrives as a single byte because of the U1 marshaling and is passed through
    /// unchanged.
    /// </summary>
    internal static void SetStartedInFieldMode([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool fieldMode)
    {
        try
        {
            global::TerCldapi.Cld_Integration.SetStartedInFieldMode(fieldMode);
        }
        catch (global::System.Exception)
        {
        }
    }

    /// <summary>
    /// Any exception is swallowed, so after this call the caller cannot assume the project actually
    /// closed.
    /// </summary>
    internal static void CloseProject()
    {
        try
        {
            global::TerCldapi.Cld_Integration.CloseProject();
        }
        catch (global::System.Exception)
        {
        }
    }

    /// <summary>
    /// A dialog error and a negative result from the managed side both come back as false.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool ShowIncludeFolderDialog()
    {
        try
        {
            return global::TerCldapi.Cld_Integration.ShowIncludeFolderDialog();
        }
        catch (global::System.Exception)
        {
            return false;
        }
    }

    internal static unsafe void AddIncludeFoldersToProject(global::std.wt* includeFolders)
    {
        try
        {
            // egs produces a List<string>; ConvertStringVector returns the same helper's result.
            global::TerCldapi.Cld_Integration.AddIncludeFoldersToProject(egs(includeFolders));
        }
        catch (global::System.Exception)
        {
        }
    }

    /// <summary>
    /// Exceptions from conversion or from the managed call are discarded without any return value.
    /// </summary>
    internal static unsafe void AddIncludeFolderPromptIfNew(global::std.bm* includeFolder)
    {
        try
        {
            string folder = dos(includeFolder);
            global::TerCldapi.Cld_Integration.AddIncludeFolderPromptIfNew(folder);
        }
        catch (global::System.Exception)
        {
        }
    }

    /// <summary>
    /// false means either that the file is not in the project or that conversion or lookup threw.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool FileExistsInProject(global::std.bm* fileName)
    {
        try
        {
            string name = dos(fileName);
            return global::TerCldapi.Cld_Integration.FileExistsInProject(name);
        }
        catch (global::System.Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// The managed call's outcome is not inspected. true only means that no exception was thrown,
    /// not that the file was found.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool FindFileInWebApp(global::std.bm* fileName)
    {
        try
        {
            string name = dos(fileName);
            global::TerCldapi.Cld_Integration.FindFileInWebApp(name);
            return true;
        }
        catch (global::System.Exception)
        {
            return false;
        }
    }

    internal static void StartProjectsAndPartitionsTask()
    {
        try
        {
            global::TerCldapi.Cld_Integration.StartProjectsAndPartitionsTask();
        }
        catch (global::System.Exception)
        {
        }
    }

    internal static void AbortProjectsAndPartitionsTask()
    {
        try
        {
            global::TerCldapi.Cld_Integration.AbortProjectsAndPartitionsTask();
        }
        catch (global::System.Exception)
        {
        }
    }

    /// <summary>
    /// Same pattern as SetProjectAndPartition but with only the four project and partition values.
    /// true again only means that nothing threw.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool SetOnlyProjectAndPartition(global::std.bm* projectId, global::std.bm* projectpath, global::std.bm* partitionId, global::std.bm* partitionpath)
    {
        try
        {
            string partitionPathText = dos(partitionpath);
            string partition = dos(partitionId);
            string projectPathText = dos(projectpath);
            string project = dos(projectId);
            global::TerCldapi.Cld_Integration.SetOnlyProjectAndPartition(project, projectPathText, partition, partitionPathText);
            return true;
        }
        catch (global::System.Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// The lists are converted in the order import, user directory, project. An exception in any of
    /// them skips the SetDownloadFilters call entirely.
    /// </summary>
    internal static unsafe void SetDownloadFilters(global::std.vs* projectFileFilter, global::std.vs* userDirFilter, global::std.vs* importFileFilter)
    {
        try
        {
            global::System.Collections.Generic.List<string> importFilters = egr(importFileFilter);
            global::System.Collections.Generic.List<string> userDirFilters = egr(userDirFilter);
            global::TerCldapi.Cld_Integration.SetDownloadFilters(egr(projectFileFilter), userDirFilters, importFilters);
        }
        catch (global::System.Exception)
        {
        }
    }

    /// <summary>
    /// The file and directory ignore filters are converted by egs and each is set by its own
    /// separate call.
    /// </summary>
    internal static unsafe void SetFileIgnoreFilter(global::std.wt* wildCardFilter)
    {
        try
        {
            global::TerCldapi.Cld_Integration.SetFileIgnoreFilter(egs(wildCardFilter));
        }
        catch (global::System.Exception)
        {
        }
    }

    internal static unsafe void SetDirectoryIgnoreFilter(global::std.wt* wildCardFilter)
    {
        try
        {
            global::TerCldapi.Cld_Integration.SetDirectoryIgnoreFilter(egs(wildCardFilter));
        }
        catch (global::System.Exception)
        {
        }
    }

    /// <summary>
    /// path is converted before tagId, but the managed call receives them as (tag, path). true only
    /// reports the absence of an exception.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool SetUserDirectory(global::std.bm* tagId, global::std.bm* path)
    {
        try
        {
            string directoryPath = dos(path);
            string tag = dos(tagId);
            global::TerCldapi.Cld_Integration.SetUserDirectory(tag, directoryPath);
            return true;
        }
        catch (global::System.Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Logout and StopFileBrowserUi both swallow every exception, so their callers cannot detect a
    /// failure.
    /// </summary>
    internal static void Logout()
    {
        try
        {
            global::TerCldapi.Cld_Integration.Logout();
        }
        catch (global::System.Exception)
        {
        }
    }

    internal static void StopFileBrowserUi()
    {
        try
        {
            global::TerCldapi.Cld_Integration.StopFileBrowserUi();
        }
        catch (global::System.Exception)
        {
        }
    }

    /// <summary>
    /// Produces the same result as ToNativeStatusEventType, because both forward to dxf.
    /// </summary>
    internal static unsafe global::ter.cld.StatusEventType ConvertStatusEventType(global::TerCldapi.StatusEventType* from)
    {
        return dxf(from);
    }

    /// <summary>
    /// Fills the caller-supplied target and returns that same pointer, so the call can be used
    /// inside an expression. target must already point to writable storage.
    /// </summary>
    internal static unsafe global::std.chrono.fs* ConvertDateTime(global::std.chrono.fs* target, global::System.DateTime* from)
    {
        doy(target, from);
        return target;
    }

    /// <summary>
    /// Uses the same fill-and-return-target pattern as ConvertDateTime.
    /// </summary>
    internal static unsafe global::std.ip* ConvertPartitionMetadata(global::std.ip* target, global::TerCldapi.ApiModels.PartitionMetadata* from)
    {
        egt(target, from);
        return target;
    }

    internal static unsafe global::System.Collections.Generic.List<string> ConvertStringVector(global::std.wt* from)
    {
        return egs(from);
    }

    internal static unsafe global::ter.cld.ProgressEventType ConvertProgressEventType(global::TerCldapi.ProgressEventType* from)
    {
        return dxe(from);
    }

    internal static unsafe global::System.Collections.Generic.List<string> ConvertStringList(global::std.vs* from)
    {
        return egr(from);
    }

    internal static unsafe string ConvertString(global::std.bm* from)
    {
        return dos(from);
    }

    internal static unsafe global::ter.cld.LockStatus ConvertLockStatus(global::TerCldapi.LockStatus* from)
    {
        return dxg(from);
    }

    /// <summary>
    /// Delegates to ToTimeSpan, so the stored value is read as 100 ns ticks here too.
    /// </summary>
    internal static unsafe global::System.TimeSpan ConvertDuration(global::std.chrono.hw* from)
    {
        return ToTimeSpan(from);
    }

    internal static unsafe global::TerCldapi.ApiModels.TagCategory ConvertTagCategory(global::ter.cld.TagCategory* from)
    {
        return dxi(from);
    }

    internal static unsafe global::ter.cld.FileSyncStatus ConvertFileSyncStatus(global::TerCldapi.FileSyncStatus* from)
    {
        return drd(from);
    }

    /// <summary>
    /// Writes the optional size from the nullable ulong into target and then returns target.
    /// </summary>
    internal static unsafe global::std.nz* ConvertOptionalSize(global::std.nz* target, global::System.Nullable<ulong>* from)
    {
        egj(target, from);
        return target;
    }

    internal static unsafe global::ter.cld.WorkflowStatus ConvertWorkflowStatus(global::TerCldapi.ApiModels.WorkflowStatus* from)
    {
        return dxh(from);
    }

    internal static unsafe global::ter.cld.InfoForDownloadCopy ConvertInfoForDownloadCopy(global::TerCldapi.InfoForDownloadCopy* from)
    {
        return drb(from);
    }

    /// <summary>
    /// Identical to ConvertString; both return dos of the same pointer.
    /// </summary>
    internal static unsafe string ToManagedString(global::std.bm* from)
    {
        return dos(from);
    }
}
