/*
 * One export rule as returned by GetExportRules: lowercase id, text fields, and its Domain and
 * Definition nested as objects.
 */
using RestSharp.Deserializers;
using System;

namespace SylaRo.ApiModels
{
    public class ExportRule : BaseEntity
    {
        public string id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Type { get; set; }
        public Domain domain { get; set; }
        public Definition definition { get; set; }
    }
}
