/*
 * Keeps a CSV file in memory as a list of rows. ReadCsvFile parses the file through CsvFileReader,
 * the editing methods change the rows in place, and WriteCsvFile saves them through CsvFileWriter.
 * CsvRows stays null until ReadCsvFile has run, so every other member needs a read first. The file
 * name of the last read is kept for the parameterless save, which then overwrites that file.
 */
using System.Collections.Generic;
using ClrLib.CSV.Intf;
using System.Text;

namespace ClrLib.CSV.Impl
{
    public class CsvHandler : CsvHandlerInterface
    {
        private readonly char m_splitChar;
        private readonly char m_quoteChar;
        private string m_filename;
        private readonly char m_commentChar;

        /// <summary>
        /// With the default '\0' comment character, only lines that start with a NUL character are
        /// skipped.
        /// </summary>
        public CsvHandler(char splitChar, char quoteChar, char commentChar = '\0')
        {
            this.m_splitChar = splitChar;
            this.m_quoteChar = quoteChar;
            this.m_commentChar = commentChar;
        }

        public List<CsvRowInterface> CsvRows { get; private set; }

        /// <summary>
        /// Field values are compared after trimming both sides, so " x " finds "x". The result is a
        /// new list, empty when nothing matches.
        /// </summary>
        public List<CsvRowInterface> FindRow(int indexFieldToSearch, string searchValue)
        {
            List<CsvRowInterface> rows = new List<CsvRowInterface>();
            foreach (var row in CsvRows)
            {
                if (row.Count >= indexFieldToSearch && row.GetAtIndex(indexFieldToSearch).Trim() == searchValue.Trim())
                     rows.Add(row);
            }
            return rows;
        }

        public void ReadCsvFile(string fileName)
        {
            m_filename = fileName;
            using (var csvFileReader = new CsvFileReader(fileName, this.m_splitChar, this.m_quoteChar, Encoding.Default))
            {
                List<CsvRowInterface> csvRows = new List<CsvRowInterface>();
                // Rewinds the stream and drops the reader's buffer so parsing starts at the first
                // byte.
                csvFileReader.BaseStream.Position = 0;
                csvFileReader.DiscardBufferedData();
                while (csvFileReader.Peek() > -1)
                {
                    var row = csvFileReader.ReadRow();
                    // Blank lines come back as null and are dropped. A non-null row always has a
                    // non-empty LineText, so index 0 exists.
                    if (row != null && row.LineText[0] != m_commentChar)
                        csvRows.Add(row);
                }

                this.CsvRows = csvRows;
            }
        }

        public void SetRowsToLength(int length)
        {
            foreach (var row in this.CsvRows)
            {
                if (row.Count > length)
                {
                    // Example: with length 3, a row of 5 fields loses its last 2, and a row of 1
                    // field gets 2 empty strings appended.
                    row.RemoveRange(length,row.Count - length);
                }
                else if (row.Count < length)
                {
                    while (row.Count < length)
                    {
                        row.Add(string.Empty);
                    }
                }
            }
        }

        public void AddFieldToRow(int rowNr, string value)
        {
            CsvRows[rowNr].Add(value);
        }

        public void WriteCsvFile()
        {
            this.WriteCsvFile(m_filename);
        }

        public void WriteCsvFile(string fileName)
        {
            using (var csvFileWriter = new CsvFileWriter(fileName, m_splitChar, m_quoteChar, Encoding.Default))
            {
                foreach (var row in this.CsvRows)
                {
                    csvFileWriter.WriteRow(row);
                }
            }
        }

        public void UpdateRow(CsvRowInterface selectedRow)
        {
            // IndexOf returns -1 when the row is not in the list, and the assignment then throws.
            // selectedRow must therefore come from CsvRows.
            int selectedIndex = this.CsvRows.IndexOf(selectedRow);

            this.CsvRows[selectedIndex] = selectedRow;
        }
    }
}
