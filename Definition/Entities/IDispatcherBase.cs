namespace Definition.Entities
{
    /// <summary>
    /// The files of one kind in the sub folder of the system, user and project folders.
    /// </summary>
    public interface IDispatcherBase
    {
        /// <summary>
        /// The folder of a level; BASE has none.
        /// </summary>
        string sPathGet(Level level);
        /// <summary>
        /// Reads the id's file from each level folder that holds one.
        /// </summary>
        void vLoad(string sId);
        /// <summary>
        /// Writes what was set with vSet into its level folder.
        /// </summary>
        void vSave();
    }
}
