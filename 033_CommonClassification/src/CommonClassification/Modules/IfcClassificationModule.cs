/*
 * Declares an internal class with only an empty constructor.
 */
using CommonClassification.Entities;
using CommonClassification.UI;

namespace CommonClassification.Modules
{
    class IfcClassificationModule
    {
        public IfcClassificationModule()
        {
        }
    }
}
