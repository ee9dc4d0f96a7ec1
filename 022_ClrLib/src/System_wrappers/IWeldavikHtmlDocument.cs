/*
 * An HTML document behind an interface: element lookup by id or by tag and class, and its markup.
 */
using System.Collections.Generic;

namespace ClrLib.System_wrappers
{
    public interface IWeldavikHtmlDocument
    {
        IWeldavikHtmlElement GetElementById(string sId);
        List<IWeldavikHtmlElement> GetElementByClass(string sTag, string sClass);
        string sHtml();
    }
}
