using System.Collections.Generic;

namespace ClrLib.CSV.Intf
{
    /// <summary>
    /// One parsed line: its cells as a list, and the text it was read from.
    /// </summary>
    public interface CsvRowInterface : IList<string>
    {
        string LineText { get; set; }
        string LineTextSplitChars { get; }
        string GetAtIndex(int index);
        void SetAtIndex(int index, string value);
        void RemoveRange(int length, int p);
    }
}
