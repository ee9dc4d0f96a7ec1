/*
 * Drives the classification module's WinForms dialogs in-process. Start writes two definitions to
 * the sys Classification folder, loads a RoomsToGroups mapping into the bridge's Admin and
 * initializes the module, after which vClassify opens ClassifierUi. Because opening a window can
 * block, OnShown polls the open forms on a WinForms timer, acts on the expected window and closes
 * any other one. Tree nodes are found through the EntriesTypeEntry in their Tag. Protected event
 * methods are invoked by reflection to act as the user's checks, key presses and drops.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ClrLib;
using CommonClassification.Entities;
using CommonClassification.Modules;
using CommonClassification.UI;
using Definition.UI;
using weldavik.bridge;
using weldavik.bridge.cache;
using WeldavikDefinitionBridge;
using XmlClr;
using Xunit;
using Admin = weldavik.bridge.classification.Admin;

public class ClassifierTests
{
    /// <summary>
    /// Nested entries become child nodes, as with G2 holding G2.1 and G2.3.
    /// </summary>
    static EntriesTypeEntry E(string id, string name, params EntriesTypeEntry[] entries) =>
        new EntriesTypeEntry { Id = id, Name = name, Entries = entries };

    /// <summary>The host's part: the definitions in sys/Classification, the mapping RoomsToGroups (R4 -> G2.1 unless other pairs are given) in its cache.</summary>
    static CommonClassificationModule Start(TempDir root, Admin admin, string layout = "tree", (string, string)[] pairs = null)
    {
        var dirs = new Directories(root.Path);
        string folder = Path.Combine(dirs.sysDirectories()[0], "Classification");
        Directory.CreateDirectory(folder);
        new XmlHelper().Serialize(Path.Combine(folder, "Rooms.xml"), new ClassificationDefinition { Id = "Rooms", Name = "Rooms", Entries = new[] { E("R1", "Office"), E("R4", "Plant room") } });
        new XmlHelper().Serialize(Path.Combine(folder, "Groups.xml"), new ClassificationDefinition { Id = "Groups", Name = "Groups", Entries = new[] { E("G2", "Services", E("G2.1", "Heating"), E("G2.3", "Electrical")) } });
        // The mapping is loaded at LEVEL_PRODUCT, and layout becomes the Cache's third argument;
        // the tests use tree and radio.
        admin.vClassificationLoad("RoomsToGroups", Level.LEVEL_PRODUCT, new Cache("Rooms", "Groups", layout, null, null, null), pairs ?? new[] { ("R4", "G2.1") });
        var module = new CommonClassificationModule();
        module.vInit(dirs, admin, new weldavik.bridge.definition.Admin());
        return module;
    }

    /// <summary>Runs act on the T window once it shows; any other window (an error message) is closed, and kept in closed.</summary>
    static Timer OnShown<T>(Action<T> act, List<Form> closed = null) where T : Form
    {
        // A WinForms timer ticks on the UI thread, so it fires every 200 ms inside the message
        // loop of whatever call is showing a window.
        var timer = new Timer { Interval = 200 };
        timer.Tick += (s, e) =>
        {
            // ToList copies the forms first, because closing one changes Application.OpenForms
            // during the loop.
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
            {
                // With act null the timer never stops itself, so every tick until the using block
                // disposes it closes foreign windows.
                if (!(form is T shown))
                {
                    closed?.Add(form);
                    form.Close();
                }
                else if (act != null)
                {
                    // Stopping before act runs means act runs once, even if its clicks pump
                    // messages and a tick fires again.
                    timer.Stop();
                    act(shown);
                }
            }
        };
        timer.Start();
        return timer;
    }

    /// <summary>
    /// Searches all nested controls by name and takes the first match, and throws if there is none.
    /// </summary>
    static T Find<T>(Control form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

    /// <summary>
    /// Searches the whole tree, depth first, for the node whose entry has the id.
    /// </summary>
    static TreeNode Node(TreeView tree, string id) => Nodes(tree.Nodes).First(n => (n.Tag as EntriesTypeEntry)?.Id == id);

    /// <summary>
    /// Flattens the tree with each node before its children, which gives Checked and Node their
    /// order.
    /// </summary>
    static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes) => nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes)));

    static string[] Checked(TreeView tree) => Nodes(tree.Nodes).Where(n => n.Checked).Select(n => ((EntriesTypeEntry)n.Tag).Id).ToArray();

    static IEnumerable<Control> All(Control control) => control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

    /// <summary>Raises a control's event as the user's input does.</summary>
    static void Raise(Control control, string onEvent, EventArgs e) =>
        control.GetType().GetMethod(onEvent, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });

    [Fact]
    public void ModelessClassifierMapsAtTheOutputLevelAppliesAndOpensAgain()
    {
        using (var root = new TempDir())
        {
            var admin = new Admin();
            var module = Start(root, admin);
            int applied = 0, stopped = 0;
            // The callback counts applies and stops, so the test can check that OK applies once
            // and closing stops once.
            var callback = new ClassificationCallback(() => applied++, () => stopped++);
            using (OnShown<ClassifierUi>(null))
                module.vClassify("RoomsToGroups", null, 2, 1, "", callback);
            var ui = (ClassifierUi)module.ClassifierUI;
            Assert.True(ui.Visible);

            var source = Find<DefinitionTreeView>(ui, "m_tvSource");
            var classification = Find<DefinitionTreeView>(ui, "m_tvClassification");
            // Selecting R4 shows its classification checked: G2.1 from the product-level pair.
            source.SelectedNode = Node(source, "R4");
            Assert.Equal(new[] { "G2.1" }, Nodes(classification.Nodes).Where(n => n.Checked).Select(n => ((EntriesTypeEntry)n.Tag).Id));
            TreeNode electrical = Node(classification, "G2.3");
            electrical.Checked = true;
            // Setting Checked in code raises AfterCheck with an unknown action, so the event is
            // raised again with ByMouse, as a user's check.
            Raise(classification, "OnAfterCheck", new TreeViewEventArgs(electrical, TreeViewAction.ByMouse));
            // The new pair lands at the installation level together with a copy of R4->G2.1, while
            // the product level keeps only R4->G2.1.
            Assert.Equal(new[] { ("R4", "G2.1"), ("R4", "G2.3") }, admin.ownMappingsGet("RoomsToGroups", Level.LEVEL_INSTALLATION));
            Assert.Equal(new[] { ("R4", "G2.1") }, admin.ownMappingsGet("RoomsToGroups", Level.LEVEL_PRODUCT));

            Find<Button>(ui, "m_bnOk").PerformClick();
            ui.Close();
            Assert.Equal((1, 1), (applied, stopped));

            // Classifying again after closing must give a visible, undisposed window.
            using (OnShown<ClassifierUi>(null))
                module.vClassify("RoomsToGroups", null, 2, 1, "", callback);
            var again = (Form)module.ClassifierUI;
            Assert.True(again.Visible && !again.IsDisposed);
            again.Close();
        }
    }

    [Fact]
    public void DroppingAnExpFileWritesAnIfcCoreMapping()
    {
        using (var root = new TempDir())
        {
            var module = Start(root, new Admin());
            using (OnShown<ClassifierUi>(null))
                module.vClassify("RoomsToGroups", null, 2, 1, "", new ClassificationCallback(() => { }, () => { }));
            var ui = (ClassifierUi)module.ClassifierUI;
            var source = Find<DefinitionTreeView>(ui, "m_tvSource");
            Assert.True(source.AllowDrop);
            // The test does not create Walls.exp. The mapping is named after the file without
            // extension and written as Walls.xml, mapping Walls to IfcCore with both multiple
            // flags set.
            Raise(source, "OnDragDrop", new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { "/data/Walls.exp" }), 0, 0, 0, DragDropEffects.Link, DragDropEffects.Link));
            ui.Close();

            Assert.Equal("Walls", ui.m_sClassificationMappingName);
            var mapping = new XmlHelper().Deserialize<ClassificationMapping>(Path.Combine(root.Path, "sys", "Classification", "Walls.xml"), false);
            Assert.Equal(("Walls", "IfcCore", true, true), (mapping.SourceId, mapping.ClassificationId, mapping.MultipleSource, mapping.MultipleClassification));
        }
    }

    [Fact]
    public void ClassifyNodesShowsTheHostNodesAndKeepsThemAsAnInstallationDefinition()
    {
        using (var root = new TempDir())
        {
            var admin = new Admin();
            var module = Start(root, admin);
            admin.vClassificationLoad("ModelToGroups", Level.LEVEL_PRODUCT, new Cache("Model", "Groups", "tree", null, null, null), new (string, string)[0]);
            var model = new weldavik.bridge.definition.Node();
            model.item().Id = "Model";
            model.item().Name = "Model";
            // The host's tree has root Model, child M1 'Level 0' and grandchild M1.1 'Office
            // 0.01'.
            model.nodeAdd("M1", "Level 0", "").nodeAdd("M1.1", "Office 0.01", "");

            string[] shown = null;
            // The call blocks while its window is open, so act records the source tree's texts and
            // clicks OK before the call returns.
            using (OnShown<ClassifierUi>(ui =>
            {
                shown = Nodes(Find<DefinitionTreeView>(ui, "m_tvSource").Nodes).Select(n => n.Text).ToArray();
                Find<Button>(ui, "m_bnOk").PerformClick();
            }))
                module.vClassifyNodes("ModelToGroups", model);

            Assert.Equal(new[] { "Model", "Level 0", "Office 0.01" }, shown);
            // The node tree is saved to the user Classification folder with its nesting:
            // Entries[0] is M1 and its first entry is M1.1.
            var saved = new XmlHelper().Deserialize<ClassificationDefinition>(Path.Combine(root.Path, "user", "Classification", "Model.xml"), false);
            Assert.Equal("M1.1", saved.Entries[0].Entries[0].Id);
        }
    }

    [Fact]
    public void SelectItemsSearchesAndReturnsTheCheckedIdsWithTheName()
    {
        var ui = new SelectItemsUI(new Localization());
        ui.ClassificationNodes = new TreeNode("Groups") { Tag = E("G", "Groups") };
        foreach (var (id, name) in new[] { ("G1", "Structure"), ("G2", "Services") })
            ui.ClassificationNodes.Nodes.Add(new TreeNode(name) { Tag = E(id, name) });
        ui.ClassificationNodes.Nodes[0].Nodes.Add(new TreeNode("Walls") { Tag = E("G1.1", "Walls") });
        ui.ClassificationNodes.Nodes[0].Nodes.Add(new TreeNode("Slabs") { Tag = E("G1.2", "Slabs") });
        // G1.1 starts checked, and the selection name starts empty.
        ui.SelectedItems = new List<string> { "G1.1" };
        ui.sSelectionName = "";
        string found = null;
        using (OnShown<SelectItemsUI>(form =>
        {
            var search = Find<TextBox>(form, "m_tbSearch");
            search.Text = "serv";
            // Return selects a node matching serv regardless of case, here Services.
            Raise(search, "OnKeyDown", new KeyEventArgs(Keys.Return));
            TreeView tree = Find<TreeView>(form, "m_tvItems");
            found = tree.SelectedNode.Text;
            tree.SelectedNode.Checked = true;
            Find<TextBox>(form, "m_tbSelectionName").Text = "Mine";
            Find<Button>(form, "m_bnOK").PerformClick();
        }))
            Assert.Equal(DialogResult.OK, ui.ShowDialog());

        Assert.Equal("Services", found);
        // Both the preselected G1.1 and the newly checked G2 come back.
        Assert.Equal(new[] { "G1.1", "G2" }, ui.SelectedItems);
        Assert.Equal("Mine", ui.sSelectionName);
    }

    [Fact]
    public void MappingAdminKeepsBothIndexesAndTheHeaderInStep()
    {
        using (var root = new TempDir())
        {
            var created = new ClassificationMappingAdmin("New", root.Path, "Rooms", "Groups", false, true);
            // Assert.Throws wants the exact type, so an unmapped lookup throws Exception itself.
            Assert.Throws<Exception>(() => created.GetClassifiedId("R1"));
            created.vAddMapping("R1", "G1");
            created.vAddMapping("R2", "G1");
            created.vRemoveFromSource("R1");
            // Removing R1 from the source side and G1 from the classified side leaves no pair.
            // R2->G1 goes with G1, so no reverse lookup finds G1.
            created.vRemoveFromClassified("G1");
            Assert.Null(created.GetSourceId("G1"));
            Assert.Empty(created.GetClassifiedIds());

            new XmlHelper().Serialize(Path.Combine(root.Path, "M.xml"), new ClassificationMapping { Id = "M", SourceId = "Rooms", ClassificationId = "Groups", ClassificationFilter = "^G",
                Entries = new[] { new ClassificationMappingEntry { SourceItemId = "R1", ClassificationItemId = "G1" } } });
            // The empty copy keeps id, source, classification and filter but drops the entries.
            // After saving to the user path and reloading, R2 maps to G2 and R1 maps to nothing.
            var copy = new ClassificationMappingAdmin("M", root.Path).GetEmptyCopy();
            copy.sPath = Path.Combine(root.Path, "user");
            copy.vAddMapping("R2", "G2");
            copy.vSave();
            var saved = new ClassificationMappingAdmin("M", copy.sPath);
            Assert.Equal(("M", "^G", "G2"), (new XmlHelper().Deserialize<ClassificationMapping>(Path.Combine(copy.sPath, "M.xml"), false).Id, saved.sGetClassificationFilter(), saved.GetClassifiedId("R2")));
            Assert.Null(saved.GetClassifiedId("R1"));
        }
    }

    [Fact]
    public void RadioLayoutShowsOnlyTheMappingsOfTheChosenRadioAndOkReportsANewDefinitionItCannotSave()
    {
        using (var root = new TempDir())
        {
            // Radio layout with R1->G2.1 and R4->G2.3. The classification tree shows only the pair
            // of the chosen radio button.
            var module = Start(root, new Admin(), "radio", new[] { ("R1", "G2.1"), ("R4", "G2.3") });
            using (OnShown<ClassifierUi>(null))
                module.vClassify("RoomsToGroups", null, 2, 1, "", new ClassificationCallback(() => { }, () => { }));
            var ui = (ClassifierUi)module.ClassifierUI;
            var classification = Find<DefinitionTreeView>(ui, "m_tvClassification");
            Assert.Equal(new[] { "G2.1" }, Checked(classification));
            // Radio buttons come in control-tree order, and the second one is picked.
            All(ui).OfType<RadioButton>().ElementAt(1).Checked = true;
            Assert.Equal(new[] { "G2.3" }, Checked(classification));

            // A new classification definition has no path yet, and the radio layout has no source
            // definition to lend one, so OK shows that the definition was not saved.
            classification.m_definition.m_sDefinitionPath = null;
            var errors = new List<Form>();
            // The timer closes the one error window that OK raises, so the click returns, and
            // records it for the count.
            using (OnShown<ClassifierUi>(null, errors))
                Find<Button>(ui, "m_bnOk").PerformClick();
            Assert.Single(errors);
            ui.Close();
        }
    }
}
