/*
 * Keeps an INI-style file in memory as a case-insensitive table of sections, each holding entries
 * and comment lists, read and written through an IFileSystem. vLoad parses lines into sections and
 * entries through vAddEntry and vAddComment, and vSave writes the table back as UTF-16 text. A
 * leading '#' on a line carries a merge flag: MergeOverwrite on entries, MergeInclude on comments.
 * vMergeInto copies sections, entries and flagged comments into another IniFile, where flagged
 * entries replace values or, when blank, delete them. Lookups report missing sections or entries
 * by throwing the nested exception types.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;


namespace ClrLib
{
  public class IniFile : IIniFile, IDisposable
  {
    #region Member
    private IFileSystem m_fileSys;

    /// <summary>
    /// A lookup of an absent name yields null, which most callers below use as the test for a
    /// missing section.
    /// </summary>
    private HashtableCaseInsensitive m_sections = new HashtableCaseInsensitive();

    private string m_sPath;

    private bool m_IAmDisposed;
    #endregion
    public IniFile()
    {
    }

    /// <summary>
    /// Loads the file only if it exists; otherwise the object starts empty, and because m_sPath is
    /// still set, Dispose() will write a new file there.
    /// </summary>
    public IniFile(IFileSystem fileSys,
                   string sPath)
    {
      m_fileSys = fileSys;
      m_sPath = sPath;
      if (fileSys.Exists(sPath))
      {
        vLoad(sPath);
      }
    }

    /// <summary>
    /// No path is kept, so Dispose() saves nothing and vSave(path) has to be called explicitly.
    /// </summary>
    public IniFile(IFileSystem fileSys)
    {
      m_fileSys = fileSys;
    }

    /// <summary>
    /// Dispose(false) skips the save, so contents that were never saved are not written when only
    /// the finalizer runs.
    /// </summary>
    ~IniFile()
    {
      //called if the consumer of this object fails to call Close or Dispose
      this.Dispose(false);
    }

    #region IDisposable Members

    public void Dispose()
    {
      //call our Dispose(bool) and tell it that Dispose was called
      this.Dispose(true);

      //Take this object off the finalization queue
      //and prevent finalization code for this object
      //from executing a second time
      GC.SuppressFinalize(this);
    }

    #endregion

    /// <summary>
    /// The flag turns repeated calls into no-ops, so the save in the Dispose path happens at most
    /// once.
    /// </summary>
    private void Dispose(bool boDisposeWasCalled)
    {
      if (this.m_IAmDisposed)
        //this object has already been disposed
        return;

      //cleanup managed resources last of all.
      //because we got here by the Dispose method
      //we want to cleanup our managed resources
      if (boDisposeWasCalled)
      {
        // Disposing writes the file back to the path given at construction, if one was given.
        if (m_fileSys != null && m_sPath != null)
        {
          vSave();
        }

        // After this the object holds no table, so any later call that reads m_sections fails with
        // a null reference.
        m_fileSys = null;
        m_sections.Keys.Clear();
        m_sections = null;
        m_sPath = null;
      }

      //let everybody know we were here
      this.m_IAmDisposed = true;
    }
    #region Add Access Functions
    public void vAddEntry(string sSectionName, string sKey, string sValue)
    {
      vAddEntry(sSectionName, sKey, sValue, false);
    }

    public void vAddEntry(string sSectionName, string sKey, string sValue, bool boOverwrite)
    {
      vAddEntry(sSectionName, sKey, sValue, boOverwrite, false);
    }

    /// <summary>
    /// Creates the section on first use and leaves the overwrite decision to Section.vAddEntry;
    /// boMergeOverwrite is stored on the entry, where it later drives vMergeInto and the '#' prefix
    /// in vSave.
    /// </summary>
    public void vAddEntry(string sSectionName, string sKey, string sValue, bool boOverwrite, bool boMergeOverwrite)
    {
      Section section = (Section)m_sections[sSectionName];
      if (section == null)
      {
        section = new Section(sSectionName);
        m_sections[sSectionName] = section;
      }

      section.vAddEntry(sKey, sValue, boOverwrite, boMergeOverwrite);
    }

    /// <summary>
    /// Unlike the default vAddEntry, this replaces an existing value, and the entry written here
    /// has MergeOverwrite false.
    /// </summary>
    public void vWriteEntry(string sSectionName, string sKey, string sValue)
    {
      vAddEntry(sSectionName, sKey, sValue, true);
    }

    /// <summary>
    /// A missing section is ignored without an error.
    /// </summary>
    public void vDeleteEntry(string sSectionName, string sKey)
    {
      Section section = (Section)m_sections[sSectionName];
      if (section != null)
      {
        section.vDeleteEntry(sKey);
      }
    }

    /// <summary>
    /// An existing section keeps its comments and entries.
    /// </summary>
    public void vAddSection(string sSection)
    {
      if (m_sections[sSection] == null)
      {
        m_sections[sSection] = new Section(sSection);
      }
    }
    #endregion

    #region Get Value Access Functions

    /// <summary>
    /// Catches every exception from the two-argument lookup, not only the two missing-item types;
    /// e.g. sGetValue("Main", "Size", "10") gives "10" when [Main] has no Size entry.
    /// </summary>
    public string sGetValue(string sSection,
                            string sKey,
                            string sDefaultValue)
    {
      try {
        return sGetValue(sSection, sKey);
      }
      catch (Exception)
      {
        return sDefaultValue;
      }
    }

    /// <summary>
    /// Throws rather than returning null, so callers can tell a missing section from a missing
    /// entry.
    /// </summary>
    public string sGetValue(string sSectionName,
                            string sKey)
    {
      Section section = (Section)m_sections[sSectionName];
      if (section == null)
      {
        throw new IniFileSectionDoesNotExistException(sSectionName);
      }
      Entry entry = section.GetEntry(sKey);
      if (entry == null)
      {
        throw new IniFileEntryDoesNotExistException(section.Name, sKey);
      }
      return entry.Value;
    }

    /// <summary>
    /// Builds a new list on each call, in the key order of the entries table, and an unknown
    /// section gives an empty list instead of an exception. The Entry objects are the stored ones,
    /// so changing them changes the file contents.
    /// </summary>
    public List<Entry> GetValues(string sSectionName)
    {
      Section section = (Section)m_sections[sSectionName];
      if (section == null)
      {
        return new List<Entry>();
      }
      HashtableCaseInsensitive entriesList = section.Entries;
      List<Entry> entries = new List<Entry>();
      foreach (string key in entriesList.Keys)
      {
        entries.Add((Entry)entriesList[key]);
      }
      return entries;
    }

    #endregion

    #region Custom Exceptions
    [Serializable]
    public class IniFileEntryDoesNotExistException : Exception
    {
      public IniFileEntryDoesNotExistException(string sSection,
                                               string sEntry) : base ("Section=" + sSection + " Entry=" + sEntry) {}
    }

    [Serializable]
    public class IniFileSectionDoesNotExistException : Exception
    {
      public IniFileSectionDoesNotExistException(string sSection) : base("Section=" + sSection) {}
    }

    #endregion

    #region Section Access Functions

    /// <summary>
    /// One [section]: its entries by key and the comment lines written above its header.
    /// </summary>
    public class Section
    {
      #region Accessor
      public string Name { get => m_name;
        set => m_name = value;
      }

      public HashtableCaseInsensitive Entries { get => m_entries;
        set => m_entries = value;
      }

      public List<Comment> Comments { get => m_comments;
        set => m_comments = value;
      }

      #endregion
      #region Members

      private string m_name;

      private HashtableCaseInsensitive m_entries = new HashtableCaseInsensitive();

      private List<Comment> m_comments = new List<Comment>();

      #endregion

      public Section(string sName)
      {
        m_name = sName;
      }

      public void vAddEntry(string sKey,
                            string sValue,
                            bool boOverwrite,
                            bool boMergeOverwrite)
      {

        // Find out how the key is stored already 
        string sStoredKey = sKey;
        // Finds an existing key that differs only in case, so the first spelling survives; e.g.
        // with "Path" stored, adding "PATH" with overwrite replaces the entry under "Path", and
        // Entry.Key stays "Path".
        for (int i = 0; i < m_entries.Keys.Count; i++)
        {
          if (m_entries.Keys[i].ToLower() == sKey.ToLower())
          {
            sStoredKey = m_entries.Keys[i];
            break;
          }
        }

        // Without boOverwrite an existing entry is left as it is, value and flag alike.
        if (boOverwrite || m_entries[sKey] == null)
        {
          m_entries[sStoredKey] = new Entry(sStoredKey, sValue, boMergeOverwrite);
        }
      }

      public void vAddComment(Comment comment)
      {
        m_comments.Add(comment);
      }

      public Entry GetEntry(string sKey)
      {
        return (Entry)m_entries[sKey];
      }

      public void vDeleteEntry(string sKey)
      {
        m_entries.Keys.Remove(sKey);
      }
    }

    #endregion

    #region Entry Structure

    /// <summary>
    /// A key/value pair plus the comment lines written above it; MergeOverwrite comes from a
    /// leading '#' on load and is written back as that prefix.
    /// </summary>
    public class Entry
    {
      public string Key { get => m_sKey;
        set => m_sKey = value;
      }

      public string Value { get => m_sValue;
        set => m_sValue = value;
      }

      public bool MergeOverwrite { get => m_boMergeOverwrite;
        set => m_boMergeOverwrite = value;
      }

      public List<Comment> Comments { get => m_comments;
        set => m_comments = value;
      }

      #region Members
      private List<Comment> m_comments = new List<Comment>();
      private string m_sKey;
      private string m_sValue;
      private bool m_boMergeOverwrite;
      #endregion
      public Entry(string sKey, string sValue, bool boMergeOverwrite)
      {
        m_sKey = sKey;
        m_sValue = sValue;
        m_boMergeOverwrite = boMergeOverwrite;
      }
    }

    /// <summary>
    /// Comment text without its ';' marker; MergeInclude comes from a leading '#' and decides
    /// whether vMergeInto copies the comment.
    /// </summary>
    public class Comment
    {
      public string Text { get => m_sText;
        set => m_sText = value;
      }

      public bool MergeInclude { get => m_boMergeInclude;
        set => m_boMergeInclude = value;
      }

      #region Members
      private string m_sText;
      private bool m_boMergeInclude;
      #endregion
      public Comment(string sText, bool boMergeInclude)
      {
        m_sText = sText;
        m_boMergeInclude = boMergeInclude;
      }
    }

    #endregion

    /// <summary>
    /// Sections and entries that exist only in iniTo stay untouched.
    /// </summary>
    public void vMergeInto(IniFile iniTo)
    {
      foreach (string sSectionKey in m_sections.Keys)
      {
        Section section = (Section)m_sections[sSectionKey];
        iniTo.vAddSection(sSectionKey);

        // Source comments replace the target's section comments by only their MergeInclude ones,
        // so a section whose comments all lack the flag leaves the target with none; a source
        // section without comments leaves the target's comments alone.
        if(section.Comments.Count > 0)
        {
          // GetComments returns the live list, so Clear empties the target's own comments.
          iniTo.GetComments(sSectionKey).Clear();
          foreach(Comment comment in section.Comments)
          {
            if (comment.MergeInclude)
            {
              iniTo.vAddComment(sSectionKey, comment);
            }
          }
        }

        foreach (string sEntryKey in section.Entries.Keys)
        {
          Entry entry = (Entry)section.Entries[sEntryKey];
          // A blank or whitespace value marked MergeOverwrite means delete: a source line "#Port="
          // removes Port from the target instead of writing an empty value.
          if(entry.Value.Trim() == "" && entry.MergeOverwrite)
          {
            iniTo.vDeleteEntry(sSectionKey, entry.Key);
          }
          else
          {
            // MergeOverwrite decides whether an existing target value is replaced; an entry
            // written here gets MergeOverwrite false.
            iniTo.vAddEntry(sSectionKey, entry.Key, entry.Value, entry.MergeOverwrite);
          }
          

          // Same replacement rule as for sections, skipped for deleted entries; otherwise the
          // entry exists in iniTo by now, so vAddComment finds it.
          if (entry.Comments.Count > 0 && !(entry.Value.Trim() == "" && entry.MergeOverwrite))
          {
            iniTo.GetComments(sSectionKey, sEntryKey).Clear();
            foreach (Comment comment in entry.Comments)
            {
              if (comment.MergeInclude)
              {
                iniTo.vAddComment(sSectionKey, sEntryKey, comment);
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Unlike GetComments, this requires the section to exist and throws otherwise.
    /// </summary>
    public void vAddComment(string sSectionName, Comment comment)
    {
      Section section = (Section)m_sections[sSectionName];
      if (section == null)
      {
        throw new IniFileSectionDoesNotExistException(sSectionName);
      }
      section.vAddComment(comment);
    }

    /// <summary>
    /// Both section and entry must exist; vLoad meets this by adding each entry before attaching
    /// its comments.
    /// </summary>
    public void vAddComment(string sSectionName, string sKey, Comment comment)
    {
      Section section = (Section)m_sections[sSectionName];
      if (section == null)
      {
        throw new IniFileSectionDoesNotExistException(sSectionName);
      }
      Entry entry = section.GetEntry(sKey);
      if (entry == null)
      {
        throw new IniFileEntryDoesNotExistException(sSectionName, sKey);
      }
      entry.Comments.Add(comment);
    }

    /// <summary>
    /// Returns the stored list itself so callers can edit it in place; for a missing section the
    /// empty list is a fresh one and changes to it are lost.
    /// </summary>
    public List<Comment> GetComments(string sSectionName)
    {
      Section section = (Section)m_sections[sSectionName];
      if (section == null)
      {
        return new List<Comment>();
      }
      return section.Comments;
    }

    public List<Comment> GetComments(string sSectionName, string sKey)
    {
      Section section = (Section)m_sections[sSectionName];
      if (section == null)
      {
        return new List<Comment>();
      }
      Entry entry = section.GetEntry(sKey);
      if (entry == null)
      {
        return new List<Comment>();
      }
      return entry.Comments;
    }

    /// <summary>
    /// Reading adds to the current contents rather than replacing them. Comment lines wait in
    /// comments until the next header or entry line takes them over, and comments left at the end
    /// of the file are dropped.
    /// </summary>
    public void vLoad(string sPath)
    {
      List<string> lines = m_fileSys.ReadAllLines(sPath);

      string sSectionName = "";
      List<Comment> comments = new List<Comment>();
      foreach (string line in lines)
      {
        // With an empty array TrimStart removes leading white space, and blank lines are skipped.
        string trimmedLine = line.TrimStart(new char[] {});
        if (trimmedLine.Length > 0)
        {
          bool boMergeInclude = false;
          // A leading '*' is discarded, then a '#' sets the merge flag for this line: "#;note" is
          // a comment with MergeInclude and "#Key=1" an entry with MergeOverwrite.
          if (trimmedLine.StartsWith("*"))
          {
            trimmedLine = trimmedLine.Substring(1);
          }
          if(trimmedLine.StartsWith("#"))
          {
            boMergeInclude = true;
            trimmedLine = trimmedLine.Substring(1);
          }

          if (trimmedLine.StartsWith(";") || trimmedLine.StartsWith("//"))
          {
            comments.Add(new Comment(trimmedLine.Substring(1), boMergeInclude));
          }
          else if (trimmedLine.StartsWith("["))
          {
            int index = trimmedLine.IndexOf("]");
            // Text after "]" is ignored; a header without "]" runs to the end of the line.
            if (index < 0)
              index = trimmedLine.Length;
            // For "[Main]" the "]" is at 5, so Substring(1, 4) gives "Main".
            sSectionName = trimmedLine.Substring(1, index - 1);
            // The section is created here only when comments are waiting; otherwise it appears
            // with its first entry, so a header with no comments and no entries is not kept.
            if (comments.Count > 0)
            {
              vAddSection(sSectionName);
              foreach (Comment c in comments)
              {
                vAddComment(sSectionName, c);
              }
              comments.Clear();
            }
          }
          else if (sSectionName != "" && line.Contains("="))
          {
            // Splits at the first '=' only, so "Url=a=b" gives key "Url" and value "a=b"; the key
            // is trimmed and the value kept as written, and entry lines before any header are
            // skipped.
            string[] parts = trimmedLine.Split(new char[] { '=' }, 2);
            string sKey = parts[0].Trim();
            string sValue = parts[1];
            // Overwrite is true, so a key repeated in the same section ends up with the last
            // value.
            vAddEntry(sSectionName, sKey, sValue, true, boMergeInclude);
            if (comments.Count > 0)
            {
              foreach (Comment c in comments)
              {
                vAddComment(sSectionName, sKey, c);
              }
              comments.Clear();
            }
          }
        }
      }
    }

    public void vSave()
    {
      vSave(m_sPath);
    }

    /// <summary>
    /// Writes each section's comments, its header, then each entry's comments and the entry, with a
    /// blank line after each section; every comment is written with ';'.
    /// </summary>
    public void vSave(string path)
    {
      List<string> lines = new List<string>();

      foreach (string sSectionKey in m_sections.Keys)
      {
        Section section = (Section)m_sections[sSectionKey];
        foreach(Comment comment in section.Comments)
        {
          lines.Add(";" + comment.Text);
        }
        
        lines.Add("[" + section.Name + "]");
        foreach (string sEntryKey in section.Entries.Keys)
        {
          Entry entry = (Entry)section.Entries[sEntryKey];
          foreach (Comment comment in entry.Comments)
          {
            lines.Add(";" + comment.Text);
          }
          // The '#' prefix records MergeOverwrite so that vLoad restores it.
          lines.Add((entry.MergeOverwrite ? "#" : "") + entry.Key + "=" + entry.Value);
        }
        lines.Add("");
      }
      // Drops the blank line after the last section so the file does not end with an empty line;
      // with no sections the list is empty and nothing is removed.
      if (lines.Any()) {
        lines.RemoveAt(lines.Count - 1);
      }
      // UnicodeEncoding(false, true) is UTF-16 little-endian with a byte order mark.
      m_fileSys.WriteAllLines(path, lines, new UnicodeEncoding(false, true));
    }

    public Entry GetEntry(string sSection,
                          string sKey)
    {
      return ((Section)m_sections[sSection]).GetEntry(sKey);
    }

    /// <summary>
    /// Answers through sGetValue's two missing-item exceptions; any other exception still
    /// propagates.
    /// </summary>
    public bool bEntryExists(string sSection, string sKey)
    {
      try
      {
        sGetValue(sSection, sKey);
        return true;
      }
      catch (IniFileSectionDoesNotExistException)
      {
        return false;
      }
      catch (IniFileEntryDoesNotExistException)
      {
        return false;
      }
    }
  }
}
