/*
 * Exercises the report viewer module and its parts against a fresh copy of the example folders,
 * with the shipped configuration and language file read from beside the test assembly. Tests that
 * open dialogs go through Drive, which lets a WinForms timer act inside the modal form while the
 * module's call waits on it. Tests that need no dialog build the services directly. Start builds
 * launcher-style parameters and also copies their profession into the static
 * ProfessionService.Profession, so every test that calls it changes that shared state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.Windows.Forms;
using ReportViewer;
using ReportViewer.Interfaces;
using ReportViewer.Modules;
using ReportViewer.UI;
using ReportViewerUI.Configuration;
using ReportViewerUI.Entities;
using ReportViewerUI.Services;
using ReportViewerUI.UI;
using Xunit;

/// <summary>
/// Runs the module the way the launcher does, over a copy of the part's example folders and its shipped
/// configuration and language file; a timer acts in the dialog the module shows.
/// </summary>
public class ReportViewerTests
{
    /// <summary>
    /// Folder of the test assembly, with a trailing separator; config, localize and example are
    /// read from here, not from the copy.
    /// </summary>
    private static readonly string Part = Path.GetDirectoryName(typeof(ReportViewerTests).Assembly.Location) + Path.DirectorySeparatorChar;
    /// <summary>
    /// A new random temporary folder for each test instance; xUnit makes a new instance for each
    /// test, so tests never share copied files.
    /// </summary>
    private readonly string m_root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    private readonly LocalizationService m_localization =
        new LocalizationService(new LocalizationWrapper(Path.Combine(Part, "localize", "ReportViewer.localize")));

    public ReportViewerTests()
    {
        string example = Path.Combine(Part, "example");
        foreach (var file in Directory.GetFiles(example, "*", SearchOption.AllDirectories))
        {
            // The copy keeps relative paths: the file example/project/a.txt lands at
            // m_root/project/a.txt, because the text after the example path starts with the
            // separator.
            string target = m_root + file.Substring(example.Length);
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(file, target);
        }
    }

    private string Dir(string name) => Path.Combine(m_root, name);

    /// <summary>
    /// Project, user, resources and work point into the copy, while config and localize stay in the
    /// assembly folder, because only the copy may be changed by a test.
    /// </summary>
    private StartParameters Start(string purpose)
    {
        // The user folder list ends in ";", which once made the search throw.
        var parameters = new StartParameters(new[] { "reports", purpose, "Elp", Dir("project"), Dir("user") + ";",
            Path.Combine(Part, "config"), Dir("resources"), Path.Combine(Part, "localize"), Dir("work") });
        // This static value stays set after the test until another Start overwrites it.
        ProfessionService.Profession = parameters.Profession;
        return parameters;
    }

    /// <summary>
    /// Walks the control tree depth first and yields each control of type T at any nesting depth,
    /// each parent before its children.
    /// </summary>
    private static IEnumerable<T> All<T>(Control parent) =>
        parent.Controls.Cast<Control>().SelectMany(c => (c is T t ? new[] { t } : new T[0]).Concat(All<T>(c)));

    /// <summary>
    /// Runs run; when a TForm opens, act is called on it once. Any other form (a message box) is closed and its
    /// text returned, so an error shows as a failure rather than a hang.
    /// </summary>
    private static List<string> Drive<TForm>(Action run, Action<TForm> act) where TForm : Form
    {
        var others = new List<string>();
        Exception error = null;
        bool acted = false;
        // A WinForms timer ticks on the UI thread and only while messages are pumped, so its Tick
        // runs inside the modal loop that run enters; every 300 ms the open forms are checked.
        using (var timer = new Timer { Interval = 300 })
        {
            timer.Tick += (s, e) =>
            {
                foreach (var form in Application.OpenForms.Cast<Form>().ToList())
                {
                    // acted is set before act runs, so act is never called twice; if act throws,
                    // the form is closed so run can return, and the error is rethrown afterwards.
                    if (form is TForm expected && !acted)
                    {
                        acted = true;
                        try { act(expected); }
                        catch (Exception ex) { error = ex; expected.Close(); }
                    }
                    else if (!(form is TForm))
                    {
                        // Records the title and every label's text, e.g. "Error: File not found"
                        // for a box titled Error with one label, then closes the box so run is not
                        // left waiting.
                        others.Add(form.Text + ": " + string.Join(" ", All<Label>(form).Select(l => l.Text)));
                        form.Close();
                    }
                }
            };
            timer.Start();
            // run returns only once its dialog is closed; the timer is disposed right after.
            run();
        }
        if (error != null)
            throw error;
        return others;
    }

    [Fact]
    public void BrowseSelectsAReportAndClosingDeletesTheWorkingFolder()
    {
        string[] tree = null, workFiles = null;
        string description = null;
        ReportDocument shown = null;
        bool result = false;
        using (var module = new ReportViewerModule(m_localization))
        {
            module.Initialize(Start("ElpCircuit"));
            // Everything is read while the viewer is still open, because closing it ends
            // ShowReports and, as the last assertion shows, the working folder goes away.
            var others = Drive<ReportViewerUi>(() => result = module.ShowReports(), form =>
            {
                var treeView = All<TreeView>(form).Single();
                // Flattens three levels into one string per top node: "Circuits(Circuit
                // lists/Circuit list)" is Circuits, its child Circuit lists and that child's own
                // child Circuit list.
                tree = treeView.Nodes.Cast<TreeNode>().Select(n => n.Text + "(" + string.Join(",", n.Nodes.Cast<TreeNode>()
                    .Select(c => c.Text + string.Concat(c.Nodes.Cast<TreeNode>().Select(g => "/" + g.Text)))) + ")").ToArray();
                // The leaf report is selected before the reads below, which expect its
                // description, its working files and a ReportDocument in the viewer.
                treeView.SelectedNode = treeView.Nodes[0].Nodes[0].Nodes[0];
                description = All<TextBox>(form).Single(t => t.Name == "m_tbDescription").Text;
                // Ordinal sort gives a fixed order, and uppercase E sorts before lowercase d and
                // s.
                workFiles = Directory.GetFiles(Dir("work")).Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal).ToArray();
                shown = (ReportDocument)All<CrystalReportViewer>(form).Single().ReportSource;
                form.Close();
            });
            Assert.Empty(others);
        }

        Assert.True(result);
        Assert.Equal(new[] { "Circuits(Circuit lists/Circuit list)", "Custom Reports(Overview)" }, tree);
        Assert.Equal("All circuits of the project with their boards.", description);
        Assert.Equal(new[] { "ElpCircuits.txt", "ddsexplng_en.txt", "schema.ini" }, workFiles);
        // Reads the single current value of a named report parameter as text; Single throws if the
        // name is missing or the parameter holds several values.
        string Value(string name) => ((ParameterDiscreteValue)shown.ParameterFields.Single(p => p.Name == name).CurrentValues.Single()).Value.ToString();
        Assert.Equal(Path.Combine(Dir("resources"), "Logo_Frontpage.bmp"), Value("LOGO_PATH"));
        Assert.Equal("True", Value("SUB_Frontpage"));
        Assert.Equal("False", Value("SUB_Cables"));
        // Once the module is disposed, the report must be unloaded and the working folder removed.
        Assert.False(shown.IsLoaded);
        Assert.False(Directory.Exists(Dir("work")));
    }

    /// <summary>
    /// Answers every save prompt with the current Path, so each export goes to a known file without
    /// a dialog.
    /// </summary>
    private class PathSelector : IFileSelector
    {
        public string Path;
        public string GetFileSavePath(string filter, string dialogTitle) => Path;
    }

    [Fact]
    public void ExportWritesEachFormatWithTheReportsParameters()
    {
        var directories = new DirectoriesService(Start("ElpCircuit"), new FileAccessWrapper());
        var selector = new PathSelector();
        // The document class is created by reflection from its full type name and gets, in order,
        // the .rpt path, the directories, the parameters, the configuration, the localization, the
        // selector and the purpose.
        var report = (ICrystalReportDocument)Activator.CreateInstance(
            typeof(ReportParameters).Assembly.GetType("ReportViewerUI.Entities.CrystalReportDocument"),
            Path.Combine(Dir("resources"), "ElpCircuitList.rpt"), directories,
            new ReportParameters(new ReportParameterFieldsFactory(), m_localization),
            new ConfigFileSingleton(directories, m_localization).Config, m_localization, selector, "ElpCircuit");
        // Load and then SetSubReportParameters run before any export, so the exported text checked
        // below can carry the SUB_Frontpage parameter.
        report.Load();
        report.SetSubReportParameters();

        foreach (var extension in new[] { "xls", "xlsx", "doc", "rtf", "pdf", "html" })
        {
            selector.Path = Path.Combine(m_root, "out." + extension);
            report.Export();
            // xlsx is a zip package, so its text is read from the first worksheet entry; the other
            // formats are searched as raw file text.
            string text = extension == "xlsx"
                ? new StreamReader(ZipFile.OpenRead(selector.Path).GetEntry("xl/worksheets/sheet1.xml").Open()).ReadToEnd()
                : File.ReadAllText(selector.Path);
            Assert.Contains("ElpCircuitList", text);
            Assert.Contains("SUB_Frontpage", text);
        }
        // ExportToPdf is checked on its own, by the PDF header and by the parameter and table
        // lines the file must contain.
        selector.Path = Path.Combine(m_root, "only.pdf");
        report.ExportToPdf();
        string pdf = File.ReadAllText(selector.Path);
        Assert.StartsWith("%PDF-1.4", pdf);
        Assert.Contains("(Parameter   SUB_Frontpage   True) '", pdf);
        Assert.Contains("(Table   ElpCircuits_txt   ElpCircuits.txt) '", pdf);
    }

    [Fact]
    public void SwitchboardSelectionMergesTheChosenBoardsFiles()
    {
        string[] boards = null;
        using (var module = new ReportViewerModule(m_localization))
        {
            // With the ElpSbdCircuit purpose, Initialize must open the board selection dialog; the
            // callback records each row as its subitems joined by "|", selects every row and
            // presses the accept button.
            var others = Drive<DataSourceSelectorUi>(() => module.Initialize(Start("ElpSbdCircuit")), form =>
            {
                var list = All<ListView>(form).Single();
                boards = list.Items.Cast<ListViewItem>().Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();
                foreach (ListViewItem item in list.Items)
                    item.Selected = true;
                ((Button)form.AcceptButton).PerformClick();
            });
            Assert.Empty(others);
        }

        Assert.Equal(new[] { "SB1|Main board|Ground floor", "SB2|Sub board|First floor" }, boards);
        // Each merged row gains a leading zero-based index: the two inlet lines become 0 and 1,
        // and the three circuits of both boards are numbered 0 to 2 across boards.
        Assert.Equal(new[] { "0\t1\tSB1\tMain board\tGround floor", "1\t2\tSB2\tSub board\tFirst floor" },
            File.ReadAllLines(Path.Combine(Dir("project"), "ElpInletCircuits.txt")));
        Assert.Equal(new[] { "0\tSB1\tC1\tLighting\tNYM-J 3x1.5", "1\tSB1\tC2\tSockets\tNYM-J 3x2.5", "2\tSB2\tC1\tHeating\tNYM-J 5x2.5" },
            File.ReadAllLines(Path.Combine(Dir("project"), "ElpCircuits.txt")));
        // The CDC file must exist even when it has no rows.
        Assert.Empty(File.ReadAllLines(Path.Combine(Dir("project"), "ElpCdc.txt")));
    }

    [Fact]
    public void ABrokenLanguageFileGivesPrefixedIdsInsteadOfThrowing()
    {
        string file = Path.Combine(m_root, "Broken.localize");
        // The XML is cut off after the entry text, so it cannot be parsed.
        File.WriteAllText(file, "<?xml version=\"1.0\"?><Localization><Entries><Entry Id=\"EXPORT\">Export");
        // When loading fails, the text is the file name without its extension, then " - ", then
        // the id.
        Assert.Equal("Broken - EXPORT", new LocalizationWrapper(file).Localize("EXPORT"));
    }

    [Fact]
    public void ABoardsExportLeavesOutBoardsWhoseIdEndsWithIt()
    {
        // XSB1 ends with SB1, so a suffix match on the board id would pull in its Pump circuit;
        // the assertion allows only SB1's two circuits.
        File.WriteAllText(Path.Combine(Dir("project"), "XSB1_Circuits.txt"), "XSB1\tC9\tPump\tNYM-J 3x1.5\n");
        var reader = new ReportViewerUI.DataSourceSelector.ElpTextFileReader(new DirectoriesService(Start("ElpSbdCircuit"), new FileAccessWrapper()));
        reader.ExportSelectedDistributionBoards(new[] { "SB1" });
        Assert.Equal(new[] { "0\tSB1\tC1\tLighting\tNYM-J 3x1.5", "1\tSB1\tC2\tSockets\tNYM-J 3x2.5" },
            File.ReadAllLines(Path.Combine(Dir("project"), "ElpCircuits.txt")));
    }
}
