/*
 * Wraps one tab-separated text file. The first GetAllFields call reads it as UTF-8, splits each
 * line on tabs and caches the result, and later calls return that same cached array.
 */
using System;
using System.Linq;
using System.Text;
using ReportViewerUI.Services.Interfaces;

namespace ReportViewerUI.DataSourceSelector
{
    public class ReportTxtFile : IReportTxtFile
    {
        private string m_path;
        private string[][] m_splitLines;


        public string Path => m_path;

        public ReportTxtFile(string path)
        {
            m_path = path;
        }

        public string[][] GetAllFields()
        {
            // Existence is checked on every call, even when lines are already cached, so deleting
            // the file later makes further calls throw.
            if (!System.IO.File.Exists(m_path))
            {
                throw new System.IO.FileNotFoundException("File not found.", m_path);
            }
            if (m_splitLines == null)
            {
                var lines = System.IO.File.ReadAllLines(m_path, new UTF8Encoding(false));
                // Each line becomes one string array; a line without tabs gives a single field,
                // and an empty line gives one empty field.
                m_splitLines = lines.Select(l => l.Split('\t')).ToArray();
            }
            return m_splitLines;
        }
    }
}
