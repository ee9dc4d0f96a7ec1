/*
 * Declares a CSV handler's members: the parsed rows, a row search by field index and value,
 * reading and writing files, and row edits.
 */
using System.Collections.Generic;

namespace ClrLib.CSV.Intf
{
    public interface CsvHandlerInterface
    {
        List<CsvRowInterface> CsvRows { get; }
        List<CsvRowInterface> FindRow(int indexFieldToSearch, string searchValue);
        void ReadCsvFile(string fileName);
        void SetRowsToLength(int length);
        void AddFieldToRow(int rowNr, string value);
        void WriteCsvFile();
        void WriteCsvFile(string fileName);
        void UpdateRow(CsvRowInterface selectedRow);
    }
}
