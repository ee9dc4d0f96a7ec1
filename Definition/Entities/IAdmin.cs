namespace Definition.Entities
{
    /// <summary>
    /// One file of a dispatcher: &lt;sPath&gt;/&lt;sId&gt;.xml.
    /// </summary>
    public interface IAdmin<T>
    {
        string sId { get; set; }
        string sPath { get; set; }
        void vLoad();
        void vSave();
        /// <summary>
        /// The header data without the entries.
        /// </summary>
        T GetEmptyCopy();
    }
}
