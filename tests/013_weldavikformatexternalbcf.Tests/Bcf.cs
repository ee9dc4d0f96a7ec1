/*
 * Test helpers shared by the BCF tests. Write builds a zip with one topic, comment, viewpoint,
 * snapshot and document, laid out as BCF 3.0 or, for any other version string, the 2.1 way, with
 * the extensions file taken from the example folder. SaveDialog runs a call that shows a save
 * dialog and fills that dialog in from a timer tick on the same UI thread, because show blocks
 * until the dialog closes. Png gives the bytes of a blank 8×6 PNG that tests compare with what
 * they read back.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Forms;

/// <summary>
/// Writes small BCF files as other programs write them, and answers the file dialogs the way a
/// user does.
/// </summary>
static class Bcf
{
    /// <summary>
    /// Four levels up from the test assembly folder, then into the library's example folder, which
    /// holds bcf_extensions.xml and bcf_extensions.xsd.
    /// </summary>
    public static readonly string Example = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(Bcf).Assembly.Location),
        "..", "..", "..", "..", "013_weldavikformatexternalbcf", "example"));

    public static byte[] Png()
    {
        using (var bitmap = new Bitmap(8, 6))
        using (var stream = new MemoryStream())
        {
            bitmap.Save(stream, ImageFormat.Png);
            return stream.ToArray();
        }
    }

    /// <summary>
    /// One topic with a comment and a viewpoint (camera, selected component, snapshot), a document
    /// and the example extensions.
    /// </summary>
    public static string Write(string path, string version)
    {
        // Only the exact string "3.0" selects the 3.0 layout; "2.1" or anything else gives the
        // older one.
        bool v3 = version == "3.0";
        string comment = "<Comment Guid='c1'><Date>2024-05-02T10:05:00Z</Date><Author>bo</Author><Comment>Seen on site</Comment><Viewpoint Guid='v1'/></Comment>";
        string viewPoint = "<Viewpoint>viewpoint.bcfv</Viewpoint><Snapshot>snapshot.png</Snapshot>";
        string topic = "<Topic Guid='t1' TopicType='Issue' TopicStatus='Open'><Title>Crack</Title><CreationDate>2024-05-02T10:00:00Z</CreationDate><CreationAuthor>ada</CreationAuthor>";
        using (var zip = ZipFile.Open(path, ZipArchiveMode.Create))
        {
            Add(zip, "bcf.version", $"<Version VersionId='{version}'/>");
            // In 3.0 comments and viewpoints sit inside Topic, under Comments and
            // Viewpoints/ViewPoint; in 2.1 they are siblings of Topic and Viewpoints carries the
            // Guid itself.
            Add(zip, "t1/markup.bcf", v3
                ? $"<Markup>{topic}<Comments>{comment}</Comments><Viewpoints><ViewPoint Guid='v1'>{viewPoint}</ViewPoint></Viewpoints></Topic></Markup>"
                : $"<Markup>{topic}</Topic>{comment}<Viewpoints Guid='v1'>{viewPoint}</Viewpoints></Markup>");
            // Same for both versions: one selected component and a camera at (1, 2, 3) looking
            // along Y with Z up, field of view 60.
            Add(zip, "t1/viewpoint.bcfv", "<VisualizationInfo Guid='v1'><Components><Selection><Component IfcGuid='2O2Fr$t4X7Zf8NOew3FLOH'/></Selection></Components>"
                + "<PerspectiveCamera><CameraViewPoint><X>1</X><Y>2</Y><Z>3</Z></CameraViewPoint><CameraDirection><X>0</X><Y>1</Y><Z>0</Z></CameraDirection>"
                + "<CameraUpVector><X>0</X><Y>0</Y><Z>1</Z></CameraUpVector><FieldOfView>60</FieldOfView><AspectRatio>1.5</AspectRatio></PerspectiveCamera></VisualizationInfo>");
            Add(zip, "t1/snapshot.png", Png());
            // 3.0 stores the document under documents/ by its guid and names it report.txt in
            // documents.xml; 2.1 stores report.txt at the root.
            Add(zip, v3 ? "documents/d1" : "report.txt", "Inspection report");
            if (v3)
            {
                Add(zip, "project.bcfp", "<ProjectInfo><Project ProjectId='p1'><Name>Bridge</Name></Project></ProjectInfo>");
                Add(zip, "documents.xml", "<DocumentInfo><Documents><Document Guid='d1'><Filename>report.txt</Filename></Document></Documents></DocumentInfo>");
                zip.CreateEntryFromFile(Path.Combine(Example, "bcf_extensions.xml"), "extensions.xml");
            }
            else
            {
                // The 2.1 project file names extensions.xsd, which is copied next to it from the
                // example folder.
                Add(zip, "project.bcfp", "<ProjectExtension><Project ProjectId='p1'><Name>Bridge</Name></Project><ExtensionSchema>extensions.xsd</ExtensionSchema></ProjectExtension>");
                zip.CreateEntryFromFile(Path.Combine(Example, "bcf_extensions.xsd"), "extensions.xsd");
            }
        }
        return path;
    }

    private static void Add(ZipArchive zip, string name, string text)
    {
        Add(zip, name, Encoding.UTF8.GetBytes(text));
    }

    private static void Add(ZipArchive zip, string name, byte[] data)
    {
        using (var stream = zip.CreateEntry(name).Open())
        {
            stream.Write(data, 0, data.Length);
        }
    }

    /// <summary>
    /// Runs show; when its file dialog is up, picks the file type (if given), types the name and
    /// presses Save.
    /// </summary>
    public static T SaveDialog<T>(string fileName, string fileType, Func<T> show)
    {
        // A WinForms timer ticks through the message loop the modal dialog runs, so the handler
        // reaches the dialog while show is still blocked.
        var timer = new Timer { Interval = 300 };
        timer.Tick += (s, e) =>
        {
            // The first visible open form with an accept button is taken as the dialog; until one
            // appears the tick returns and the timer keeps ticking.
            var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.AcceptButton != null);
            if (dialog == null)
                return;
            // Stopped before filling in, so a later tick cannot act on the dialog a second time.
            timer.Stop();
            var combos = Controls(dialog).OfType<ComboBox>().ToList();
            if (fileType != null)
                combos.First(c => c.Items.Contains(fileType)).SelectedItem = fileType;
            // The name box is taken as an editable combo box of exactly type ComboBox, so
            // subclasses are skipped.
            combos.First(c => c.DropDownStyle == ComboBoxStyle.DropDown && c.GetType() == typeof(ComboBox)).Text = fileName;
            dialog.AcceptButton.PerformClick();
        };
        timer.Start();
        try
        {
            return show();
        }
        finally
        {
            // Disposed whether show returns or throws, so no timer is left to click a later
            // dialog.
            timer.Dispose();
        }
    }

    private static System.Collections.Generic.IEnumerable<Control> Controls(Control parent)
    {
        // Every descendant in pre-order: each control, then its subtree.
        return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));
    }
}
