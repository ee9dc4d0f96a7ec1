/*
 * Systems wraps the systems list; each System pairs a VendorInfo record with a category string.
 */
using System.Collections.Generic;

namespace SylaRo.ApiModels
{
    public class Systems : BaseEntity
    {
        public List<System> systems { get; set; }
    }

    public class System : BaseEntity
    {
        public VendorInfo vendorinfo { get; set; }
        public string Category { get; set; }
    }
}
