/*
 * Holds the numeric ids that the register box views pass to DrcResources.GetString for their
 * button, title and prompt texts; the camera box and the attachments dialog take Cancel, Store,
 * SavePicture, NextCamera, PictureComment and CameraNotAvailable from here.
 */
namespace GalleTraRegisterBoxManagedUI
{
    /// <summary>
    /// Resource ids of the register box texts (see GalleTraCommon's DrcResources).
    /// </summary>
    public static class ResourceId
    {
        public const uint Cancel = 1300;
        public const uint Register = 1305;
        public const uint Attachments = 1306;
        public const uint Ok = 1307;
        public const uint DeleteLastPoint = 1308;
        public const uint CreatePointWhereIAm = 1309;
        public const uint WhatToDoWithLocation = 1310;
        public const uint WhatToDoWithoutLocation = 1311;
        public const uint Store = 1312;
        public const uint NewName = 1316;
        public const uint SavePicture = 1317;
        public const uint NextCamera = 1318;
        public const uint PictureComment = 1319;
        public const uint CameraNotAvailable = 1320;
    }
}
