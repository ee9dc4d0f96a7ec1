/*
 * Starts the map areas window from a JSON setup with a parent rectangle, a width percentage and
 * two areas, then filters the list and picks an area. The pick must send a navigate message whose
 * data is the area re-serialised as a JSON string, and StopUI must dispose the window.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class MapAreasTests
{
    [Fact]
    public void TheFilteredListSendsThePickedAreaWithAllItsFields()
    {
        var host = new RecordingCallback();
        var ui = new GalleTraCommon.GalleTraMapAreasManagedUI();
        ui.StartUI(host, "{'parentWindowPosition':{'topLeft':{'x':0,'y':0},'bottomRight':{'x':1000,'y':800}},'formWidthPercentage':40," +
            "'mapAreas':[{'name':'Harbour','id':7},{'name':'Old town','id':9,'extent':[1.5,2.5]}]}", IntPtr.Zero, null);
        var window = Ui.Window();
        var list = Ui.Find<ListView>(window, "listView1");
        Assert.Equal(new[] { "All", "Harbour", "Old town" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));

        Ui.Find<TextBox>(window, "rubberbandMaxDistTextBox").Text = "OLD";
        // Filtering ignores case: "OLD" keeps only "Old town", and the "All" entry drops out as
        // well.
        Assert.Equal("Old town", list.Items.Cast<ListViewItem>().Single().Text);
        list.Items[0].Selected = true;
        // Handles the pending messages so the selection handler runs before the callback is
        // checked.
        Application.DoEvents();
        Assert.Equal("{\"component\":\"MapAreas\",\"messageType\":\"navigate\",\"data\":\"{\\\"name\\\":\\\"Old town\\\",\\\"id\\\":9,\\\"extent\\\":[1.5,2.5]}\"}", host.Last);
        ui.StopUI();
        Assert.True(window.IsDisposed);
    }
}
