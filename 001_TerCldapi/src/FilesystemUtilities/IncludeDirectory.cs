using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;

namespace TerCldapi.FilesystemUtilities
{
   /// <summary>
   /// A mode of Default means "no override", and lookups then fall back to the folder's own mode.
   /// </summary>
   public class UserSpecificMode
   {
      public UserSpecificMode(string userId)
      {
         this.UserId = userId;
         this.OfficeMode = DirSyncMode.Default;
         this.FieldMode = DirSyncMode.Default;
      }

      public string UserId { get; set; }

      [JsonConverter(typeof(StringEnumConverter))]
      public DirSyncMode OfficeMode { get; set; }
      [JsonConverter(typeof(StringEnumConverter))]
      public DirSyncMode FieldMode { get; set; }
   }

   public class IncludeDirectory
   {
      public string Name { get; set; }
      public string Path { get; set; }
      public bool Recurse { get; set; }
      [JsonConverter(typeof(StringEnumConverter))]
      public DirSyncMode OfficeMode { get; set; }
      [JsonConverter(typeof(StringEnumConverter))]
      public DirSyncMode FieldMode { get; set; }

      // DO NOT USE: Not yet in full use, all properties are ignored
      [JsonIgnore]
      public bool NewEntry { get; set; }
      /// <summary>
      /// Derived only, and not written to JSON. It relies on the root entry having a Path equal to
      /// its Name.
      /// </summary>
      [JsonIgnore]
      public bool IsRoot { get { return (Path == Name); } }

      // Option to override projectwise security settings on user-to-user level
      public List<UserSpecificMode> UserMode { get; set; }

      /// <summary>
      /// Throws if UserMode is null; GetOfficeMode and GetFieldMode check for null before calling
      /// this. User ids are compared case-sensitively.
      /// </summary>
      public UserSpecificMode GetUserModeById(string userId)
      {
         return UserMode.Find(x => x.UserId == userId);
      }

      public DirSyncMode GetOfficeMode(string userId)
      {
         // First check if a specific configuration exists
         UserSpecificMode specMode = null;
         if (UserMode != null)
         {
            specMode = GetUserModeById(userId);
            if (specMode != null && specMode.OfficeMode != DirSyncMode.Default)
            {
               return specMode.OfficeMode;
            }
         }

         return OfficeMode;
      }

      public DirSyncMode GetFieldMode(string userId)
      {
         // First check if a specific configuration exists
         UserSpecificMode specMode = null;
         if (UserMode != null)
         {
            specMode = GetUserModeById(userId);
            if (specMode != null && specMode.FieldMode != DirSyncMode.Default)
            {
               return specMode.FieldMode;
            }
         }

         return FieldMode;
      }

      // This is a special naming convention for the Newtonsoft default method determine if property should be serialized or not
      public bool ShouldSerializeUserMode()
      {
         // Leaves out a null or empty override list, so such entries load back with UserMode null.
         return (UserMode != null && UserMode.Count > 0);
      }
   }

   public class IncludeDirectories
   {
      public List<IncludeDirectory> directories;

      public IncludeDirectories()
      {
         directories = new List<IncludeDirectory>();
      }
   }
}
