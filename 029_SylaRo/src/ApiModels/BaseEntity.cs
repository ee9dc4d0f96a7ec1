/*
 * Empty common base type that every ApiModels response class derives from.
 */
namespace SylaRo.ApiModels
{
    public class BaseEntity
    {
        
    }
}
