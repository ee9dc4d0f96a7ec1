/*
 * Checks that a localization wrapper built from an XML file path returns the entry text for a
 * known id, and for any id it cannot answer returns the file's base name, " - " and the id. Each
 * test writes its file into the temp folder and deletes it at the end.
 */
using System.IO;
using LocalizationClr;
using Xunit;

public class LocalizationWrapperTests
{
    [Fact]
    public void KnownIdGivesItsTextAndUnknownIdGivesPrefixedId()
    {
        string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        string file = Path.Combine(dir, "en.xml");
        File.WriteAllText(file,
            "<?xml version=\"1.0\"?><Localization><Entries>" +
            "<Entry Id=\"Save\">Save file</Entry><Entry Id=\"Open\">Open file</Entry>" +
            "</Entries></Localization>");

        var wrapper = new LocalizationWrapper(file);

        Assert.Equal("Open file", wrapper.Localize("Open"));
        // "Close" has no entry, so the result falls back to "en - Close", built from the base name
        // of en.xml.
        Assert.Equal("en - Close", wrapper.Localize("Close"));
        // de.xml is never written, so a missing file also gives the fallback, here "de - Save".
        Assert.Equal("de - Save", new LocalizationWrapper(Path.Combine(dir, "de.xml")).Localize("Save"));
        Directory.Delete(dir, true);
    }

    [Fact]
    public void ABrokenFileGivesPrefixedIds()
    {
        string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xml");
        // The XML stops inside the Entry, so it cannot be parsed, and even the id it names gets
        // the fallback.
        File.WriteAllText(file, "<?xml version=\"1.0\"?><Localization><Entries><Entry Id=\"Save\">Save");
        Assert.Equal(Path.GetFileNameWithoutExtension(file) + " - Save", new LocalizationWrapper(file).Localize("Save"));
        File.Delete(file);
    }
}
