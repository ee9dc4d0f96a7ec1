/*
 * Wraps a version string into a schema Version object with no checking of the value.
 */
using weldavik.format.external.bcf.protocol.xml.interfaces;
using weldavik.format.external.bcf.protocol.xml.schema;
using System;

namespace weldavik.format.external.bcf.protocol.xml.Parser
{
    public class VersionParser : IVersionParser
    {
        public schema.Version Parse(string bcfVersion)
        {
            return new schema.Version { VersionId = bcfVersion };
        }
    }
}
