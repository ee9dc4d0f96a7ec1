/*
 * Names the uint ids that DrcResources.GetString looks up; callers cast a member to uint. Each
 * value must match an id in DrcResources.txt, or the text shows as "#" plus the number, e.g.
 * "#1030".
 */
namespace GalleTraCommon
{
    /// <summary>
    /// Resource ids of the info box texts; the geometry ids are those LabelMapper maps to.
    /// </summary>
    public enum ResourceLabels : uint
    {
        GeometryLabel = 1004,
        AdminDataLabel = 1005,
        AttachmentsLocateControl = 1007,
        ContractPostsLabel = 1008,
        AdminDataInfoLabel = 1009,
        AdminDataDescriptionLabel = 1010,
        AdminDataEmployerLabel = 1011,
        ForestDitchLabel = 1012,
        AdministrativeAreaLabel = 1013,
        QuickSectionLabel = 1014,
        TunnelLabel = 1015,
        IFCLabel = 1016,
        InfoBoxDeleteMessage = 1017,
        ApplayerLabel = 1018,
        AttributesLabel = 1019,
        ModelLabel = 1020,
        DescriptionLabel = 1023,
        /// <summary>
        /// These four label the rows of TerLocationListView, in this order.
        /// </summary>
        HorizontalDistanceLabel = 1030,
        VerticalDistanceLabel = 1031,
        StationLabel = 1032,
        OffsetLabel = 1033,
        GeometryObjectCroosSection = 1125,
        GeometryObjectLongSection = 1126,
        AttachmentsLabel = 1306,
    }
}
