using System.Collections.Generic;
using System.Windows.Forms;
using ClrLib.ContentMapper;

namespace ClrLib.Strategy
{
    /// <summary>
    /// What ContentMapperUI asks of the module it maps contents for: the category paths, the
    /// contents filed under them, import, preview, and what to do with the chosen item.
    /// </summary>
    public interface IContentMapperCtrl
    {
        List<string> GetFilter();
        bool boLastFilterNodeIsTag { get; }
        bool boHideExtraData { get; }
        bool boSupportImport();
        void vSetContentOnTreeNodes(TreeNodeCollection nodes, TreeNode parentNode);
        void vSaveTreeNodes(TreeNodeCollection nodes);
        List<IContent> ImportContents(string sFile);
        string sGetPreviewPath(IContent content);
        void vAccept(IContent content);
    }
}
