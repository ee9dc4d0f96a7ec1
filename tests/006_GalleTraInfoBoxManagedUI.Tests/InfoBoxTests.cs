/*
 * Drives the info box through its host-facing calls. StartUI gets the parent window's position and
 * the project. UpdateUI then gets JSON selections in turn: a road, a point, a quick section and a
 * multiple selection. After each, the test checks the window's tabs, buttons and lists and the
 * last message RecordingCallback received. The JSON strings use single quotes and are passed as
 * they are.
 */
using System;
using System.Windows.Forms;
using GalleTraCommon;
using TerProAdmModule;
using TerProAdmModule.Models;
using Xunit;

public class InfoBoxTests
{
    /// <summary>
    /// A parent of 1000 by 800 with formWidthPercentage 50 gives the bounds (500, 0, 500, 800):
    /// half the width, on the right side, at full height.
    /// </summary>
    const string Start = "{'parentWindowPosition':{'topLeft':{'x':0,'y':0},'bottomRight':{'x':1000,'y':800}},'formWidthPercentage':50,'projectId':'p6'}";
    const string Road = "{'selectionType':'SingleObjectSelected','terObject':{'objectType':'Road','modelName':'R12','admDataInformation':'Resurfacing'," +
        "'geometry':[{'label':'crossSection','value':'CS'},{'label':'longSection','value':''}],'distances':{'station':'0+245'}}}";
    const string Point = "{'selectionType':'SingleObjectSelected','terObject':{'objectType':'Point','applayerName':'Wells','isDeletable':true," +
        "'geometry':[{'label':'eastCoordinate','value':'512345.1'}],'attributes':[{'label':'S_CONTRACTPOST.NUMBER','value':'4711 Wells'}]," +
        "'attachments':[{'type':'USER','name':'well.jpg'}]}}";

    [Fact]
    public void SelectionsFillTheTabsAndTheButtonsTellTheHost()
    {
        // The store for p6 gets post 4711, "Wells", before StartUI. The point's attribute '4711
        // Wells' later selects it in postSelectorCB.
        MemStorage.Instance.GetData("p6", true).ContractPosts.Add(new ContractPost { Id = "1", PostNumber = "4711", Title = "Wells" });
        var host = new RecordingCallback();
        var ui = new GalleTraCommon.GalleTraInfoBoxManagedUI();
        ui.StartUI(host, Start, IntPtr.Zero, null);
        var window = Ui.Window();
        var tabs = Ui.Find<TabControl>(window, "tabs");
        Assert.Equal(new System.Drawing.Rectangle(500, 0, 500, 800), window.Bounds);

        ui.UpdateUI(Road);
        Assert.True(tabs.TabPages.ContainsKey("admDataTab") && tabs.TabPages.ContainsKey("locateTab"));
        Assert.True(Ui.Find<Button>(window, "crossSectionButton").Visible);
        // longSection has an empty value, so its button is hidden. crossSection has a value, so
        // its button shows, and row 1 lists it as "Cross section".
        Assert.False(Ui.Find<Button>(window, "longSectionButton").Visible);
        Assert.Equal("Cross section", Ui.Find<ListView>(Ui.Find<Control>(window, "terObjectListView"), "rows").Items[1].Text);
        Ui.Click(window, "crossSectionButton");
        Assert.Equal("{\"component\":\"InfoBox\",\"messageType\":\"lookAtCrossSections\"}", host.Last);

        // An update while the locate tab is open keeps the host's location updates going.
        tabs.SelectedTab = tabs.TabPages["locateTab"];
        ui.UpdateUI(Road);
        Assert.Contains("startContinuousUpdate", host.Last);
        Assert.Equal("0+245", Ui.Find<ListView>(Ui.Find<Control>(window, "terLocationListView"), "rows").Items[1].SubItems[1].Text);

        // A point names its contract post in an attribute; the post comes from the project's store.
        ui.UpdateUI(Point);
        // A point selection stops the continuous updates and drops the locate tab. Its single
        // attachment shows as "Attachments (1)".
        Assert.Contains("stopContinuousUpdate", host.Last);
        Assert.False(tabs.TabPages.ContainsKey("locateTab"));
        Assert.Equal("4711 Wells", Ui.Find<ComboBox>(window, "postSelectorCB").Text);
        Assert.Equal("Attachments (1)", tabs.TabPages["attachmentsTab"].Text);

        ui.UpdateUI("{'selectionType':'SingleObjectSelected','terObject':{'objectType':'QuickSection','description':'QS 1'}}");
        Ui.Click(window, "quickSectionRunButton");
        Assert.Contains("runQuickSection", host.Last);

        ui.UpdateUI("{'selectionType':'MultipleObjectsSelected'}");
        // A multiple selection hides the tabs, and closing the window sends viewClosed.
        Assert.False(tabs.Visible);
        window.Close();
        Assert.Contains("viewClosed", host.Last);
    }
}
