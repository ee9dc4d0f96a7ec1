/*
 * Road-specific fields, filled from JSON by the factory's road path alongside the base object's
 * geometry, distances and attachments.
 */
namespace GalleTraCommon.TerObjects
{
    public class Road : TerObject
    {
        public string ModelName { get; set; }
        public bool HasCrossSection { get; set; }
        public bool HasLongSection { get; set; }
        public string AdmDataInformation { get; set; }
        public string AdmDataDescription { get; set; }
        public string AdmDataEmployer { get; set; }
    }
}
