/*
 * Exercises ClrLib's file helpers against real files in a per-test temporary directory. The
 * helpers covered are the INI reader and writer, the main INI's file locations, and command-line
 * arguments. They also include the file logger's level filter and size cap, the CSV handler, and
 * the FileSystem wrapper. Finally they cover the stored form layout and the XML round trip of
 * Content under a comma-decimal culture. Each test writes its inputs as files and checks both
 * returned values and what is written back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ClrLib;
using ClrLib.ContentMapper;
using ClrLib.CSV.Impl;
using ClrLib.Logging.Impl;
using ClrLib.Logging.Intf;
using Xunit;

public class FileJobsTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own directory, removed in
    /// Dispose.
    /// </summary>
    private readonly TempDir m_dir = new FileSystem().GetTempDir();

    private string path(string name) => Path.Combine(m_dir.Path, name);

    public void Dispose() => m_dir.Dispose();

    [Fact]
    public void IniFileKeepsCommentsAndCaseThroughEditAndSave()
    {
        File.WriteAllLines(path("a.ini"), new[] { ";top", "[Main]", "; about key", "Key = a=b", "Gone=1", "[Other]", "x=1" });
        var ini = new IniFile(new FileSystem(), path("a.ini"));
        // Section and key lookup ignore case and the key is trimmed. The value keeps everything
        // after the first equals sign, leading space included, so 'Key = a=b' reads as ' a=b'.
        Assert.Equal(" a=b", ini.sGetValue("main", "KEY"));
        ini.vWriteEntry("MAIN", "KEY", "new");
        ini.vDeleteEntry("Main", "gone");
        ini.vAddEntry("New", "k", "v");
        ini.vSave();

        // After saving, the edited key keeps its original case and has no spaces. A blank line
        // follows each section, the new section is appended last, and the file is UTF-16.
        Assert.Equal(new[] { ";top", "[Main]", "Key=new", "", "[Other]", "x=1", "", "[New]", "k=v" },
            File.ReadAllLines(path("a.ini"), Encoding.Unicode));
        var reread = new IniFile(new FileSystem(), path("a.ini"));
        Assert.False(reread.bEntryExists("Main", "Gone"));
        // An unknown section throws, while a missing key in a known section returns the given
        // default.
        Assert.Throws<IniFile.IniFileSectionDoesNotExistException>(() => reread.sGetValue("None", "k"));
        Assert.Equal("d", reread.sGetValue("Main", "None", "d"));

        // A header without its closing bracket still names the section Open.
        File.WriteAllLines(path("b.ini"), new[] { "[Open", "y=2" });
        Assert.Equal("2", new IniFile(new FileSystem(), path("b.ini")).sGetValue("Open", "y"));
    }

    [Fact]
    public void WeldavikFileLocationsReadsTheMainIni()
    {
        Directory.CreateDirectory(path("sys2"));
        File.WriteAllText(path("sys2/lib.txt"), "");
        File.WriteAllLines(path("WeldavikMain.ini"), new[] { "[FileLocations]",
            "SysDir=" + path("sys1") + ";" + path("sys2"), "UserDir=" + path("user") + ";" + path("user2"), "ExeDir=" + path("exe") });
        var locations = new WeldavikFileLocations(new FileSystem(), path("WeldavikMain.ini"));
        Assert.Equal(m_dir.Path, locations.sIniPath);
        // SysPath keeps every entry, including sys1, which was never created.
        Assert.Equal(new List<string> { path("sys1"), path("sys2") }, locations.SysPath);
        // Only the first UserDir entry is used.
        Assert.Equal(path("user"), locations.sUserPath);
        Assert.Equal(path("exe"), locations.ExePath);
        Assert.Equal("", locations.sCurrentProjectPath);
        // The lookup returns the first sys folder that holds lib.txt.
        Assert.Equal(path("sys2"), locations.sGetDirectoryInSysFoldersForFile("lib.txt"));
    }

    [Fact]
    public void CmdArgsTakesFlagsWithoutValues()
    {
        // A flag followed by a plain token takes it as its value. A flag followed by another flag,
        // or at the end, reads as true. A plain token not after a flag, such as stray, is no key.
        var args = new CmdArgs(new[] { "/iniFolder", "C:\\x", "/quiet", "/mode", "fast", "stray", "/last" });
        Assert.Equal("C:\\x", args.sGetValue("iniFolder"));
        Assert.Equal("true", args.sGetValue("quiet"));
        Assert.Equal("fast", args.sGetValue("mode"));
        Assert.Equal("true", args.sGetValue("last"));
        Assert.False(args.boContains("stray"));
        Assert.True(new CmdArgs(new string[0]).IsEmpty());
    }

    [Fact]
    public void FileLoggerFiltersByLevelAndHalvesAFullFile()
    {
        // With a limit of 1 and 40 lines of about 30 characters each, the file stays at or under
        // 1000 bytes while the newest line survives.
        var logger = new FileLogger(path("x.log"), 1);
        logger.SetLogLevel(LogLevel.WARN);
        logger.Info("hidden");
        logger.Warn("shown");
        Assert.False(logger.IsInfoEnabled());
        // Only the WARN line reaches the file, ending in ' : ' and the message.
        Assert.EndsWith(" : shown", File.ReadAllLines(path("x.log")).Single());
        for (int i = 0; i < 40; i++)
            logger.Error("line " + i + new string('.', 20));
        string[] lines = File.ReadAllLines(path("x.log"));
        Assert.True(new FileInfo(path("x.log")).Length <= 1000);
        Assert.EndsWith("line 39" + new string('.', 20), lines.Last());
    }

    [Fact]
    public void CsvHandlerReadsEditsAndWritesRows()
    {
        // The comment row and the empty line are skipped, leaving two rows. The quoted field holds
        // the separator and doubled quotes and is read back unquoted.
        File.WriteAllLines(path("a.csv"), new[] { "#comment", "1;\"x;\"\"y\"\"\";z", "", "2;b" }, Encoding.Default);
        var csv = new CsvHandler(';', '"', '#');
        csv.ReadCsvFile(path("a.csv"));
        Assert.Equal(2, csv.CsvRows.Count);
        Assert.Equal("x;\"y\"", csv.CsvRows[0].GetAtIndex(1));
        // The leading space in ' b' does not stop it matching the field b.
        Assert.Equal("2", csv.FindRow(1, " b").Single().GetAtIndex(0));
        csv.AddFieldToRow(1, "new");
        csv.CsvRows[0].SetAtIndex(1, "w");
        csv.SetRowsToLength(4);
        csv.WriteCsvFile();
        // Padding to four fields adds empty trailing fields, so each row ends with a separator,
        // and w is written without quotes.
        Assert.Equal(new[] { "1;w;z;", "2;b;new;" }, File.ReadAllLines(path("a.csv"), Encoding.Default));
    }

    [Fact]
    public void FileSystemCopiesMeasuresAndDeletesTrees()
    {
        var fs = new FileSystem();
        fs.CreateDir(path("tree/sub"));
        // UTF-8 without a byte order mark, so each file's size in bytes equals its character
        // count.
        fs.WriteAllLines(path("tree/a.txt"), new List<string> { "ab" }, new UTF8Encoding(false));
        // Copying into a directory keeps the file name, while copying to a file path uses that
        // path's name.
        fs.Copy(path("tree/a.txt"), path("tree/sub"));
        fs.Copy(path("tree/a.txt"), path("tree/sub/b.txt"));
        fs.Rename(path("tree/sub/b.txt"), path("tree/sub/c.txt"));
        File.SetAttributes(path("tree/sub/c.txt"), FileAttributes.ReadOnly);
        Assert.Equal(new List<string> { "ab" }, fs.ReadAllLines(path("tree/sub/a.txt")));
        // Three files of ab plus a newline (a.txt, sub/a.txt and the read-only sub/c.txt) are all
        // counted, subfolders included.
        Assert.Equal(3 * ("ab" + Environment.NewLine).Length, fs.GetDirectorySize(path("tree")));
        Assert.Equal(path("tree/sub"), fs.GetDirs(path("tree")).Single());
        // Bases are tried in order and the first holding sub wins, so the missing none folder is
        // passed over.
        Assert.Equal(path("tree/sub"), fs.sDirectoryGet(new List<string> { path("none"), path("tree") }, "sub"));
        Assert.False(fs.IsNetworkPath(m_dir.Path));
        Assert.True(fs.IsNetworkPath(@"\\server\share\file"));
        // The read-only c.txt does not block deleting the tree.
        fs.DeleteDirectoryIgnoringReadOnlyFiles(path("tree"));
        Assert.False(fs.DirectoryExists(path("tree")));
    }

    [Fact]
    public void WeldavikUIStoreRestoresPlacementAndColumnWidths()
    {
        // Both forms are built alike, so the second can receive what the first stored.
        Func<Form> makeForm = () =>
        {
            var form = new Form { Name = "Panel", StartPosition = FormStartPosition.Manual, Bounds = new System.Drawing.Rectangle(10, 10, 300, 200) };
            var grid = new DataGridView { Name = "Grid" };
            grid.Columns.Add("Col", "Col");
            form.Controls.Add(grid);
            return form;
        };
        using (Form form = makeForm())
        {
            form.Bounds = new System.Drawing.Rectangle(40, 50, 420, 330);
            ((DataGridView)form.Controls[0]).Columns[0].Width = 77;
            var store = new WeldavikUIStore(m_dir.Path);
            // The bounds and column width are captured and written to the directory, then a new
            // store on the same directory reads them back.
            store.SetFormData(form);
            store.Save();
        }
        using (Form form = makeForm())
        {
            new WeldavikUIStore(m_dir.Path).LoadFormData(form);
            Assert.Equal(new System.Drawing.Rectangle(40, 50, 420, 330), form.Bounds);
            Assert.Equal(77, ((DataGridView)form.Controls[0]).Columns[0].Width);
        }
    }

    [Fact]
    public void ContentReloadsUnderACommaDecimalCulture()
    {
        var old = Thread.CurrentThread.CurrentCulture;
        try
        {
            // de-DE uses a comma as decimal separator. The old culture is restored in finally so
            // later tests on the thread see it unchanged.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            var xml = new Content("1", "i", "Pipe", sNewPrice: 1.5m, sNewNrPerPacket: 2.5m, sNewUnit: "m").ToXml();
            // The XML holds 1.5 with a point, and reading it back gives the same decimals, so
            // neither direction uses the comma culture.
            Assert.Equal("1.5", xml.Element("Price").Value);
            var back = new Content(xml);
            Assert.Equal(1.5m, back.dPrice);
            Assert.Equal(2.5m, back.dNrPerPacket);
        }
        finally { Thread.CurrentThread.CurrentCulture = old; }
    }
}
