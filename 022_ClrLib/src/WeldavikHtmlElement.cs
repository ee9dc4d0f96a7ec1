/*
 * Thin wrapper over one WinForms HtmlElement that forwards markup, tag name, children and
 * attribute reads to it. Each member carries a FullTrust link demand, which is checked against its
 * direct caller.
 */
using ClrLib.System_wrappers;
using System.Security.Permissions;
using System.Windows.Forms;

namespace ClrLib
{
    public class WeldavikHtmlElement : IWeldavikHtmlElement
    {
        private System.Windows.Forms.HtmlElement m_htmlElement;

        /// <summary>
        /// Writing InnerHtml replaces the element's content in the live document the wrapper was
        /// taken from.
        /// </summary>
        public string InnerHtml
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get { return m_htmlElement.InnerHtml; }
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            set { m_htmlElement.InnerHtml = value; }
        }

        public string TagName
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get { return m_htmlElement.TagName; }
        }

        /// <summary>
        /// Returns the WinForms collection itself, so children are not wrapped as IWeldavikHtmlElement.
        /// </summary>
        public HtmlElementCollection Children
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get { return m_htmlElement.Children; }
        }

        /// <summary>
        /// Stores the element reference as given; WeldavikHtmlDocument creates wrappers only for
        /// non-null elements.
        /// </summary>
        public WeldavikHtmlElement(System.Windows.Forms.HtmlElement htmlElement)
        {
            m_htmlElement = htmlElement;
        }

        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        public string sGetAttribute(string sAttributeName)
        {
            return m_htmlElement.GetAttribute(sAttributeName);
        }
    }
}
