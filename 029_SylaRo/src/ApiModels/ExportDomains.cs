/*
 * Wrapper whose Domains list is what GetDomains hands back.
 */
using RestSharp.Deserializers;
using System.Collections.Generic;

namespace SylaRo.ApiModels
{
    public class ExportDomains : BaseEntity
    {
        public List<Domain> Domains { get; set; }
    }
}
