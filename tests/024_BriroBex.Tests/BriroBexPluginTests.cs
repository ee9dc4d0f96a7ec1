/*
 * Tests two functions of BriroBexPlugin against a fresh folder tree under the temp path: building
 * the HTML system report, and asking for a PDF printer and remembering the choice. xUnit creates a
 * new instance for each test and calls Dispose afterwards, so each test gets its own m_root and
 * the tree is deleted at the end. write places files at paths relative to m_root, and
 * Directories(m_root) is the object that points the plugin at that tree.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BriroBex;
using Microsoft.Win32;
using weldavik.bridge;
using Xunit;

public class BriroBexPluginTests : IDisposable
{
    /// <summary>
    /// Only the name is chosen here; the folder is created by the first write.
    /// </summary>
    private readonly string m_root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

    public void Dispose()
    {
        Directory.Delete(m_root, true);
    }

    /// <summary>
    /// Parent folders are created as needed; with no text the file is left empty.
    /// </summary>
    private string write(string relativePath, string text = "")
    {
        string path = Path.Combine(m_root, relativePath);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, text);
        return path;
    }

    [Fact]
    public void ReportListsTheIniEntriesAndFilesAndGoesOnPastAMissingFile()
    {
        write("ini/WeldavikMain.ini", "[General]\nLanguage=de\n");
        write("ini/WeldavikUsr.ini", "[User]\nName=Ada\n");
        write("user/WeldavikHwl.log", "Lock 4711 found\n");
        write("exe/Weldavik.exe");
        write("exe/Core.dll");
        write("exe/plugins/Pipes/Pipes.dll");
        write("sys/Parts.lib");

        // The plugin returns the path of the report file, which is then read whole.
        string report = File.ReadAllText(new BriroBexPlugin().CreateAndReturnWeldavikSystemLog(new Directories(m_root)));

        foreach (string expected in new[] { "Language=de", "Name=Ada", "Lock 4711 found", "Weldavik.exe", "Core.dll", "Pipes.dll", "Parts.lib" })
            Assert.Contains(expected, report);
        // WeldavikPmn.ini is missing: its section holds the error, the next sections follow.
        string pmn = report.Substring(report.IndexOf("<a name=\"WeldavikPmn\">"));
        // Takes the first line after the line holding "<pre" in the WeldavikPmn section; that line
        // must begin with the error text.
        Assert.StartsWith("Error: ", pmn.Substring(pmn.IndexOf('\n', pmn.IndexOf("<pre")) + 1));
        // The RAM section lies after the failed one, showing the report went on.
        Assert.Contains("<a name=\"RAM\">", pmn);
        Assert.EndsWith("</html>", report.TrimEnd());
    }

    /// <summary>
    /// Runs the job; each window that opens is handed to act once it is up.
    /// </summary>
    private static List<string> choose(IDirectories directories, Action<Form> act)
    {
        var seen = new List<string>();
        // The same timer sweep as in the window tests, but each window is passed to act instead of
        // just closed, so the test chooses what the dialog does.
        var timer = new Timer { Interval = 700 };
        timer.Tick += (s, e) =>
        {
            timer.Stop();
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                seen.Add(form.Text);
                act(form);
            }
        };
        timer.Start();
        // Blocks while the dialog is open; the tick that fires inside its modal loop is what ends
        // it.
        new BriroBexPlugin().vChoosePdfPrinter(directories);
        timer.Dispose();
        return seen;
    }

    [Fact]
    public void ChosenPdfPrinterIsWrittenAndThenNoLongerAskedFor()
    {
        const string printerPorts = @"Software\Microsoft\Windows NT\CurrentVersion\PrinterPorts";
        const string printer = "BriroBex Test PDF";
        // A value under the current user's PrinterPorts key makes the test printer visible to the
        // plugin; the finally block removes it again.
        using (var key = Registry.CurrentUser.CreateSubKey(printerPorts))
            key.SetValue(printer, "winspool,Ne00:");
        try
        {
            var directories = new Directories(m_root);
            string ini = Path.Combine(directories.iniDirectories()[0], "WeldavikUtil.ini");

            var seen = choose(directories, form =>
            {
                // The dialog is expected to hold exactly one list box; the printer is selected
                // there and the dialog's accept button pressed.
                form.Controls.OfType<ListBox>().Single().SelectedItem = printer;
                form.AcceptButton.PerformClick();
            });
            Assert.Equal(new[] { "PdfPrinter_Title" }, seen);
            Assert.Contains("UserDefined=" + printer, File.ReadAllText(ini));

            // With the choice stored in the ini, the second run opens no window; act would close
            // one if it did, so the test cannot hang.
            Assert.Empty(choose(directories, form => form.Close()));
            Assert.Contains("UserDefined=" + printer, File.ReadAllText(ini));
        }
        finally
        {
            using (var key = Registry.CurrentUser.OpenSubKey(printerPorts, true))
                key.DeleteValue(printer);
        }
    }
}
