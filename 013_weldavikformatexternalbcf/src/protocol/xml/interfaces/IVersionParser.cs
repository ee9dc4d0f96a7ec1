/*
 * Turns a BCF version string into the schema Version type.
 */
using weldavik.format.external.bcf.protocol.xml.schema;

namespace weldavik.format.external.bcf.protocol.xml.interfaces {

    public interface IVersionParser {

        Version Parse(string bcfVersion);

    }
}
