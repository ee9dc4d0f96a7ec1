/*
 * Drives the register box window through its host interface. Each test starts the UI with
 * parent-window and user JSON, clicks buttons by control name, and feeds the host's replies
 * through UpdateUI. It then checks the last JSON message the recording callback received. The
 * usual path is a geometry request (CreatePoint or CreateLine), the host's GeometryInfo, OK, a
 * contract post and Store. Store sends RegisterGeometry and disposes the window, while rename and
 * Cancel send their own messages.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GalleTraCommon;
using Xunit;

public class RegisterBoxTests
{
    /// <summary>
    /// Settings for StartUI: a 1000 by 800 parent window at the origin, a form width of 50 percent,
    /// location available and a user name.
    /// </summary>
    const string Start = "{'parentWindowPosition':{'topLeft':{'x':0,'y':0},'bottomRight':{'x':1000,'y':800}},'formWidthPercentage':50,'locationAvailable':true,'userName':'anna'}";

    /// <summary>
    /// Builds the host's GeometryInfo reply for an object type, with one length, one registration
    /// type Well and one contract post id. The tests expect the combo box to list a blank entry at
    /// index 0 ahead of that id.
    /// </summary>
    static string Info(string objectType) => "{'component':'RegisterBox','messageType':'GeometryInfo','terObject':{'objectType':'" + objectType + "'," +
        "'geometry':[{'label':'length','value':'12.5'}],'attributes':[]},'typesOfRegistration':[{'value':'Well'}],'contractPostIds':[{'value':'4711 Wells'}]}";

    /// <summary>
    /// Each call gives a fresh UI with its own recording host, started with IntPtr.Zero as the
    /// parent handle.
    /// </summary>
    static (GalleTraRegisterBoxManagedUI.GalleTraRegisterBoxManagedUI, RecordingCallback, Form) Open()
    {
        var host = new RecordingCallback();
        var ui = new GalleTraRegisterBoxManagedUI.GalleTraRegisterBoxManagedUI();
        ui.StartUI(host, Start, IntPtr.Zero, null);
        return (ui, host, Ui.Window());
    }

    [Fact]
    public void APointIsRecordedAndStoredWithTheBlankContractPost()
    {
        var (ui, host, window) = Open();
        Assert.False(Ui.Find<Button>(window, "takePictureButton").Visible);
        Ui.Click(window, "makePointButton");
        Assert.Equal("{\"component\":\"RegisterBox\",\"messageType\":\"CreatePoint\"}", host.Last);
        ui.UpdateUI(Info("Point"));
        Ui.Click(window, "okButton");
        Assert.Contains("\"Save\"", host.Last);

        // Index 0 is the blank entry, so the stored message carries an empty contractPostId.
        Ui.Find<ComboBox>(window, "contractPostComboBox").SelectedIndex = 0;
        Ui.Click(window, "storeButton");
        Assert.Equal("{\"typeOfRegistration\":\"Well\",\"contractPostId\":\"\",\"comment\":\"\",\"attachments\":[],\"component\":\"RegisterBox\",\"messageType\":\"RegisterGeometry\"}", host.Last);
        Assert.True(window.IsDisposed);
    }

    [Fact]
    public void ATypedCharacterFiltersTheContractPostsAtOnce()
    {
        var (ui, host, window) = Open();
        Ui.Click(window, "makePointButton");
        ui.UpdateUI(Info("Point"));
        Ui.Click(window, "okButton");
        var posts = Ui.Find<ComboBox>(window, "contractPostComboBox");
        // With the text 4 alone, 4711 Wells would still match. The list keeps only the blank
        // entry, so the filter already counts the pending 8.
        posts.Text = "4";
        // OnKeyPress is protected, so reflection raises it as a typed key would, before the
        // character reaches Text.
        typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(posts, new object[] { new KeyPressEventArgs('8') });
        Assert.Equal(new[] { "" }, posts.Items.Cast<object>().Select(i => i.ToString()));
        Ui.Click(window, "storeButton");
    }

    [Fact]
    public void ALineFollowsTheHostsConstructionAndRenameAndCancelAreSent()
    {
        var (ui, host, window) = Open();
        Ui.Click(window, "renameApplayerButton");
        Ui.Find<TextBox>(window, "nameTextBox").Text = "Ditches";
        Ui.Click(window, "okButton");
        Assert.Equal("{\"component\":\"RegisterBox\",\"messageType\":\"rename\",\"data\":\"Ditches\"}", host.Last);

        Ui.Click(window, "makeLineButton");
        Assert.Contains("\"CreateLine\"", host.Last);
        ui.UpdateUI("{'component':'RegisterBox','messageType':'GeometryConstructionStarted'}");
        // OK stays disabled while the host constructs, and the test clicks it only after
        // GeometryReadyToSave.
        Assert.False(Ui.Find<Button>(window, "okButton").Enabled);
        ui.UpdateUI("{'component':'RegisterBox','messageType':'GeometryReadyToSave'}");
        Ui.Click(window, "okButton");
        ui.UpdateUI(Info("Line"));
        // Index 1 is the first real post after the blank entry.
        Ui.Find<ComboBox>(window, "contractPostComboBox").SelectedIndex = 1;
        Ui.Click(window, "storeButton");
        Assert.Contains("\"contractPostId\":\"4711 Wells\"", host.Last);
        Assert.Contains("\"RegisterGeometry\"", host.Last);

        (ui, host, window) = Open();
        // A second, fresh box is used: Cancel both sends its message and disposes the window.
        Ui.Click(window, "cancelButton");
        Assert.Contains("\"Cancel\"", host.Last);
        Assert.True(window.IsDisposed);
    }

    [Fact]
    public void StoringALineBeforeTheHostsGeometryInfoClosesTheBox()
    {
        var (ui, host, window) = Open();
        Ui.Click(window, "makeLineButton");
        // No GeometryInfo arrives, so no contract post is picked before Store.
        ui.UpdateUI("{'component':'RegisterBox','messageType':'GeometryReadyToSave'}");
        Ui.Click(window, "okButton");
        Ui.Click(window, "storeButton");
        Assert.Contains("\"RegisterGeometry\"", host.Last);
        Assert.True(window.IsDisposed);
    }
}
