/*
 * Tests Starter's BIMcollab panel. The panel's controls are reached through Invoke, so the tests
 * treat it as owned by a different thread from the test's. WaitFor polls a getter every 100 ms and
 * gives up after 100 tries, about 10 s, with a TimeoutException. The first test adds an issue and
 * checks that it carries the view data and selection from the host object, and that closing the
 * panel tells the host. The second replaces the private screenshot helper with ClosingScreenshots,
 * so the panel closes while an issue is being added.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BCF_Manager;
using Microsoft.Win32;
using weldavik.bridge.csharp;
using weldavik.format.external.bimcollab;
using Xunit;

public class StarterTests
{
    /// <summary>
    /// A getter result of null means not yet; the first non-null value is returned.
    /// </summary>
    private static T WaitFor<T>(Func<T> get) where T : class
    {
        for (int i = 0; i < 100; i++)
        {
            var value = get();
            if (value != null)
                return value;
            Thread.Sleep(100);
        }
        throw new TimeoutException();
    }

    [Fact]
    public void PanelTakesAnIssueWithTheHostsViewAndTellsTheHostWhenClosed()
    {
        var host = new BimCollabPluginNetInterface();
        host.Selection.Add("2O2Fr$t4X7Zf8NOew3FLOH");
        string assemblies = Path.GetDirectoryName(typeof(Starter).Assembly.Location);
        var starter = new Starter();

        starter.ShowBimCollabPlugin(new InputDTO { ApplicationName = "Bcp", ApplicationVersion = "26", LanguagesSourceDirectory = assemblies, AssembliesDirectoryPath = assemblies }, host);
        var panel = WaitFor(() => Application.OpenForms.OfType<BimCollabView>().FirstOrDefault(f => f.Visible));
        starter.AddIssue("Wall too thin", "Check the thickness");
        // The list view is read on the panel's thread; this returns null until an item exists, so
        // WaitFor keeps trying.
        var issue = WaitFor(() => (Issue)panel.Invoke(new Func<Issue>(() =>
            panel.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().Select(item => (Issue)item.Tag).FirstOrDefault())));

        Assert.Equal(("Wall too thin", "Check the thickness"), (issue.title, issue.description));
        var viewPoint = issue.comments.Single().viewPoint;
        Assert.Equal((400, 300), (viewPoint.snapShot.Width, viewPoint.snapShot.Height));
        Assert.Equal((10.0, 60.0), (viewPoint.cameraPerspective.location.x, viewPoint.cameraPerspective.fieldOfView));
        Assert.Equal("2O2Fr$t4X7Zf8NOew3FLOH", viewPoint.components.Single().ifcGuid);
        // Showing the panel must also have written the assemblies folder into the current user's
        // BIMcollab registry key.
        Assert.Equal(assemblies, Registry.CurrentUser.OpenSubKey(@"SOFTWARE\KUBUS\BIMcollab").GetValue("DDSBCP26_INSTALL_PATH"));

        panel.Invoke(new Action(panel.Close));
        // WaitFor only accepts reference types, so the bool is turned into a string or null.
        WaitFor(() => host.Closed ? "closed" : null);
        Assert.False(starter.IsAvailable());
    }

    /// <summary>Closes the panel while the host prepares the issue's screenshot, as a user may.</summary>
    class ClosingScreenshots : IWeldavikScreenshotHelper
    {
        public Form Panel;
        public Starter Starter;
        public BimCollabPluginNetInterface PluginNetInterface { set { } }
        public string PrepareToTakeScreenshot()
        {
            Panel.Invoke(new Action(Panel.Close));
            // Waits up to 100 × 50 ms, 5 s, for the panel's window handle to be destroyed before
            // returning.
            for (int i = 0; i < 100 && Panel.IsHandleCreated; i++)
                Thread.Sleep(50);
            return "";
        }
        public void WaitMaxSecondsUntilSnapshotWasCreated(string snapshotFile) { }
    }

    [Fact]
    public void AnIssueAddedAsThePanelClosesIsDroppedWithoutACrash()
    {
        var host = new BimCollabPluginNetInterface();
        string assemblies = Path.GetDirectoryName(typeof(Starter).Assembly.Location);
        var starter = new Starter();
        starter.ShowBimCollabPlugin(new InputDTO { ApplicationName = "Bcp", ApplicationVersion = "26", LanguagesSourceDirectory = assemblies, AssembliesDirectoryPath = assemblies }, host);
        var panel = WaitFor(() => Application.OpenForms.OfType<BimCollabView>().FirstOrDefault(f => f.Visible));
        // Reflection swaps the helper after the panel is up; if the field is renamed, GetField
        // returns null and the test fails here.
        typeof(Starter).GetField("m_screenshotHelper", BindingFlags.NonPublic | BindingFlags.Instance)
            .SetValue(starter, new ClosingScreenshots { Panel = panel, Starter = starter });
        Exception unhandled = null;
        // Exceptions thrown on other threads do not reach the test, so this handler captures them
        // for the Assert.Null below.
        UnhandledExceptionEventHandler onUnhandled = (s, e) => unhandled = (Exception)e.ExceptionObject;
        AppDomain.CurrentDomain.UnhandledException += onUnhandled;
        try
        {
            starter.AddIssue("Wall too thin", "Check the thickness");
            // A fixed 3 s wait, long enough that a crash from the dropped issue would have been
            // raised.
            Thread.Sleep(3000);
            Assert.Null(unhandled);
            Assert.False(starter.IsAvailable());
        }
        finally
        {
            AppDomain.CurrentDomain.UnhandledException -= onUnhandled;
        }
    }
}
