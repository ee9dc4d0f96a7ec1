/*
 * Empty common base that the API model classes derive from.
 */
namespace TerCldapi.ApiModels
{
   public class BaseEntity
   {
      public BaseEntity()
      {
      }
   }
}
