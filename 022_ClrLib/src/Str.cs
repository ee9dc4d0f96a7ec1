/*
 * Static string helpers that shorten text for display and split Windows-style paths at
 * backslashes.
 */
namespace ClrLib
{
  public class Str
  {
    public static string sShortenText(string sText, int iLength)
    {
      if (sText.Length > iLength)
      {
        // Keeps the last iLength - 2 characters after "...": "abcdefghij" with 6 gives Start 6 and
        // "...ghij", 7 characters.
        int Start = sText.Length - iLength + 2;// - 2 ist der Puffer
        return "..." + sText.Substring(Start, sText.Length - Start);
      }
      else
      {
        return sText;
      }
    }

    public static string sStripFilenameFromPath(string sPath)
    {
      // A path without a backslash gives -1, and Substring throws ArgumentOutOfRangeException.
      int fileNameStart = sPath.LastIndexOf("\\");

      return sPath.Substring(0, fileNameStart);
    }

    public static string sFilenameFromPath(string sPath)
    {
      return sFilenameFromPath(sPath, true);
    }

    public static string sFilenameFromPath(string sPath,
                                           bool boKeepExtension)
    {
      // Splits at the platform separator rather than a literal backslash; with no separator
      // fileNameStart is -1 and the whole string is the name.
      int fileNameStart = sPath.LastIndexOf(System.IO.Path.DirectorySeparatorChar);

      // "C:\dir\a.txt" gives "a.txt", or "a" when the extension is dropped.
      if (boKeepExtension)
      {
        return sPath.Substring(fileNameStart + 1, sPath.Length - fileNameStart - 1);
      }
      // A dot before the last directory separator is not an extension: "C:\my.dir\file" gives "file".
      int index = sPath.LastIndexOf(".");
      if (index <= fileNameStart)
      {
        index = sPath.Length;
      }
      return sPath.Substring(fileNameStart + 1, index - fileNameStart - 1);
    }

    public static string sParentPath(string sPath)
    {
      // Only one trailing backslash is removed first, so "C:\a\b\" gives "C:\a".
      sPath = sStripLastSlash(sPath);

      int lastSlash = sPath.LastIndexOf("\\");

      return sPath.Substring(0, lastSlash);
    }

    public static string sStripLastSlash(string sPath)
    {
      if (sPath.EndsWith("\\"))
      {
        return sPath.Substring(0, sPath.Length - 1);
      }
      return sPath;
    }

  }
}
