/*
 * Declares one method returning the list of DriveInformation entries.
 */
using System.Collections.Generic;

namespace BriroBex.Services.Intf.SysLog
{
    public interface DrivesSectionInterface
    {
        IList<DriveInformation> GetDriveInformationList();
    }
}
