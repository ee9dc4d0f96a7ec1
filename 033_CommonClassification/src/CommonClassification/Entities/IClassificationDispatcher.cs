/*
 * Extends the base dispatcher contract with access to a definition dispatcher.
 */
using Definition.Entities;
using weldavik.bridge.cache;
using weldavik.bridge.cmc;

namespace CommonClassification.Entities
{
    public interface IClassificationDispatcher : IDispatcherBase
    {
        DefinitionDispatcher GetDefinition();
    }
}
