/*
 * One HTML element behind an interface: inner markup, tag name, WinForms child elements and
 * attribute lookup by name.
 */
using System.Windows.Forms;

namespace ClrLib.System_wrappers
{
    public interface IWeldavikHtmlElement
    {
        string InnerHtml { get; set; }
        string TagName { get; }
        HtmlElementCollection Children { get; }
        string sGetAttribute(string sAttributeName);
    }
}
