/*
 * Checks that the library's windows open modally and close again, and that the content mapper
 * dialog's search and remove work on its data. showAndClose starts a Windows Forms timer before
 * the blocking ShowDialog call, so the tick runs inside the modal message loop, records the titles
 * of the open windows and closes them. Mapper stands in for the dialog's controller: it supplies
 * the filter tree, hangs its Steel list on one node and records what the dialog hands back on
 * save. The second test reads private controls and calls private handlers by reflection, so it
 * breaks if those names change.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ClrLib;
using ClrLib.ContentMapper;
using ClrLib.Strategy;
using ClrLib.System_wrappers;
using LocalizationClr;
using Navigator;
using Xunit;

public class WindowTests
{
    /// <summary>
    /// Shows a window modally and closes every open window once it is up; returns the titles
    /// of the windows that were open then.
    /// </summary>
    private static List<string> showAndClose(Func<DialogResult> show)
    {
        var seen = new List<string>();
        // This is the Forms timer, so Tick runs on the UI thread's message loop; the 700 ms delay
        // gives the modal window time to appear first.
        var timer = new Timer { Interval = 700 };
        timer.Tick += (s, e) =>
        {
            // Stopping first makes the sweep run once, however long closing the windows takes.
            timer.Stop();
            // The list is copied because each Close removes a form from OpenForms, which would
            // change the collection while it is being enumerated.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                seen.Add(form.Text);
                form.Close();
            }
        };
        timer.Start();
        // Blocks until the tick has closed the dialog; the DialogResult is not used.
        show();
        timer.Dispose();
        return seen;
    }

    private class Mapper : IContentMapperCtrl
    {
        public List<IContent> Steel = new List<IContent> { new Content("1", "i", "Steel pipe") };
        public List<string> GetFilter() => new List<string> { @"Pipes\Steel", @"Pipes\Copper", "Valves" };
        public bool boLastFilterNodeIsTag => false;
        public bool boHideExtraData => true;
        public bool boSupportImport() => false;
        /// <summary>
        /// The Steel list itself, not a copy, becomes the node's Tag, so the second test can see a
        /// removal made by the dialog directly in mapper.Steel.
        /// </summary>
        public void vSetContentOnTreeNodes(TreeNodeCollection nodes, TreeNode parentNode) =>
            nodes.Find(@"Pipes\Steel", true)[0].Tag = Steel;
        public void vSaveTreeNodes(TreeNodeCollection nodes) => Saved = nodes.Find(@"Pipes\Steel", true)[0].Tag as List<IContent>;
        public List<IContent> ImportContents(string sFile) => new List<IContent>();
        public string sGetPreviewPath(IContent content) => "";
        public void vAccept(IContent content) { }
        public List<IContent> Saved;
    }

    [Fact]
    public void WindowsOpenAndClose()
    {
        using (var dir = new TempDir())
        {
            string localize = Path.Combine(dir.Path, "Resources", "Localization");
            Directory.CreateDirectory(localize);
            // The only entry maps MAPPER to "Mapper", which the test then expects as a window
            // title.
            File.WriteAllText(Path.Combine(localize, "ClrLib.localize"),
                "<Localization><Entries><Entry Id=\"MAPPER\">Mapper</Entry></Entries></Localization>");
            var mapper = new Mapper();
            using (var ui = new ContentMapperUI(dir.Path, new WeldavikUIStore(dir.Path), "Producer") { ContentMapperCtrl = mapper })
                Assert.Contains("Mapper", showAndClose(ui.ShowDialog));
            Assert.Equal("Steel pipe", mapper.Saved.Single().ToString());
            // The store given the temp folder must have written its ini file there by the time the
            // dialog is closed.
            Assert.True(File.Exists(Path.Combine(dir.Path, "WeldavikUIStore.ini")));

            var localization = new LocalizationWrapper(Path.Combine(localize, "ClrLib.localize"));
            using (var proxy = new ProxyDialog(localization))
                Assert.Contains("ClrLib - ProxyAuth", showAndClose(proxy.ShowDialog));
        }

        // These dialogs are created outside the temp folder block; they are given no folder.
        var plugin = new ClrLib.SelectModuleUI.Plugin { Interface = "x" };
        using (var select = new ClrLib.SelectModuleUI.SelectModuleUI("Choose", new Dictionary<string, ClrLib.SelectModuleUI.IPlugin> { { "Module", plugin } }))
            Assert.Contains("Choose", showAndClose(select.ShowDialog));
        using (var notification = new NotificationUI("Update", "Ready"))
            Assert.Contains("Update", showAndClose(notification.ShowDialog));
        using (var host = new Form { Text = "Tree" })
        {
            host.Controls.Add(new ExtendedTreeView { Dock = DockStyle.Fill });
            Assert.Contains("Tree", showAndClose(host.ShowDialog));
        }
        // The file and folder dialogs are only checked for having had some window open.
        using (var open = new WeldavikOpenFileDialog { Title = "Open" })
            Assert.NotEmpty(showAndClose(open.ShowDialog));
        using (var save = new WeldavikSaveFileDialog { Title = "Save" })
            Assert.NotEmpty(showAndClose(save.ShowDialog));
        using (var folder = new WeldavikFolderBrowserDialog())
            Assert.NotEmpty(showAndClose(folder.ShowDialog));
    }

    /// <summary>
    /// GetField returns null for an unknown name, so a renamed field shows up as a
    /// NullReferenceException rather than a clear failure.
    /// </summary>
    private static T Field<T>(object o, string name) =>
        (T)o.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(o);
    /// <summary>
    /// The target must take (object, EventArgs), like an event handler; it is called with a null
    /// sender.
    /// </summary>
    private static void Call(object o, string name) =>
        o.GetType().GetMethod(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(o, new object[] { null, EventArgs.Empty });

    [Fact]
    public void RemovingAllFoundRowsKeepsItemsHiddenByTheSearch()
    {
        using (var dir = new TempDir())
        {
            string localize = Path.Combine(dir.Path, "Resources", "Localization");
            Directory.CreateDirectory(localize);
            File.WriteAllText(Path.Combine(localize, "ClrLib.localize"), "<Localization><Entries></Entries></Localization>");
            // The collection initializer adds to the list Mapper already built, so Steel holds
            // "Steel pipe" and "Steel valve".
            var mapper = new Mapper { Steel = { new Content("2", "j", "Steel valve") } };
            using (var ui = new ContentMapperUI(dir.Path, new WeldavikUIStore(dir.Path), "Producer") { ContentMapperCtrl = mapper })
            {
                // Show rather than ShowDialog, so the test keeps control while the window is open.
                ui.Show();
                var tree = Field<TreeView>(ui, "m_tvFilter");
                var grid = Field<DataGridView>(ui, "m_dgvContents");
                tree.SelectedNode = tree.Nodes.Find(@"Pipes\Steel", true)[0];
                Field<TextBox>(ui, "m_tbSearchDescription").Text = "valve";
                Call(ui, "vBnSearch_Click");
                // Of the two items only "Steel valve" matches "valve", so exactly one row is
                // found.
                Assert.Equal(1, grid.Rows.Count);
                grid.SelectAll();
                Call(ui, "vTsmiRemove");
                // Removing every found row must take only "Steel valve"; "Steel pipe", hidden by
                // the search, has to stay in the list.
                Assert.Equal(new[] { "Steel pipe" }, mapper.Steel.Select(c => c.ToString()));
                ui.Close();
            }
        }
    }
}
