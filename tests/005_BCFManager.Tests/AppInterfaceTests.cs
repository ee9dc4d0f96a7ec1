/*
 * Sets a recording HostCallback as the static App_Interface.Callback, then checks that
 * App_Interface hands the host's values through and forwards its calls. GetApplicationClientId
 * returns the registry value prefix, and GetLanguageFilesPath adds a directory separator to the
 * host's path. Calls records only the methods that append to it, so the final list shows which
 * forwarded calls reached the host, in order.
 */
using System.Collections.Generic;
using BCF_Manager;
using Xunit;

public class AppInterfaceTests
{
    class HostCallback : IWeldavikAppInterfaceCallback
    {
        /// <summary>
        /// Only CreateSnapshot, SetView2D, ZoomTo2D, ZoomTo3D, SelectComponent, SetBoundingBox and
        /// ImportIssues append here.
        /// </summary>
        public List<string> Calls = new List<string>();
        public string Token => "tok";
        public string RegistryValuePrefix => "prefix";
        public string LanguageFilesPath => "lang";
        public string ApplicationName => "app";
        public bool HasModel => true;
        public bool HasButtonBoundingBox => true;
        public bool HasButtonQuickZoom => false;
        public bool HasButtonToggleColor => true;
        public bool HasButtonImportIssues => false;
        public string ImportIssuesToolTip => "import";
        public bool HasButtonMinMax => true;
        public bool HasComponentsInViewpointOptionVisible => false;
        public bool HasComponentsInViewpointOptionSelected => true;
        public bool HasSaveSelectionAsSelectedComponentsOption => false;
        public void Initialize(string token, string registryValuePrefix, string languageFilesPath, string applicationName) { }
        public bool CreateSnapshot(string snapshotPath) { Calls.Add("snapshot " + snapshotPath); return snapshotPath != "fail"; }
        /// <summary>
        /// This method writes message and is2D through the refs and returns resetView, so the
        /// caller sees the host's values and true exactly when a reset was asked for.
        /// </summary>
        public bool IsItOkToSetView(ref string message, ref bool is2D, bool resetView = false) { message = "host"; is2D = true; return resetView; }
        public void SetView2D(ViewPoint viewpoint, Settings settings) { Calls.Add("2d"); }
        /// <summary>
        /// The throw checks that App_Interface.SetView3D turns a host exception into false.
        /// </summary>
        public bool SetView3D(ViewPoint viewpoint, Settings settings) { throw new System.InvalidOperationException(); }
        public void ZoomTo2D(ViewPoint viewpoint, Settings settings) { Calls.Add("zoom2d"); }
        public void ZoomTo3D(ViewPoint viewpoint, Settings settings, bool fullZoom, bool controlKeyPressed = false) { Calls.Add("zoom3d " + fullZoom + " " + controlKeyPressed); }
        public bool IsComponentCacheCreated(ViewPoint viewpoint) => true;
        public bool SelectComponent(string ifcGuid) { Calls.Add("select " + ifcGuid); return true; }
        public string GetComponentIfcType(string ifcGuid) => "IfcWall:" + ifcGuid;
        public void SetBoundingBox() { Calls.Add("bbox"); }
        public void ImportIssues() { Calls.Add("import"); }
    }

    [Fact]
    public void CallbackReceivesForwardedCallsAndValues()
    {
        var host = new HostCallback();
        // Callback is static, so it stays set for any later code in the same process.
        App_Interface.Callback = host;

        Assert.True(App_Interface.hasModel);
        Assert.False(App_Interface.hasButtonQuickZoom);
        Assert.True(App_Interface.hasComponentsInViewpointOptionSelected);
        Assert.Equal("import", App_Interface.importIssuesToolTip);
        Assert.Equal("tok", App_Interface.GetToken());
        Assert.Equal("prefix", App_Interface.GetApplicationClientId());
        Assert.Equal("lang" + System.IO.Path.DirectorySeparatorChar, App_Interface.GetLanguageFilesPath());

        Assert.True(App_Interface.CreateSnapshot("a.png"));
        Assert.False(App_Interface.CreateSnapshot("fail"));
        string message = null; bool is2D = false;
        Assert.True(App_Interface.OkToSetView(ref message, ref is2D, true));
        Assert.Equal("host", message);
        Assert.True(is2D);
        App_Interface.SetView2D(new ViewPoint(), new Settings());
        Assert.False(App_Interface.SetView3D(new ViewPoint(), new Settings()));
        App_Interface.ZoomTo3D(new ViewPoint(), new Settings(), true, true);
        Assert.Equal("IfcWall:g1", App_Interface.GetComponentIfcType("g1"));
        // "snapshot fail" is recorded even though the host returned false. ZoomTo3D's two flags
        // appear as "True True".
        Assert.Equal(new[] { "snapshot a.png", "snapshot fail", "2d", "zoom3d True True" }, host.Calls);
    }
}
