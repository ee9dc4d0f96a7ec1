using System;
using System.Collections.Generic;
using weldavik.format.external.bcf.protocol.rest.dto;
using weldavik.format.external.bcf.protocol.rest.interfaces;

namespace weldavik.format.external.bcf.protocol.rest
{
    /// <summary>
    /// Reads and posts viewpoints and fixes up the viewpoint the server sends back.
    /// </summary>
    public class ViewPointHandler : AbstractHandler, IViewPointHandler
    {
        #region constructors

        private IViewPointAdapter adapter;

        private IViewPointParser parser;

        private ISnapshotHandler m_snapshotHandler;

        public ViewPointHandler(IViewPointAdapter viewPointAdapter, IViewPointParser viewPointParser, IAuthenticationHandler authenticationHandler, ISnapshotHandler snapshotHandler) : base(authenticationHandler)
		{
            adapter = viewPointAdapter;
            parser = viewPointParser;
            m_snapshotHandler = snapshotHandler;
		}
        #endregion

        #region IViewPointHandler Members

        public ResultDTO<IList<ViewPointDTO>> getViewPointDTOs(ServerSettingsDTO serverSettings, TopicDTO parentTopic)
        {
            string viewpointsAsJson = CallAdapter(() =>
            {
                return adapter.GetViewPoints(serverSettings.BcfURL, parentTopic.BcfVersion, parentTopic.ParentProject.Id, parentTopic.Id);
            }, serverSettings) as string;
            if (String.IsNullOrWhiteSpace(viewpointsAsJson))
                return null;

            // The snapshot handler is given the current settings before parsing, since the parser
            // may need it to load snapshots.
            m_snapshotHandler.setServerSetting(serverSettings);


            return parser.ParseMany(viewpointsAsJson, parentTopic.BcfVersion, parentTopic, m_snapshotHandler);
        }

        public ResultDTO<ViewPointDTO> saveViewPoint(ServerSettingsDTO serverSettings, ViewPointDTO viewPoint)
        {
            string viewPointJson = parser.ParseToJson(viewPoint);
            if (String.IsNullOrWhiteSpace(viewPointJson))
                return null;
            string postResponse = CallAdapter(() =>
            {
                return adapter.PostViewPoint(serverSettings.BcfURL, viewPoint.BcfVersion, viewPointJson, viewPoint.ParentTopic.ParentProject.Id, viewPoint.ParentTopic.Id);
            }, serverSettings) as string;
            if (String.IsNullOrWhiteSpace(postResponse))
                return null;
            ResultDTO<ViewPointDTO> parsedResponse = parser.ParseResponse(postResponse, viewPoint.BcfVersion, viewPoint.ParentTopic);

            // If parsing failed Result is null and the parsed response is returned as it is.
            ViewPointDTO resultVP = parsedResponse.Result;
            if (resultVP == null)
                return parsedResponse;

            if (resultVP.Snapshot != null)
            {
                // The server reply holds no image data, so the local snapshot image is copied back
                // into the result.
                resultVP.Snapshot.Snapshot = viewPoint.Snapshot?.Snapshot;
            }

            //Needed by BIMcollab v2.4 if no components are send it will delete all components
            //Ugly way: could be better to change the logic in the framework
            if (viewPoint.Components != null && viewPoint.Components.Count > 0)
            {
                resultVP.Components = viewPoint.Components;
            }

            //Needed by BIMcollab v3.2 if there is no UpVector for a SectionCamera, BIMcollab will return 0 for all coordinates which is an invalid vector.
            if (resultVP.PerspectiveCamera != null &&
                double.IsNaN(resultVP.PerspectiveCamera.CameraUpVector.X))
            {
                resultVP.PerspectiveCamera.CameraUpVector = new VectorDTO { X = 0, Y = 0, Z = 1 }; //default up vector as recommended in bcf 2.1
            }
            return parsedResponse;
        }

        #endregion
    }
}
