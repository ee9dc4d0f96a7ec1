/*
 * Holds what the summary dialog shows for a geometry reported by the host: the object and two
 * property lists.
 */
using System.Collections.Generic;
using GalleTraCommon.JsonMessages;
using GalleTraCommon.TerObjects;

namespace GalleTraRegisterBoxManagedUI.Models
{
    public class GeometryInfoViewModel
    {
        public TerObject terObject { get; set; }
        public List<JsonMessageProperty> typesOfRegistration { get; set; }
        public List<JsonMessageProperty> contractPostIds { get; set; }
    }
}
