/*
 * Declares one string list query; UserFilesSection answers it with every file of the first user
 * directory.
 */
using System.Collections.Generic;

namespace BriroBex.Services.Intf.SysLog
{
    public interface FilesSectionInterface
    {
        IList<string> GetFiles();
    }
}
