namespace ClrLib.ContentMapper
{
    /// <summary>
    /// An item that the content mapper lists, searches and files under a category. The dimension
    /// texts are for content kinds that have them.
    /// </summary>
    public interface IContent
    {
        bool boQuery(string sSearchId, string sSearchDescription, string sSearchExtraData);
        string sDnIn { get; set; }
        string sDiIn { get; set; }
        string sDnOut { get; set; }
        string sDiOut { get; set; }
        string sDnBranch { get; set; }
        string sDiBranch { get; set; }
        string sDn { get; set; }
        string sDi { get; set; }
        string sLength { get; set; }
        string sInsertionDepth { get; set; }
        string sOffSet { get; set; }
        string sAngle { get; set; }
        string sLengthStart { get; set; }
        string sLengthEnd { get; set; }
        string sLengthBranch { get; set; }
    }
}
