using weldavik.format.external.bcf.protocol.rest.interfaces;
using weldavik.format.external.bcf.protocol.rest.dto;
using System.Collections.Generic;

//
// * DESIGN INFORMATION *
//
// IFC/REQUIREMENT(S):
//
// Add the ability to handle component via the BCF REST API.
//
//
// CORRESPONDING VERSION FEATURE NAME(S) (or None):
//
// None
//
//
// DEFNITION OF DONE DOCUMENT(S) (or N/A):
//
// N/A
//
//

namespace weldavik.format.external.bcf.protocol.rest
{
    /// <summary>
    /// Loads the components selected in a viewpoint, with one token refresh and one retry on
    /// authentication failure.
    /// </summary>
    public class ComponentHandler: AbstractHandler, IComponentHandler
    {
        private interfaces.IComponentAdapter adapter;
		private IComponentParser parser;

        public ComponentHandler(interfaces.IComponentAdapter componentAdapter, IComponentParser componentParser, interfaces.IAuthenticationHandler authenticationHandler) : base(authenticationHandler)
        {
            this.adapter = componentAdapter;
            this.parser = componentParser;
        }

        /// <summary>
        /// The viewpoint must have a ParentTopic with a ParentProject. Returns null when the
        /// response is empty or whitespace.
        /// </summary>
        public ResultDTO<IList<ComponentDTO>> getSelectedComponentDTOs(ServerSettingsDTO serverSettings, ViewPointDTO parentViewPoint)
        {
			string serverResponse = CallAdapter(() => adapter.GetSelectedComponents(serverSettings.BcfURL, parentViewPoint.BcfVersion, parentViewPoint.ParentTopic.ParentProject.Id, parentViewPoint.ParentTopic.Id, parentViewPoint.Id), serverSettings) as string;
			
			if (string.IsNullOrWhiteSpace(serverResponse))
                return null;

            return parser.ParseManySelected(serverResponse, parentViewPoint);
        }
    }
}
