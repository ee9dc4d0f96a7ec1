/*
 * Wraps a WinForms HtmlDocument so callers work with IWeldavikHtmlElement wrappers instead of
 * WinForms elements, with each lookup wrapping the elements it finds anew.
 */
using ClrLib.System_wrappers;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Windows.Forms;

namespace ClrLib
{
    public class WeldavikHtmlDocument : IWeldavikHtmlDocument
    {
        private System.Windows.Forms.HtmlDocument m_htmlDocument = null;

        public WeldavikHtmlDocument(System.Windows.Forms.HtmlDocument htmlDocument)
        {
            m_htmlDocument = htmlDocument;
        }

        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        public IWeldavikHtmlElement GetElementById(string sId)
        {
            System.Windows.Forms.HtmlElement element = m_htmlDocument.GetElementById(sId);
            // A missing id gives null rather than an empty wrapper, so callers must check before
            // use.
            if (element != null)
                return new WeldavikHtmlElement(element);
            return null;
        }

        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        public List<IWeldavikHtmlElement> GetElementByClass(string sTag, string sClass)
        {
            // Compares the whole classname attribute with sClass exactly, so an element whose
            // class is "a b" does not match "a". The result is an empty list when nothing matches.
            List<IWeldavikHtmlElement> myList = new List<IWeldavikHtmlElement>();
            HtmlElementCollection elements = m_htmlDocument.GetElementsByTagName(sTag);
            foreach (System.Windows.Forms.HtmlElement element in elements)
            {
                if (element.GetAttribute("classname") == sClass)
                    myList.Add(new WeldavikHtmlElement(element));
            }
            return myList;
        }
        
        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        public string sHtml()
        {
            // Only the body's inner markup is returned, without the head or the body tag itself.
            return m_htmlDocument.Body.InnerHtml;
        }
    }
}
