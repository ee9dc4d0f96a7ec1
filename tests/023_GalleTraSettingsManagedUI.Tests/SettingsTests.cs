/*
 * Drives the settings dialog the way its host does: a JSON start string goes in through StartUI,
 * and RecordingCallback captures each JSON message the dialog sends back. The first test opens the
 * project page, changes the coordinate system, answers the dialog's geoid file request through
 * UpdateUI, then presses OK on one page and Cancel on another. The second test points the COM port
 * at an NmeaPty and waits for the GPS test to report success.
 */
using System;
using System.Windows.Forms;
using GalleTraCommon;
using Newtonsoft.Json.Linq;
using Xunit;

public class SettingsTests
{
    /// <summary>
    /// Uses single-quoted JSON, which Newtonsoft's parser accepts; comPort and dialog are pasted in
    /// unescaped, so they must not contain a single quote.
    /// </summary>
    static string Start(string comPort, string dialog) => "{'parentWindowPosition':{'topLeft':{'x':0,'y':0},'bottomRight':{'x':1000,'y':800}},'startingDialog':'" + dialog + "'," +
        "'locationDeviceType':'ComGPSBased','comPort':'" + comPort + "','baudRate':'4800','poleHeight':1.8,'rubberbandMaxDist':50,'geoidAdjustmentMode':'UseRawValue','formWidthPercentageSetting':40," +
        "'applicationLanguages':[{'id':1,'name':'English','selected':true},{'id':2,'name':'Svenska'}],'marketLanguages':[{'id':2,'name':'Svenska','selected':true}]," +
        "'extents':[{'x':500,'y':400,'selected':true}],'coordinateSystems':[{'id':'sw','name':'SWEREF','selected':true},{'id':'rt','name':'RT 90'}]," +
        "'coordinateSystemsVer':[{'id':'v1','cosysId':'sw','name':'2010','selected':true},{'id':'r1','cosysId':'rt','name':'2.5 gon'}],'geoidFilename':'swen17.gtx'}";

    [Fact]
    public void TheThreePagesShowTheStartAndOkSendsTheSettings()
    {
        var host = new RecordingCallback();
        var ui = new GalleTraSettingsManagedUI.GalleTraSettingsManagedUI();
        // startingDialog "Project" is expected to open the dialog on the project settings page.
        ui.StartUI(host, Start("/tmp/ttyGPS9", "Project"), IntPtr.Zero, null);
        var window = Ui.Window();
        Assert.Equal("projectSettingsTabPage", Ui.Find<TabControl>(window, "settingsTabControl").SelectedTab.Name);

        // Another coordinate system asks the host for its geoid file, which comes back as an update.
        Ui.Find<ComboBox>(window, "coordinateSystemComboBox").SelectedIndex = 1;
        // Index 1 is "RT 90", and its only version is r1, so the request asks for r1 and OK later
        // reports cosysId "rt".
        var ask = JObject.Parse(host.Last);
        Assert.Equal("GeoidFilename", (string)ask["messageType"]);
        Assert.Equal("r1", (string)ask["cosysVerId"]);
        ui.UpdateUI("{'geoidFilename':'rt90.gtx'}");

        // 25000 is typed, but OK is expected to send 10000, so the entered distance is capped at
        // 10000.
        Ui.Find<TextBox>(window, "rubberbandMaxDistTextBox").Text = "25000";
        var tabs = Ui.Find<TabControl>(window, "settingsTabControl");
        tabs.SelectedTab = tabs.TabPages["generalSettingsTabPage"];
        // The OK button is looked up inside the selected page; the cancel button is later found
        // the same way in the project page.
        Ui.Click(tabs.SelectedTab, "okButton");
        var settings = JObject.Parse(host.Last);
        Assert.Equal("OK", (string)settings["messageType"]);
        Assert.Equal("ComGPSBased", (string)settings["locationDeviceType"]);
        Assert.Equal("/tmp/ttyGPS9", (string)settings["comPort"]);
        Assert.Equal(4800, (int)settings["baudRate"]);
        Assert.Equal(1.8, (double)settings["poleHeight"]);
        Assert.Equal(10000, (int)settings["rubberbandMaxDist"]);
        Assert.Equal("UseRawValue", (string)settings["geoidAdjustmentMode"]);
        // 500 and 2 come from the entries marked selected in the start string's extents and market
        // languages.
        Assert.Equal(500, (int)settings["extentX"]);
        Assert.Equal(2, (int)settings["marketLanguageId"]);
        Assert.Equal("rt", (string)settings["cosysId"]);
        Assert.Equal("rt90.gtx", (string)settings["geoidFilename"]);

        tabs.SelectedTab = tabs.TabPages["projectSettingsTabPage"];
        Ui.Click(tabs.SelectedTab, "cancelButton");
        Assert.Equal("{\"component\":\"SettingsBox\",\"messageType\":\"Cancel\"}", host.Last);
        // Cancel must also close and dispose the window.
        Assert.True(window.IsDisposed);
    }

    [Fact]
    public void TestGpsFindsTheReceiverOnItsPort()
    {
        using (var gps = new NmeaPty("$GPRMC,123519,A,4807.038,N,01131.000,E,022.4,084.4,230394,003.1,W*6A"))
        {
            var ui = new GalleTraSettingsManagedUI.GalleTraSettingsManagedUI();
            ui.StartUI(new RecordingCallback(), Start(gps.Port, "Location"), IntPtr.Zero, null);
            var window = Ui.Window();
            var status = Ui.Find<TextBox>(window, "gpsStatusTextBox");
            Ui.Click(window, "testGPSButton");
            // WaitFor pumps messages for up to 15 s while the test runs; on failure the status
            // text is shown.
            Assert.True(Ui.WaitFor(() => status.Text.EndsWith("OK"), 15000), status.Text);
            Assert.StartsWith("Source: GPS " + gps.Port, status.Text);
            ui.StopUI();
        }
    }
}
