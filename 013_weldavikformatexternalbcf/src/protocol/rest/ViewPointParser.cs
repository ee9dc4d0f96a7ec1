/*
 * Converts BCF viewpoints between JSON and ViewPointDTO, and hands camera conversion in both
 * directions to the injected ICameraParser. GenerateViewPointFromJson is the shared reader: it
 * sets the id, any cameras present, and an empty SnapshotDTO placeholder when a snapshot is
 * referenced. ParseMany also fetches the real snapshot data through an ISnapshotHandler kept in a
 * field, while ParseResponse and JsonToDTO keep the placeholder. For output,
 * GetJObjectWithMandatoryProperties builds the cameras, snapshot and components, and
 * ParseSingleAllProperties adds the viewpoint and topic guids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using weldavik.format.external.bcf.csharp.Rest.Interfaces.Parser;
using weldavik.format.external.bcf.protocol.rest.dto;
using weldavik.format.external.bcf.protocol.rest.interfaces;
using weldavik.format.external.bcf.protocol.utils;
using Newtonsoft.Json.Linq;

namespace weldavik.format.external.bcf.protocol.rest
{
    public class ViewPointParser : AbstractParser, IViewPointParser
    {
        /// <summary>
        /// Not readonly, because ParseMany replaces it on each call. It holds the handler from the
        /// most recent ParseMany and is read only while that call parses snapshots.
        /// </summary>
        private ISnapshotHandler m_snapshotHandler;
        private readonly ICameraParser m_cameraParser;

        public ViewPointParser(ICameraParser cameraParser)
        {
            m_cameraParser = cameraParser;
        }


        public ResultDTO<IList<ViewPointDTO>> ParseMany(string viewPointsAsJson, string bcfVersion, TopicDTO parentTopic, ISnapshotHandler snapshotHandler)
        {
            // Must be stored before TryParseMany runs, because the per-element delegate reads the
            // field and not the argument.
            m_snapshotHandler = snapshotHandler;
            Func<JToken, ViewPointDTO> parseMethod = token =>
                                                     ParseViewPointAndSnapshotFromJToken(token, bcfVersion, parentTopic);
             
            return TryParseMany(parseMethod, viewPointsAsJson, "ViewPoint");
        }
        
        private ViewPointDTO ParseViewPointAndSnapshotFromJToken(JToken viewPointJObject, string bcfVersion, TopicDTO parentTopic)
        {
            ViewPointDTO viewPoint = GenerateViewPointFromJson(viewPointJObject, bcfVersion);
            // A perspective camera whose up vector has NaN for X gets the up vector (0, 0, 1), so
            // the DTO carries +Z as up instead of NaN.
            if (viewPoint.PerspectiveCamera != null && double.IsNaN(viewPoint.PerspectiveCamera.CameraUpVector.X))
            {
                viewPoint.PerspectiveCamera.CameraUpVector = new VectorDTO {X = 0.0, Y = 0.0, Z = 1.0};
            }
            viewPoint.ParentTopic = parentTopic;
            // Only a viewpoint whose JSON has a non-empty "snapshot" object triggers a fetch; the
            // others keep Snapshot null.
            if (ShouldGetSnapshot(viewPointJObject))
            {
                try
                {
                    // The placeholder SnapshotDTO is replaced by the handler's Result. Any
                    // exception from the fetch leaves this viewpoint with no snapshot instead of
                    // failing the whole list.
                    ResultDTO<SnapshotDTO> snapshotResult = m_snapshotHandler.getSnapshotDTO(viewPoint);
                    viewPoint.Snapshot = snapshotResult.Result;
                }
                catch (Exception)
                {
                    //Ignore snapshot exceptions
                    viewPoint.Snapshot = null;
                }
            }
            return viewPoint;
        }

        public ResultDTO<ViewPointDTO> ParseResponse(string postResponse, string bcfVersion, TopicDTO parentTopic)
        {
            // Response parsing uses the reader without a snapshot fetch, so a referenced snapshot
            // stays as an empty placeholder DTO.
            Func<JToken, ViewPointDTO> parseMethod = token =>
                                                     ParseViewPointFromJToken(token, bcfVersion, parentTopic);
            return TryParseResponse(parseMethod, postResponse, "ViewPoint");
        }

        private ViewPointDTO ParseViewPointFromJToken(JToken viewPointJObject, string bcfVersion, TopicDTO parentTopic){
            ViewPointDTO viewPoint = GenerateViewPointFromJson(viewPointJObject, bcfVersion);
            viewPoint.ParentTopic = parentTopic;
            return viewPoint;
        }

        private bool ShouldGetSnapshot(JToken viewPointToken)
        {
            // Uses the same test as GenerateViewPointFromJson, so in ParseMany a fetch is tried
            // exactly when a placeholder was created.
            return viewPointToken["snapshot"] != null && viewPointToken["snapshot"].HasValues;
        }

        private ViewPointDTO GenerateViewPointFromJson(JToken viewPointToken, String bcfVersion)
        {
            string id = viewPointToken.Value<string>("guid");
            ViewPointDTO viewPoint = new ViewPointDTO(bcfVersion)
            {
                Id = id
            };

            JToken orthogonalCameraJson = viewPointToken["orthogonal_camera"];
            // HasValues skips both an absent key and an empty object such as "orthogonal_camera":
            // {}.
            if (orthogonalCameraJson != null && orthogonalCameraJson.HasValues)
            {
                viewPoint.OrthogonalCamera = m_cameraParser.JsonToDTOOrthogonalCamera(orthogonalCameraJson, bcfVersion);
            }
            JToken perspectiveCameraJson = viewPointToken["perspective_camera"];
            if (perspectiveCameraJson != null && perspectiveCameraJson.HasValues)
            {
                viewPoint.PerspectiveCamera = m_cameraParser.JsonToDTOPerspectiveCamera(perspectiveCameraJson, bcfVersion);
            }

            JToken snapshotJson = viewPointToken["snapshot"];
            if (snapshotJson != null && snapshotJson.HasValues)
            {
                viewPoint.Snapshot = new SnapshotDTO(bcfVersion);
            }
            return viewPoint;
        }

        public String ParseToJson(ViewPointDTO viewPoint)
        {
            // Returns an empty string instead of "{}" when no camera, snapshot data or component
            // produced a property.
            JObject viewPointJson = GetJObjectWithMandatoryProperties(viewPoint, viewPoint.Snapshot);
          
            if (viewPointJson.HasValues)
            {
                return viewPointJson.ToString();
            }
            else
            {
                return String.Empty;
            }
        }

        public string ParseSingleAllProperties(ViewPointDTO viewPoint){
            JObject viewPointJson = GetJObjectWithMandatoryProperties(viewPoint, viewPoint.Snapshot);
            viewPointJson = AddOtherProperties(viewPoint, viewPointJson);
            if (viewPointJson.HasValues)
            {
                return viewPointJson.ToString();
            }
            else
            {
                return String.Empty;
            }
        }

        private JObject GetJObjectWithMandatoryProperties(ViewPointDTO viewPoint, SnapshotDTO snapshot)
        {
            JObject jsonObject = new JObject();
            
            // The camera parser is called even when a camera is null; a null return is what keeps
            // the key out of the output.
            JToken orthogonalCameraJson = m_cameraParser.OrthogonalCameraDTOToJson(viewPoint.OrthogonalCamera, viewPoint.BcfVersion);
            if (orthogonalCameraJson != null)
            {
                jsonObject.Add("orthogonal_camera", orthogonalCameraJson);
            }

            JToken perspectiveCameraJson = m_cameraParser.PerspectiveCameraDTOToJson(viewPoint.PerspectiveCamera, viewPoint.BcfVersion);
            if (perspectiveCameraJson != null)
            {
                jsonObject.Add("perspective_camera", perspectiveCameraJson);
            }   
            // The placeholder created while reading has no bytes, so it is not written; only a
            // snapshot with data is serialized.
            if (snapshot != null && snapshot.Snapshot != null)
            {
                jsonObject.Add("snapshot", GetSnapshotJson(snapshot));
            }

            // Count() enumerates Components fully, and an empty collection leaves out the
            // "components" key.
            if (viewPoint.Components != null && viewPoint.Components.Count() > 0)
            {
                jsonObject.Add("components", GetComponents(viewPoint));
            }

            return jsonObject;
        }

        private JObject GetSnapshotJson(SnapshotDTO snapshot)
        {
            JObject snapshotObject = new JObject();
            // The type is always written as "png", whatever format the bytes hold.
            snapshotObject.Add("snapshot_type", "png");
            snapshotObject.Add("snapshot_data", Convert.ToBase64String(snapshot.Snapshot));
            return snapshotObject;
        }

        private JObject GetComponents(ViewPointDTO viewPoint)
        {
            JArray componentsSelection = new JArray();
            IEnumerable<JObject> components = viewPoint.Components.Select((c) =>
            {
                return getComponentsJsonObject(c);
            });

            foreach (var comp in components)
            {
                componentsSelection.Add(comp);
            }
            // Visibility is fixed, with default_visibility set to the string "true" rather than a
            // JSON boolean, regardless of the components listed.
            JObject componentsVisibility = new JObject
            {
                { "default_visibility", "true" }
            };

            return new JObject()
            {
                { "selection", componentsSelection },
                { "visibility", componentsVisibility }
            };
        }

        private JObject getComponentsJsonObject(ComponentDTO component)
        {
            JObject componentsObject = new JObject();
            componentsObject.Add("ifc_guid", component.IfcGuid);
            // All three keys are written unconditionally, unlike the AddIfNotNull fields used
            // elsewhere.
            componentsObject.Add("originating_system", component.OriginatingSystem);
            componentsObject.Add("authoring_tool_id", component.AuthoringToolId);
            return componentsObject;
        }

        private JObject AddOtherProperties(ViewPointDTO viewPoint, JObject viewPointJson)
        {
            viewPointJson.AddIfNotNull("guid", viewPoint.Id);
            // ParentTopic must be set; a viewpoint without one throws here.
            viewPointJson.AddIfNotNull("topic_guid", viewPoint.ParentTopic.Id);
            return viewPointJson;
        }

        public ViewPointDTO JsonToDTO(String viewPointJson, TopicDTO topicDTO)
        {
            if (viewPointJson == null)
            {
                throw new ArgumentNullException("viewPointJson");
            }
            if (topicDTO == null)
            {
                throw new ArgumentNullException("topicDTO");
            }
            JObject json = JObject.Parse(viewPointJson);
            // Takes the BCF version from the topic and does no snapshot fetch, so a referenced
            // snapshot stays as an empty placeholder.
            ViewPointDTO viewPointDTO = GenerateViewPointFromJson(json, topicDTO.BcfVersion);
            viewPointDTO.ParentTopic = topicDTO;
            return viewPointDTO;
        }
    }
}
