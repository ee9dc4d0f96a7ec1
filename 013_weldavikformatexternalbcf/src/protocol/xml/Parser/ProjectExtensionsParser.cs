/*
 * Reads a project extensions file into lists of allowed values for topic types, statuses, labels,
 * snippet types, priorities, user IDs and stages. ParseExtensions checks that the file exists,
 * loads it as XML and picks the XML or XSD layout by file extension. Both readers fill the same
 * DTO and then replace any list that was never found with an empty one. A missing file, or any
 * exception while loading or reading, ends up as an error in the returned ResultDTO, with Result
 * left unset.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using weldavik.format.external.bcf.protocol.xml.dto;
using weldavik.format.external.bcf.protocol.xml.interfaces;

namespace weldavik.format.external.bcf.protocol.xml.Parser {
    public class ProjectExtensionsParser : IProjectExtensionsParser {
        public ResultDTO<ProjectExtensionsDTO> ParseExtensions(string projectExtensionsFile) {
            ResultDTO<ProjectExtensionsDTO> result = new ResultDTO<ProjectExtensionsDTO>();

            // A missing file is reported as a General error with no exception attached.
            if (!File.Exists(projectExtensionsFile)) {
                result.AddError(new ErrorDTO("Could not find Project Extensions file.", null, ErrorDTO.ErrorType.General));

                return result;
            }

			try {
                XDocument xmlDocument = XDocument.Load(projectExtensionsFile);

                // The comparison is case-insensitive and looks at the extension only; any other
                // extension, including none, is read as an XSD.
                if (Path.GetExtension(projectExtensionsFile).ToLower() == ".xml")
                {
                    result.Result = parseXml(xmlDocument);
                }
                else
                {
                    result.Result = parseXsd(xmlDocument);
                }
                
				return result;
			} catch (System.Exception e) {
                result.AddError(new ErrorDTO("Failed to parse Project Extensions.", e, ErrorDTO.ErrorType.Xml));

				return result;
            }
        }

        private ProjectExtensionsDTO parseXsd(XDocument xsdFile){
            ProjectExtensionsDTO projectExtensionsDTO = new ProjectExtensionsDTO();
            XNamespace xmlnsXs = "http://www.w3.org/2001/XMLSchema";

            // Every restriction element in the XML Schema namespace anywhere in the document is
            // visited, not just top-level ones.
            foreach (var restrictionNode in xsdFile.Descendants(xmlnsXs + "restriction"))
            {
                // The list is chosen by the value of the restriction's first attribute; unmatched
                // values are ignored, and a repeated value overwrites the earlier list.
                switch (restrictionNode.FirstAttribute.Value)
                {
                    case "TopicType":
                        projectExtensionsDTO.TopicTypes = parseXsd(restrictionNode.DescendantNodes());
                        break;
                    case "TopicStatus":
                        projectExtensionsDTO.TopicStatuses = parseXsd(restrictionNode.DescendantNodes());
                        break;
                    case "TopicLabel":
                        projectExtensionsDTO.TopicLabels = parseXsd(restrictionNode.DescendantNodes());
                        break;
                    case "SnippetType":
                        projectExtensionsDTO.SnippetTypes = parseXsd(restrictionNode.DescendantNodes());
                        break;
                    case "Priority":
                        projectExtensionsDTO.Priorities = parseXsd(restrictionNode.DescendantNodes());
                        break;
                    case "UserIdType":
                        projectExtensionsDTO.UserIdTypes = parseXsd(restrictionNode.DescendantNodes());
                        break;
                    case "Stage":
                        projectExtensionsDTO.Stages = parseXsd(restrictionNode.DescendantNodes());
                        break;
                }
            }

            // Absent groups become empty lists, so consumers can enumerate every property without
            // null checks.
            if (projectExtensionsDTO.TopicTypes == null){
                projectExtensionsDTO.TopicTypes = new List<string>();
            }
            if (projectExtensionsDTO.TopicStatuses == null){
                projectExtensionsDTO.TopicStatuses = new List<string>();
            }
            if (projectExtensionsDTO.TopicLabels == null){
                projectExtensionsDTO.TopicLabels = new List<string>();
            }
            if (projectExtensionsDTO.SnippetTypes == null){
                projectExtensionsDTO.SnippetTypes = new List<string>();
            }
            if (projectExtensionsDTO.Priorities == null){
                projectExtensionsDTO.Priorities = new List<string>();
            }
            if (projectExtensionsDTO.UserIdTypes == null){
                projectExtensionsDTO.UserIdTypes = new List<string>();
            }
            if (projectExtensionsDTO.Stages == null){
                projectExtensionsDTO.Stages = new List<string>();
            }

            return projectExtensionsDTO;
        }

        private ProjectExtensionsDTO parseXml(XDocument xmlFile){
            ProjectExtensionsDTO projectExtensionsDTO = new ProjectExtensionsDTO();

            // Only a root element named Extensions with no namespace matches; its direct children
            // are the groups.
            foreach (var extensionsNode in xmlFile.Elements("Extensions").Elements())
            {
                switch (extensionsNode.Name.LocalName.ToString())
                {
                    case "TopicTypes":
                        projectExtensionsDTO.TopicTypes = parseXml(extensionsNode.Elements(), "TopicType");
                        break;
                    case "TopicStatuses":
                        projectExtensionsDTO.TopicStatuses = parseXml(extensionsNode.Elements(), "TopicStatus");
                        break;
                    case "Priorities":
                        projectExtensionsDTO.Priorities = parseXml(extensionsNode.Elements(), "Priority");
                        break;
                    case "TopicLabels":
                        projectExtensionsDTO.TopicLabels = parseXml(extensionsNode.Elements(), "TopicLabel");
                        break;
                    // The Users group fills UserIdTypes from its User children.
                    case "Users":
                        projectExtensionsDTO.UserIdTypes = parseXml(extensionsNode.Elements(), "User");
                        break;
                    case "Stages":
                        projectExtensionsDTO.Stages = parseXml(extensionsNode.Elements(), "Stage");
                        break;
                    case "SnippetTypes":
                        projectExtensionsDTO.SnippetTypes = parseXml(extensionsNode.Elements(), "SnippetType");
                        break;
                }
            }

            // Same defaulting as the XSD reader, so both layouts give a result of the same shape.
            if (projectExtensionsDTO.TopicTypes == null){
                projectExtensionsDTO.TopicTypes = new List<string>();
            }
            if (projectExtensionsDTO.TopicStatuses == null){
                projectExtensionsDTO.TopicStatuses = new List<string>();
            }
            if (projectExtensionsDTO.TopicLabels == null){
                projectExtensionsDTO.TopicLabels = new List<string>();
            }
            if (projectExtensionsDTO.SnippetTypes == null){
                projectExtensionsDTO.SnippetTypes = new List<string>();
            }
            if (projectExtensionsDTO.Priorities == null){
                projectExtensionsDTO.Priorities = new List<string>();
            }
            if (projectExtensionsDTO.UserIdTypes == null){
                projectExtensionsDTO.UserIdTypes = new List<string>();
            }
            if (projectExtensionsDTO.Stages == null){
                projectExtensionsDTO.Stages = new List<string>();
            }

            return projectExtensionsDTO;
        }

        /// <summary>
        /// Collects the value of each descendant node's first attribute, in document order; an
        /// element whose first attribute is value="Issue" adds "Issue".
        /// </summary>
        private IList<string> parseXsd(IEnumerable<XNode> restrictionNodes){
            List<string> result = new List<string>();

            foreach (var node in restrictionNodes)
            {
                result.Add(((XElement)node).FirstAttribute.Value);
            }

            return result;
        }

        /// <summary>
        /// Keeps only direct children whose local name equals elementName and adds their text
        /// content; a TopicTypes group holding two TopicType elements and one other element gives
        /// two entries.
        /// </summary>
        private IList<string> parseXml(IEnumerable<XNode> groupNodes, string elementName){
            List<string> result = new List<string>();

            foreach (var node in groupNodes)
            {
                if (((XElement)node).Name.LocalName == elementName)
                    result.Add(((XElement)node).Value);
            }

            return result;
        }
    }
}
