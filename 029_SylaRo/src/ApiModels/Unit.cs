/*
 * One unit of a system: identifiers and name as strings, Active as a signed byte, a numeric Type,
 * and a nested UnitStatus.
 */
using RestSharp.Deserializers;
using System;

namespace SylaRo.ApiModels
{
    public class Unit : BaseEntity
    {
        public string System { get; set; }
	    public string id { get; set; }
	    public string Name { get; set; }
	    public SByte Active { get; set; }
        public int Type {get;set;}
        public UnitStatus UnitStatus { get; set; }
    }
}
