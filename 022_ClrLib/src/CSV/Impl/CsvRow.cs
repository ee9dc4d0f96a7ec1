using System;
using System.Collections.Generic;
using System.Linq;
using ClrLib.CSV.Intf;

namespace ClrLib.CSV.Impl
{
	/// <summary>
	/// Like a list with cells but also has the text of the line
	/// </summary>
	public class CsvRow : List<string>, CsvRowInterface 
    {
        private readonly char m_splitChar;
        private readonly char m_quoteChar;
        public CsvRow(char splitChar, char quoteChar)
        {
            this.m_splitChar = splitChar;
            this.m_quoteChar = quoteChar;
        }

        public string[] GetArray()
        {
            return ToArray();
        }
		
		/// <summary>
		/// liefert den Text der Zeile so wie er geparsed wurde, d.h. mit den modifizierten Wert
		/// </summary>
		public string LineText {get;set;}

        /// <summary>
        /// like linetext but using the actual splitChar
        /// </summary>
        public string LineTextSplitChars
        {
            get {
                // Built from the current cells each time it is read, so changes made through
                // SetAtIndex show here. It does not read LineText.
                string newLineText = string.Join(m_splitChar.ToString() + string.Empty, ToArray());
                // A joined line starting with "." gets a trailing ":" unless it already has one.
                // For example, cells ".a" and "b" with ';' give ".a;b:".
                if (newLineText.StartsWith(".") && !newLineText.EndsWith(":"))
                {
                    newLineText+=":";

                }
                return newLineText;
            }                                     
        }
        
        public string GetAtIndex(int index)
        {
            // An index at or past Count yields an empty string instead of throwing. A negative
            // index still throws from the list indexer.
            if(index>=Count)
            {
                return string.Empty;
            }
            return this[index].Trim();
        }
        public void SetAtIndex(int index, string value)
        {
            // Writes past the end are ignored, so the row never grows here.
            if (index >= Count ) { return; }
            this[index] = value;
        }

        public bool IsEmptyOrOnlySpaces
        {
            get {
                return Count == 0 || GetAtIndex(0).Trim() == string.Empty;                
            }
        }

        /// <summary>
        /// checks if in the current row a specific value is in a specific column. Like searching a node that belongs to the correct indentation level
        /// </summary>
        public bool HasValuesInFields(Dictionary<int, string> valuesToCheck)
        {
            foreach(KeyValuePair<int, string> valueToCheck in valuesToCheck)
            {
                // Every pair must match exactly and case-sensitively against the trimmed cell. A
                // column past the end compares as "", and an empty dictionary returns true.
                if(GetAtIndex(valueToCheck.Key) != valueToCheck.Value)
                {
                    return false;
                }
            }
            return true;
        }

        void CsvRowInterface.RemoveRange(int length, int p)
        {
            RemoveRange(length, p);
        }
    }
}
