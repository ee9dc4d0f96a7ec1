/*
 * Reads the components listed in a viewpoint's selection array from server JSON into ComponentDTO
 * objects, and returns them in a ResultDTO that can hold both the parsed items and an error.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using weldavik.format.external.bcf.protocol.rest.dto;
using weldavik.format.external.bcf.protocol.rest.interfaces;

namespace weldavik.format.external.bcf.protocol.rest
{
    public class ComponentParser : AbstractParser, IComponentParser
    {
        /// <summary>
        /// Failures are handled at two levels. An error while reading the envelope sets Error and
        /// leaves the list empty, while each element is parsed in its own try, so one bad entry
        /// does not drop the others. If there is no selection key, the empty list is returned with
        /// no error.
        /// </summary>
        public ResultDTO<IList<ComponentDTO>> ParseManySelected(string selectedComponentsAsJson, ViewPointDTO parentViewPoint)
        {
            ResultDTO<IList<ComponentDTO>> result = new ResultDTO<IList<ComponentDTO>>();
            result.Result = new List<ComponentDTO>();

            Exception lastException = null;
            int failedParseCount = 0;

            try
            {
                JObject viewPointComponentsJson = StringToJObject(selectedComponentsAsJson);

                JArray selectedComponentsToken = viewPointComponentsJson.Value<JArray>("selection");

                if (selectedComponentsToken == null)
                {
                    return result;
                }

                foreach (var componentToken in selectedComponentsToken)
                {
                    try
                    {
                        ComponentDTO component = parseComponentFromJToken(componentToken, parentViewPoint);
                        result.Result.Add(component);
                    }
                    catch (Exception e)
                    {
                        lastException = e;
                        failedParseCount++;
                    }
                }
            }
            catch (Exception ex)
            {
                result.Error = GetErrorDTO("Could not parse Components from server", ex, ErrorDTO.ErrorType.Json);
            }

            // Per-item failures replace any envelope error and report only the count and the last
            // exception. For example, five entries with two failing give three components and the
            // message Could not parse 2 Component(s) from server.
            if( failedParseCount > 0 )
            {
                result.Error = GetErrorDTO("Could not parse " + failedParseCount + " Component(s) from server", lastException, ErrorDTO.ErrorType.Json);
            }

            return result;
        }

        /// <summary>
        /// Each of the three fields is read by key from the element; an absent key leaves that
        /// property null.
        /// </summary>
        private ComponentDTO parseComponentFromJToken(JToken componentJObject, ViewPointDTO parentViewPoint)
        {
            var authoringToolId = componentJObject.Value<string>("authoring_tool_id");
            var ifcGuid = componentJObject.Value<string>("ifc_guid");
            var originatingSystem = componentJObject.Value<string>("originating_system");

            return new ComponentDTO()
            {
                AuthoringToolId = authoringToolId,
                IfcGuid = ifcGuid,
                OriginatingSystem = originatingSystem,
            };
        }
    }
}
