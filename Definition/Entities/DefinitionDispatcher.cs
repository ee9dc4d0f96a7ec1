/*
 * Serves the classification definitions of the system, user and project folders through
 * DispatcherBase, and fixes its sub folder to Classification.
 */
namespace Definition.Entities
{
    /// <summary>
    /// The definitions in the "Classification" sub folder of the system, user and project folders.
    /// </summary>
    public class DefinitionDispatcher : DispatcherBase<DefinitionAdmin>
    {
        public DefinitionDispatcher(string sSysPath, string sUserPath, string sProjectPath)
            : base(sSysPath, sUserPath, sProjectPath, "Classification")
        {
        }

        public void vSetDefinition(string sDefinitionId)
        {
            vLoad(sDefinitionId);
        }

        public void vSetDefinition(DefinitionAdmin definition, Level level)
        {
            vSet(definition, level);
        }

        public void vSetDefinition(ClassificationDefinition definition, Level level)
        {
            // A bare definition is wrapped in a new admin before it is set and marked for saving.
            vSet(new DefinitionAdmin(definition), level);
        }

        public DefinitionAdmin GetDefinition(string sDefinitionId, Level level)
        {
            // Falls back to the nearest lower level that holds the id.
            return Get(sDefinitionId, level);
        }
    }
}
