/*
 * Holds one product record and moves it to and from an XML "Product" element: ToXml writes it and
 * the XElement constructor reads it back by element and attribute name, so element order does not
 * matter. boQuery filters records by matching free-text terms, including quoted phrases, against
 * the id, description and extra data, ignoring case. getCellContentByColumn feeds a DataGridView
 * by looking up the property whose name equals the column name. The two non-default constructors
 * set DifType to None and CommandType to notSupported, and sDifType turns DifType into a short
 * symbol for display.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Windows.Forms;
using System.Reflection;
using System.Globalization;

namespace ClrLib.ContentMapper
{
    public class Content : IContent
    {
        #region Attribute
        public string sId { get; set; }
        public string sIndex { get; set; }
        public string sIndexInSource { get; set; }
        public string sDescription { get; set; }
        /// <summary>
        /// Written to and read from the XML element named "Producer", not one named after this
        /// property.
        /// </summary>
        public string sExtraData { get; set; }
        public string sLongText { get; set; }
        /// <summary>
        /// ToXml writes this as element text and the XML constructor parses it with the invariant
        /// culture, so a value of 12.5 round-trips whatever the current culture is.
        /// </summary>
        public decimal dPrice { get; set; }
        public string sUnit { get; set; }
        public decimal dNrPerPacket { get; set; }
        public string sInternSymbol { get; set; }
        public string sExternInfo { get; set; }
        public string sExternSymbol { get; set; }
        #endregion

        /// <summary>
        /// No constructor sets this, so it stays null until assigned, and ToXml does not write it.
        /// </summary>
        public string sPathInView { get; set; }

        /// <summary>
        /// Sets every string field to empty and both numbers to zero, while DifType and CommandType
        /// keep their enum defaults, unlike in the other constructors.
        /// </summary>
        public Content()
        {
            sId = "";
            sIndex = "";
            sIndexInSource = "";
            sDescription = "";
            sExtraData = "";
            sLongText = "";
            dPrice = 0;
            sUnit = "";
            dNrPerPacket = 0;
            sInternSymbol = "";
            sExternInfo = "";
            sExternSymbol = "";            
        }

        /// <summary>
        /// Only the first three values are required, and the symbol fields and sIndexInSource
        /// always start empty.
        /// </summary>
        public Content(string sNewId, string sNewIndex, string sNewDesc, string sNewExtraData = "",
            string sNewLongText = "", decimal sNewPrice = 0, decimal sNewNrPerPacket = 0, string sNewUnit = "")
        {
            sId = sNewId;
            sIndex = sNewIndex;
            sDescription = sNewDesc;
            sExtraData = sNewExtraData;
            sLongText = sNewLongText;
            dPrice = sNewPrice;
            dNrPerPacket = sNewNrPerPacket;
            sUnit = sNewUnit;
            sInternSymbol = "";
            sExternInfo = "";
            sExternSymbol = "";
            sIndexInSource = "";
            DifType = DifType.None;
            CommandType = CommandType.notSupported;
        }

        /// <summary>
        /// Reads an element shaped like ToXml's output; a missing Id or Index attribute or a
        /// missing text element becomes an empty string through getContentValue.
        /// </summary>
        public Content(XElement xml)
        {
            sId = getContentValue(xml.Attribute("Id"));
            sIndex = getContentValue(xml.Attribute("Index"));
            sIndexInSource = getContentValue(xml.Element("IndexInSource"));
            sDescription = getContentValue(xml.Element("Description"));
            sExtraData = getContentValue(xml.Element("Producer"));
            sLongText = getContentValue(xml.Element("Longtext"));
            // Convert.ToDecimal throws on "", so Price and NumberPerPacket must be present and
            // non-empty. Parsing uses the invariant number format that ToXml writes.
            dPrice = Convert.ToDecimal(getContentValue(xml.Element("Price")), CultureInfo.InvariantCulture);
            dNrPerPacket = Convert.ToDecimal(getContentValue(xml.Element("NumberPerPacket")), CultureInfo.InvariantCulture);
            // Read directly rather than through getContentValue, so the NumberPerPacket element
            // and its Unit attribute must both exist, or a NullReferenceException is thrown.
            sUnit = xml.Element("NumberPerPacket").Attribute("Unit").Value;                       
            sInternSymbol = getContentValue(xml.Element("InternSymbol"));
            sExternInfo = getContentValue(xml.Element("ExternInfo"));
            sExternSymbol = getContentValue(xml.Element("ExternSymbol"));
            DifType = DifType.None;
            CommandType = CommandType.notSupported;
              
        }
        #region Methods

        /// <summary>
        /// An absent attribute or element yields an empty string instead of an exception.
        /// </summary>
        private string getContentValue(XAttribute xAttrib)
        {
            if (xAttrib == null) { return ""; }
            return xAttrib.Value;
        }

        private string getContentValue(XElement xElem)
        {
            if (xElem == null) { return ""; }
            return xElem.Value;
        }

        /// <summary>
        /// Builds the element that the XElement constructor reads back, with sExtraData stored
        /// under "Producer"; the decimals are written in the XML number format, which the
        /// invariant-culture parse accepts.
        /// </summary>
        public XElement ToXml()
        {
            return new XElement("Product",
                new XAttribute("Id", sId),
                new XAttribute("Index", sIndex),
                new XElement("IndexInSource", sIndexInSource),
                new XElement("Producer", sExtraData),
                new XElement("Description", sDescription),
                new XElement("Longtext", sLongText),
                new XElement("Price", dPrice),
                new XElement("NumberPerPacket", dNrPerPacket, new XAttribute("Unit", sUnit)),
                new XElement("InternSymbol", sInternSymbol),
                new XElement("ExternSymbol", sExternSymbol),
                new XElement("ExternInfo", sExternInfo)
                );
        }

        /// <summary>
        /// Any display that calls ToString shows only the description.
        /// </summary>
        public override string ToString()
        {
            return sDescription;
        }

        /// <summary>
        /// All three fields must match their search strings; a blank search string matches any
        /// field, so passing empty strings for two arguments filters by the third alone.
        /// </summary>
        public bool boQuery(string sSearchId, string sSearchDescription, string sSearchExtraData)
        {
            return boQuery(sId, sSearchId) && boQuery(sDescription, sSearchDescription) && boQuery(sExtraData, sSearchExtraData);
        }


        /// <summary>
        /// Splits the search text into terms and requires each non-blank term to occur in the
        /// field. Text between a pair of double quotes forms one term with its spaces, and the rest
        /// is split on single spaces. Example: red "big box" x gives the terms big box, red, an
        /// empty term and x, so the field must contain all three non-empty ones.
        /// </summary>
        private bool boQuery(string sFieldText, string sSearchText)
        {
            List<string> lstSearchTexts = new List<string>();
            int nQuotationMarkStart = 0;
            // Despite the names, nQuotationMarkEnd holds the opening quote of the next phrase and
            // nQuotationMarkStart its closing quote.
            int nQuotationMarkEnd = sSearchText.IndexOf('"', nQuotationMarkStart);
            while (nQuotationMarkEnd >= 0)
            {
                // A quote as the last character cannot open a phrase, so the loop ends and that
                // quote is stripped with the others.
                if (nQuotationMarkEnd < sSearchText.Length - 1)
                {
                    nQuotationMarkStart = sSearchText.IndexOf('"', nQuotationMarkEnd + 1);
                    if (nQuotationMarkStart >= 0)
                    {
                        // In the example above the quotes sit at positions 4 and 12, giving
                        // Substring(5, 7), which is big box.
                        string sText = sSearchText.Substring(nQuotationMarkEnd + 1, nQuotationMarkStart - nQuotationMarkEnd - 1);
                        lstSearchTexts.Add(sText.ToLower());
                        if (sText.Length > 0)
                        {
                            // Removing the phrase keeps its words from being matched again as
                            // single terms; Replace removes every occurrence of it in the search
                            // text.
                            sSearchText = sSearchText.Replace(sText, "");
                        }
                        // When the phrase occurs only inside its quotes, the closing quote now
                        // sits right after the opening one, so the next opening quote is searched
                        // for two places further on; an empty pair "" behaves the same way.
                        nQuotationMarkEnd = sSearchText.IndexOf('"', nQuotationMarkEnd + 2);
                    }
                    else
                    {
                        // An opening quote with no partner ends phrase parsing, and the remaining
                        // text is split on spaces.
                        nQuotationMarkEnd = -1;
                    }
                }
                else
                {
                    nQuotationMarkEnd = -1;
                }
            }
            sSearchText = sSearchText.Replace("\"", "");
            lstSearchTexts.AddRange(sSearchText.ToLower().Split(new char[] { ' ' }));
            foreach (string sSearch in lstSearchTexts)
            {
                if(String.IsNullOrWhiteSpace(sSearch)) { continue; }
                // Both sides are lower-cased, and any term missing from the field fails the whole
                // query.
                if (sFieldText.ToLower().Contains(sSearch)) { continue; }
                return false;
            }
            return true;
        }

        
        #endregion

        public string getSpecificData(string name)
        {
            throw new NotImplementedException();
        }

        

        public void SetSpecificData(string name, string value, int fieldNr)
        {
            throw new NotImplementedException();
        }
        public string sRadius
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public Dictionary<int, string> SpecificData
        {
            get { return null; }
        }

        /// <summary>
        /// MemberwiseClone copies every field, including DifType, CommandType and sPathInView; the
        /// strings are immutable, so setting a property on the copy leaves the original unchanged.
        /// </summary>
        public IContent Clone()
        {
            return (Content)this.MemberwiseClone();
        }


        /// <summary>
        /// A column named sDescription, for example, shows the description. A column with no
        /// matching public property yields null, while a matching property whose value is null
        /// yields an empty string.
        /// </summary>
        public string getCellContentByColumn(DataGridViewColumn col)
        {
            String colname = col.Name;
            Type myType = this.GetType();
            if (myType.GetProperty(colname) == null)
            {
                return null;
            }

            // The cast requires a string property: a column named dPrice would throw
            // InvalidCastException because the value is a boxed decimal.
            string retVal = (string)myType.GetProperty(colname).GetValue(this, null);
            if (null == retVal)
            {
                retVal = String.Empty;
            }
            return retVal;
        }



        string IContent.sDnIn
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        string IContent.sDiIn
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        string IContent.sDnOut
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        string IContent.sDiOut
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        string IContent.sDnBranch
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        string IContent.sDiBranch
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        string IContent.sDn
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        string IContent.sDi
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        string IContent.sLength
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        string IContent.sInsertionDepth
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        string IContent.sOffSet
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        string IContent.sAngle
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        string IContent.sLengthStart
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        string IContent.sLengthEnd
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        string IContent.sLengthBranch
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string sMaterialId
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string sFabricatId
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string sDimensionLength
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string sDimensionWidth
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string sDimensionDiameter
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string sType
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string sFormula
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public DifType DifType {get;set;}

        /// <summary>
        /// Added maps to +, Changes to &lt;&gt;, Deleted to -, and None or any other value to =.
        /// </summary>
        public string sDifType
        {
            get {
                switch (DifType)
                {
                    case DifType.Added: return "+";
                    case DifType.Changes: return "<>";
                    case DifType.Deleted: return "-";
                    default: return "=";
                }
            }
        }
        public CommandType CommandType { get; set; }
    }
}
