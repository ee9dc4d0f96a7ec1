/*
 * One unit type name together with its list of localized labels.
 */
using System.Collections.Generic;

namespace SylaRo.ApiModels
{
    public class UnitTypes : BaseEntity
    {
        public string UnitType { get; set; }
        public List<LocalizedLabel> LocalizedLabels { get; set; }
    }
}
