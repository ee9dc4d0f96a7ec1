/*
 * Connects native-side data and calls to the managed TerProAdmModule layer. Each Convert*,
 * MarshalValue and ToManagedString overload forwards to a single helper, and several overloads
 * share a helper, so they give identical results for the same input. The methods that call
 * ProAdmIntegration first turn their std.bl* arguments into managed strings. They catch every
 * exception so none reaches the caller, and the bool-returning ones report any exception as false.
 * Time points are read as a tick count counted from the Unix epoch.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Builds midnight of 1 January 1970 with Kind set to Utc, so every DateTime that ToDateTime
    /// derives from it is also UTC.
    /// </summary>
    internal static DateTime GetUnixEpoch()
    {
        DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        return epoch;
    }

    internal unsafe static DateTime ToDateTime(std.chrono.ht* timePoint)
    {
        // Reads the first eight bytes at timePoint as a signed 64-bit count, so timePoint must be
        // non-null and readable.
        long num = *(long*)timePoint;
        DateTime dateTime = GetUnixEpoch();
        // The count is taken as .NET ticks of 100 ns. For example, 10,000,000 ticks gives
        // 1970-01-01 00:00:01 UTC, and a negative count gives a time before 1970. AddTicks throws
        // ArgumentOutOfRangeException if the result leaves the range DateTime can hold.
        return dateTime.AddTicks(num);
    }

    internal unsafe static ApplicationModule ConvertApplicationModule(TerProAdmModule.ApiModels.ApplicationModule* applicationModule)
    {
        return egf(applicationModule);
    }

    internal unsafe static UserPermission ConvertUserPermission(TerProAdmModule.ApiModels.UserPermission* permission)
    {
        return egg(permission);
    }

    internal unsafe static UserRole ConvertUserRole(TerProAdmModule.ApiModels.UserRole* role)
    {
        return egh(role);
    }

    /// <summary>
    /// Takes the opposite pointer type from the overload above, so the two map UserRole in both
    /// directions, one through egh and one through egi.
    /// </summary>
    internal unsafe static TerProAdmModule.ApiModels.UserRole ConvertUserRole(UserRole* role)
    {
        return egi(role);
    }

    internal unsafe static TerProAdmModule.ApiModels.ApprovalStatus ConvertApprovalStatus(ApprovalStatus* approvalStatus)
    {
        return egj(approvalStatus);
    }

    internal unsafe static ApprovalStatus ConvertApprovalStatus(TerProAdmModule.ApiModels.ApprovalStatus* approvalStatus)
    {
        return egk(approvalStatus);
    }

    internal unsafe static TerProAdmModule.ApiModels.MetrixFileType ConvertMetrixFileType(MetrixFileType* metrixFileType)
    {
        return ehm(metrixFileType);
    }

    internal unsafe static MetrixFileType ConvertMetrixFileType(TerProAdmModule.ApiModels.MetrixFileType* metrixFileType)
    {
        return ehn(metrixFileType);
    }

    internal unsafe static TerProAdmModule.ApiModels.MetrixGeometryType ConvertMetrixGeometryType(MetrixGeometryType* metrixGeometryType)
    {
        return ehq(metrixGeometryType);
    }

    /// <summary>
    /// Any exception, whether from converting the argument or from ProAdmIntegration, is discarded,
    /// so the caller cannot tell whether the language was applied.
    /// </summary>
    internal unsafe static void SetCurrentAppLanguage(std.bl* language)
    {
        try
        {
            string managedLanguage = dxv(language);
            TerProAdmModule.ProAdmIntegration.SetCurrentAppLanguage(managedLanguage);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Exceptions are discarded here too, so a failed invalidation goes unreported.
    /// </summary>
    internal static void InvalidateMeasurementProposalsCache()
    {
        try
        {
            TerProAdmModule.ProAdmIntegration.InvalidateMeasurementProposalsCache();
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// MarshalAs U1 returns the bool as a single byte. False is returned both when
    /// ProAdmIntegration says false and when anything throws, so the caller sees the two cases
    /// alike.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ShowManageContractPostsDialog(std.bl* projectId, std.bl* contractId)
    {
        try
        {
            string managedContractId = dxv(contractId);
            string managedProjectId = dxv(projectId);
            return TerProAdmModule.ProAdmIntegration.ShowManageContractPostsDialog(managedProjectId, managedContractId);
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Converts postId before projectId. If either conversion or the call throws, nothing is shown
    /// and no error is reported.
    /// </summary>
    internal unsafe static void ShowContractPostInfo(std.bl* projectId, std.bl* postId)
    {
        try
        {
            string managedPostId = dxv(postId);
            string managedProjectId = dxv(projectId);
            TerProAdmModule.ProAdmIntegration.ShowContractPostInfo(managedProjectId, managedPostId);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// The tenant id is passed on as whatever string dxv produces, and failures are discarded.
    /// </summary>
    internal unsafe static void SetTenantUniqueId(std.bl* tenantUniqueId)
    {
        try
        {
            string managedTenantUniqueId = dxv(tenantUniqueId);
            TerProAdmModule.ProAdmIntegration.SetTenantUniqueId(managedTenantUniqueId);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// An exception raised while checking is reported as not logged in.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsLoggedIn()
    {
        try
        {
            return TerProAdmModule.ProAdmIntegration.IsLoggedIn();
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// True only means ProAdmIntegration.Logout returned without throwing. No other result from
    /// Logout is carried back.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool Logout()
    {
        try
        {
            TerProAdmModule.ProAdmIntegration.Logout();
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// False covers both a project that ProAdmIntegration rejects and any exception during
    /// conversion or the call.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool SetProject(std.bl* projectId)
    {
        try
        {
            string managedProjectId = dxv(projectId);
            return TerProAdmModule.ProAdmIntegration.SetProject(managedProjectId);
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Exceptions from closing are discarded, so the caller gets no signal if the close fails.
    /// </summary>
    internal static void CloseProject()
    {
        try
        {
            TerProAdmModule.ProAdmIntegration.CloseProject();
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Gives the same result as ToManagedString, since both forward to dxv.
    /// </summary>
    internal unsafe static string MarshalValue(std.bl* from)
    {
        return dxv(from);
    }

    /// <summary>
    /// Uses the same epoch-plus-ticks rule and the same range limits as ToDateTime.
    /// </summary>
    internal unsafe static DateTime MarshalValue(std.chrono.ht* from)
    {
        return ToDateTime(from);
    }

    /// <summary>
    /// Passes both pointers to dyb and returns this_ itself, so the call can be used inline. this_
    /// must point at writable storage supplied by the caller.
    /// </summary>
    internal unsafe static std.chrono.ht* InitTimePoint(std.chrono.ht* this_, DateTime* from)
    {
        dyb(this_, from);
        return this_;
    }

    internal unsafe static List<TerProAdmModule.ApiModels.ChainMass> MarshalValue(std.pe* from)
    {
        return erj(from);
    }

    /// <summary>
    /// Overload resolution picks the helper from the pointer type at compile time. This overload
    /// and ConvertApprovalStatus both call egj, so they agree on every input.
    /// </summary>
    internal unsafe static TerProAdmModule.ApiModels.ApprovalStatus MarshalValue(ApprovalStatus* from)
    {
        return egj(from);
    }

    internal unsafe static TerProAdmModule.ApiModels.ChainMasses MarshalValue(ChainMasses* from)
    {
        return dzj(from);
    }

    internal unsafe static List<TerProAdmModule.ApiModels.Comment> MarshalValue(std.pf* from)
    {
        return eri(from);
    }

    internal unsafe static List<TerProAdmModule.ApiModels.Attachment> MarshalValue(std.pg* from)
    {
        return erh(from);
    }

    internal unsafe static ApprovalStatus MarshalValue(TerProAdmModule.ApiModels.ApprovalStatus* from)
    {
        return egk(from);
    }

    /// <summary>
    /// Follows the same pattern as InitTimePoint: era receives this_ and the nullable DateTime
    /// pointer, and this_ comes back unchanged.
    /// </summary>
    internal unsafe static std.pk* InitOptionalDateTime(std.pk* this_, DateTime?* from)
    {
        era(this_, from);
        return this_;
    }

    /// <summary>
    /// Shares ehn with ConvertMetrixFileType, and the reverse overload below shares ehm, so the two
    /// type pairs match the Convert* methods exactly.
    /// </summary>
    internal unsafe static MetrixFileType MarshalValue(TerProAdmModule.ApiModels.MetrixFileType* from)
    {
        return ehn(from);
    }

    internal unsafe static TerProAdmModule.ApiModels.MetrixFileType MarshalValue(MetrixFileType* from)
    {
        return ehm(from);
    }

    internal unsafe static TerProAdmModule.ApiModels.MetrixGeometryType MarshalValue(MetrixGeometryType* from)
    {
        return ehq(from);
    }

    internal unsafe static TerProAdmModule.ApiModels.MetrixModelMetadata MarshalValue(MetrixModelMetadata* from)
    {
        return ech(from);
    }

    internal unsafe static List<TerProAdmModule.ApiModels.ApprovalStatus> MarshalValue(std.my* from)
    {
        return eqx(from);
    }

    internal unsafe static TerProAdmModule.ApiModels.Measurement MarshalValue(MeasurementProposal* from)
    {
        return dzk(from);
    }

    internal unsafe static TerProAdmModule.ApiModels.Comment MarshalValue(MeasurementComment* from)
    {
        return dyi(from);
    }

    internal unsafe static TerProAdmModule.ApiModels.Attachment MarshalValue(MeasurementAttachment* from)
    {
        return dyt(from);
    }

    internal unsafe static TerProAdmModule.ApiModels.UserRole MarshalValue(UserRole* from)
    {
        return egi(from);
    }

    internal unsafe static TerProAdmModule.ApiModels.MetrixFileInfo MarshalValue(MetrixFileInfo* from)
    {
        return ecc(from);
    }

    internal unsafe static List<TerProAdmModule.ApiModels.MetrixModelGeometry> MarshalValue(std.nz* from)
    {
        return eqk(from);
    }

    /// <summary>
    /// Gives the same result as MarshalValue(std.bl*), since both call dxv.
    /// </summary>
    internal unsafe static string ToManagedString(std.bl* from)
    {
        return dxv(from);
    }

    internal unsafe static TerProAdmModule.ApiModels.MetrixModelGeometry MarshalValue(MetrixModelGeometry* from)
    {
        return eci(from);
    }

    /// <summary>
    /// This overload and the two after it match ConvertApplicationModule, ConvertUserRole and
    /// ConvertUserPermission by sharing egf, egh and egg.
    /// </summary>
    internal unsafe static ApplicationModule MarshalValue(TerProAdmModule.ApiModels.ApplicationModule* from)
    {
        return egf(from);
    }

    internal unsafe static UserRole MarshalValue(TerProAdmModule.ApiModels.UserRole* from)
    {
        return egh(from);
    }

    internal unsafe static UserPermission MarshalValue(TerProAdmModule.ApiModels.UserPermission* from)
    {
        return egg(from);
    }
}
