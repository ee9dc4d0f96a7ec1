/*
 * Writes each row as one text line to a file or stream, taking the finished line text from
 * CsvRowInterface.LineTextSplitChars. CsvHandler.WriteCsvFile drives it row by row.
 */
using System;
using System.IO;
using System.Text;
using ClrLib.CSV.Intf;

namespace ClrLib.CSV.Impl
{
    internal class CsvFileWriter : StreamWriter
    {
        private readonly char m_splitChar;
        private readonly char m_quoteChar;

        public CsvFileWriter(Stream stream, char splitChar, char quoteChar)
            : base(stream) 
        {
            m_splitChar = splitChar;
            m_quoteChar = quoteChar;
        }

        public CsvFileWriter(Stream stream, char splitChar, char quoteChar, Encoding encoding)
            : base(stream, encoding)
        {
            m_splitChar = splitChar;
            m_quoteChar = quoteChar;
        }

        public CsvFileWriter(String filename, char splitChar, char quoteChar)
            : base(filename)
        {
            m_splitChar = splitChar;
            m_quoteChar = quoteChar;
        }

        /// <summary>
        /// Passing false for append means an existing file is overwritten, not extended.
        /// </summary>
        public CsvFileWriter(String filename, char splitChar, char quoteChar, Encoding encoding)
            : base(filename, false, encoding)
        {
            m_splitChar = splitChar;
            m_quoteChar = quoteChar;
        }

        /// <summary>
        /// The writer's line terminator follows the row text.
        /// </summary>
        public void WriteRow(CsvRowInterface row)
        {
            WriteLine(row.LineTextSplitChars);
        }
    }
}
