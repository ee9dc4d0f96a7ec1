/*
 * Reads delimited text one line at a time and splits each line into fields, using a configurable
 * split character and quote character. ReadRow builds a CsvRow that holds the raw line and its
 * fields, and CsvHandler calls it in a loop until the stream runs out. A quoted field may contain
 * the split character. Inside a quoted field, a doubled quote stands for one literal quote.
 */
using System;
using System.IO;
using System.Text;
using ClrLib.CSV.Intf;

namespace ClrLib.CSV.Impl
{
    internal class CsvFileReader : StreamReader
    {
        /// <summary>
        /// Both characters are handed on to every CsvRow this reader creates.
        /// </summary>
        private readonly char m_splitChar;
        private readonly char m_quoteChar;

        public CsvFileReader(Stream stream, char splitChar, char quoteChar)
            : base(stream)
        {
            m_splitChar = splitChar;
            m_quoteChar = quoteChar;
        }

        public CsvFileReader(Stream stream, char splitChar, char quoteChar, Encoding encoding)
            : base(stream, encoding)
        {
            m_splitChar = splitChar;
            m_quoteChar = quoteChar;
        }

        public CsvFileReader(String filename, char splitChar, char quoteChar)
            : base(filename)
        {
            m_splitChar = splitChar;
            m_quoteChar = quoteChar;
        }

        public CsvFileReader(String filename, char splitChar, char quoteChar, Encoding encoding)
            : base(filename, encoding)
        {
            m_splitChar = splitChar;
            m_quoteChar = quoteChar;
        }

        /// <summary>
        /// Returns null for an empty line as well as at the end of the stream, so callers must go
        /// on checking Peek rather than stop at the first null. Example with ',' and '"': the line
        /// a,"b""c",d yields the fields a, b"c and d.
        /// </summary>
        public CsvRowInterface ReadRow()
        {
            CsvRow row = new CsvRow(m_splitChar, m_quoteChar);
            row.LineText = ReadLine();
            if (string.IsNullOrEmpty(row.LineText))
            {
                return null;
            }

            int pos = 0;
            int fieldCount = 0;

            while (pos < row.LineText.Length)
            {
                String value;
                // A quoted field is scanned up to its closing quote, stepping over doubled quotes.
                // The field text is everything between the opening and the closing quote.
                if (row.LineText[pos] == m_quoteChar)
                {
                    pos++;
                    int start = pos;
                    while (pos < row.LineText.Length)
                    {
                        if (row.LineText[pos] == m_quoteChar)
                        {
                            pos++;
                            // A quote that is not followed by another quote closes the field. pos
                            // steps back so that it rests on the closing quote, and the Substring
                            // length then stops just before it.
                            if (pos >= row.LineText.Length || row.LineText[pos] != m_quoteChar)
                            {
                                pos--;
                                break;
                            }
                        }
                        pos++;
                    }
                    value = row.LineText.Substring(start, pos - start);
                    // In the example, the raw text b""c collapses to b"c.
                    value = value.Replace(new string(m_quoteChar, 2), m_quoteChar.ToString());
                }
                else
                {
                    int start = pos;
                    while (pos < row.LineText.Length && row.LineText[pos] != m_splitChar)
                    {
                        pos++;
                    }

                    // Two split characters in a row give an empty string, so a,,b has three
                    // fields.
                    value = row.LineText.Substring(start, pos - start);
                }

                // Slots the row already holds are overwritten and later values are appended. The
                // loop after parsing removes any slots that are left over.
                if (fieldCount < row.Count)
                {
                    row[fieldCount] = value;
                }
                else
                {
                    row.Add(value);
                }

                fieldCount++;
                // Skips anything after a closing quote up to the next split character, then steps
                // past that character.
                while (pos < row.LineText.Length && row.LineText[pos] != m_splitChar)
                {
                    pos++;
                }

                if (pos < row.LineText.Length)
                {
                    pos++;
                }
            }

            while (row.Count > fieldCount)
            {
                row.RemoveAt(fieldCount);
            }

            return row;
        }
    }
}
