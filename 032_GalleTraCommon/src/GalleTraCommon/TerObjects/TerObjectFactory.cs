/*
 * Builds TerObject models from a JSON message whose "terObject" property holds a JsonTerObject.
 * Get parses the kind name and dispatches on it. Applayer-style kinds get mapped geometry, copied
 * attributes, attachments and contract posts found through post-number attributes. Roads get
 * mapped geometry and attachments, DXF objects get attributes plus a contract post named by
 * "process", and IFC products get attributes. Other kinds get only a description and the deletable
 * flag. Geometry labels go through the injected ILabelMapper, and contract posts are read from the
 * MemStorage data for projectId.
 */
using GalleTraCommon.JsonMessages;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using TerProAdmModule;
using System;
using static GalleTraCommon.TerObjects.Attachment;
using static GalleTraCommon.TerObjects.TerObject;
using TerProAdmModule.Models;
using System.Linq;

namespace GalleTraCommon.TerObjects
{
    /**
     * Factory class for generating TerObject instances.
     */
    public class TerObjectFactory
    {
        /// <summary>
        /// Used only for geometry labels. Its KeyNotFoundException on an unmapped label is caught
        /// per entry, so the mapper's tables decide which geometry entries survive.
        /// </summary>
        private ILabelMapper labelMapper;

        // <summary>
        // Constructor.
        // </summary>
        // <param name="labelMapper">Label mapper to use for mapping values from JSON to TLID.</param>
        public TerObjectFactory(ILabelMapper labelMapper)
        {
            this.labelMapper = labelMapper;
        }

        /**
         * creates a TerObject from a JSON string
         * 
         * @param data string JSON data
         * 
         * @return TerObject
         */
        public TerObject Get(string data, string projectId = "")
        {
            // data must be a JSON object with a "terObject" property; without it jToken is null
            // and ToString throws. jObject and jToken stay in scope because the DXF case reads
            // "process" directly from them.
            var jObject = JObject.Parse(data);
            var jToken = jObject["terObject"];
            var jsonTerObject = JsonConvert.DeserializeObject<JsonTerObject>(jToken.ToString());

            ObjectTypeEnum objectType;

            // Parsing ignores case and accepts alias names and numeric strings. "road", "ROAD" and
            // "DxfGeo" all succeed, and a null or unrecognised name falls back to Unknown. A
            // number outside the enum parses but ends in the default branch.
            var terObject = new TerObject
            {
                ObjectType = Enum.TryParse<ObjectTypeEnum>(jsonTerObject.objectType, true, out objectType) == true ? objectType : ObjectTypeEnum.Unknown
            };

            // On a failed parse the out value is Point, not Unknown. Routing therefore uses
            // terObject.ObjectType, and only branches reached after a successful parse pass
            // objectType on.
            switch (terObject.ObjectType)
            {
                case ObjectTypeEnum.Point:
                case ObjectTypeEnum.Line:
                case ObjectTypeEnum.Polygon:
                case ObjectTypeEnum.TriangleNet:
                case ObjectTypeEnum.Text:
                case ObjectTypeEnum.PointCloud:
                case ObjectTypeEnum.ToTerData:
                case ObjectTypeEnum.ToTerPave:
                case ObjectTypeEnum.ProjectLine:
                case ObjectTypeEnum.PostLine:
                case ObjectTypeEnum.Photolocation:
                case ObjectTypeEnum.Note:
                case ObjectTypeEnum.ControlNode:
                case ObjectTypeEnum.ReferenceLine:
                    // Of these kinds, only Point, Line, Polygon, TriangleNet and PointCloud have
                    // label tables. For the others every geometry entry is dropped, yet
                    // attributes, attachments and contract posts are still filled. projectId
                    // defaults to an empty string and reaches the storage lookup unchanged.
                    return GetApplayerObject(jsonTerObject, objectType, projectId);
                case ObjectTypeEnum.Road:
                    return GetRoad(jsonTerObject);
                case ObjectTypeEnum.RoadCrossing:
                    return GetRoadCrossing(jsonTerObject);
                case ObjectTypeEnum.Excavation:
                    return GetExcavation(jsonTerObject);
                case ObjectTypeEnum.QuickSection:
                    return GetQuickSection(jsonTerObject);
                case ObjectTypeEnum.DwgInsert:
                    return GetDwgInsert(jsonTerObject);
                case ObjectTypeEnum.DxfGeoObject:
                    // DXF objects need a "process" property, in the object or next to it. If it is
                    // absent in both, the indexer returns null and ToString throws.
                    return GetDxfGeoObject(jsonTerObject, (jToken["process"] ?? jObject["process"]).ToString(), projectId);
                case ObjectTypeEnum.IfcInsert:
                    return GetIfcInsert(jsonTerObject);
                case ObjectTypeEnum.IfcProduct:
                    return GetIfcProduct(jsonTerObject, projectId);
                case ObjectTypeEnum.ForestDitch:
                case ObjectTypeEnum.AdministrativeArea:
                case ObjectTypeEnum.Tunnel:
                    // These kinds get the plain unknown-object shape. GetUnknown stamps Unknown,
                    // so the parsed kind is written back afterwards to keep it.
                    var described = GetUnknown(jsonTerObject);
                    described.ObjectType = objectType;
                    return described;
                case ObjectTypeEnum.Unknown:
                default:
                    return GetUnknown(jsonTerObject);
            }
        }

        /// <summary>
        /// The simple builders copy only the description and the deletable flag; a missing
        /// isDeletable becomes false.
        /// </summary>
        private RoadCrossing GetRoadCrossing(JsonTerObject terObject)
        {
            return new RoadCrossing()
            {
                Description = terObject.description,
                ObjectType = ObjectTypeEnum.RoadCrossing,
                IsDeletable = terObject.isDeletable.GetValueOrDefault()
            };
        }

        private Excavation GetExcavation(JsonTerObject terObject)
        {
            return new Excavation()
            {
                Description = terObject.description,
                ObjectType = ObjectTypeEnum.Excavation,
                IsDeletable = terObject.isDeletable.GetValueOrDefault()
            };
        }

        private DwgInsert GetDwgInsert(JsonTerObject terObject)
        {
            return new DwgInsert()
            {
                Description = terObject.description,
                ObjectType = ObjectTypeEnum.DwgInsert,
                IsDeletable = terObject.isDeletable.GetValueOrDefault()
            };
        }

        private IfcInsert GetIfcInsert(JsonTerObject terObject)
        {
            return new IfcInsert()
            {
                Description = terObject.description,
                ObjectType = ObjectTypeEnum.IfcInsert,
                IsDeletable = terObject.isDeletable.GetValueOrDefault()
            };
        }

        /// <summary>
        /// Geometry and distances are not set here. Attributes are copied verbatim in order, and a
        /// null attributes array throws.
        /// </summary>
        private TerObject GetDxfGeoObject(JsonTerObject jsonTerObject, string process, string projectId)
        {
            var terObject = new DxfGeoObject()
            {
                Description = jsonTerObject.description,
                ObjectType = ObjectTypeEnum.DxfGeoObject,
                IsDeletable = jsonTerObject.isDeletable.GetValueOrDefault()
            };

            var attributes = new List<TerObject.Property<string, string>>();

            foreach (var attribute in jsonTerObject.attributes)
            {
                attributes.Add(new TerObject.Property<string, string>(attribute.label, attribute.value));
            }

            terObject.Attributes = attributes;
            terObject.ContractPosts = GetContractPostsFromProcess(projectId, process);

            return terObject;
        }

        /// <summary>
        /// A null or empty process returns an empty list without touching MemStorage. Otherwise the
        /// process string is looked up as a single contract post, so the list holds at most that
        /// one match.
        /// </summary>
        private static List<ContractPost> GetContractPostsFromProcess(string projectId, string process)
        {
            var contractPosts = new List<ContractPost>();

            if (string.IsNullOrEmpty(process))
            {
                return contractPosts;
            }

            var memStorage = MemStorage.Instance.GetData(projectId, false);
            var contractPost = memStorage.ContractPostNodes.FindContractPost(process);

            if (contractPost != null)
            {
                contractPosts.Add(contractPost);
            }

            return contractPosts;
        }

        /// <summary>
        /// Copies attributes like the DXF builder, and a null attributes array throws here too.
        /// </summary>
        private IfcProductObject GetIfcProduct(JsonTerObject jsonTerObject, string projectId)
        {
            var terObject = new IfcProductObject()
            {
                Description = jsonTerObject.description,
                ObjectType = ObjectTypeEnum.IfcProduct,
                IsDeletable = jsonTerObject.isDeletable.GetValueOrDefault()
            };

            var attributes = new List<TerObject.Property<string, string>>();

            foreach (var attribute in jsonTerObject.attributes)
            {
                attributes.Add(new TerObject.Property<string, string>(attribute.label, attribute.value));
            }

            terObject.Attributes = attributes;
            terObject.ContractPosts = GetContractPostsFromPostNumberParts(projectId, jsonTerObject.postNumbers);

            return terObject;
        }

        private static List<ContractPost> GetContractPostsFromPostNumberParts(string projectId, List<string> postNumberPartsList)
        {
            var memStorage = MemStorage.Instance.GetData(projectId, false);
            var ifcProductContractPosts = new List<ContractPost>();
            return ifcProductContractPosts;
        }

        /// <summary>
        /// Always stamps Unknown; Get overwrites the kind afterwards for ForestDitch,
        /// AdministrativeArea and Tunnel.
        /// </summary>
        private UnknownObject GetUnknown(JsonTerObject terObject)
        {
            return new UnknownObject()
            {
                Description = terObject.description,
                ObjectType = ObjectTypeEnum.Unknown,
                IsDeletable = terObject.isDeletable.GetValueOrDefault()
            };
        }

        private QuickSection GetQuickSection(JsonTerObject terObject)
        {
            return new QuickSection()
            {
                Description = terObject.description,
                ObjectType = ObjectTypeEnum.QuickSection,
                IsDeletable = terObject.isDeletable.GetValueOrDefault()
            };
        }

        /// <summary>
        /// Description is not set, Applayer is cleared and Attributes is set to null, so consumers
        /// of a Road must handle nulls there.
        /// </summary>
        private Road GetRoad(JsonTerObject terObject)
        {
            // Missing section flags and a missing isDeletable become false. Distances and the
            // administrative fields are copied as given and may be null.
            var terObj = new Road
            {
                ObjectType = ObjectTypeEnum.Road,
                ModelName = terObject.modelName,
                Applayer = null,
                HasCrossSection = terObject.hasCrossSection.GetValueOrDefault(false),
                HasLongSection = terObject.hasLongSection.GetValueOrDefault(false),
                IsDeletable = terObject.isDeletable.GetValueOrDefault(),
                Distances = terObject.distances,
                AdmDataInformation = terObject.admDataInformation,
                AdmDataDescription = terObject.admDataDescription,
                AdmDataEmployer = terObject.admDataEmployer
            };

            var geometry = new List<Property<uint, string>>();

            // A null geometry array throws here. Each entry is mapped with the road table, unknown
            // labels are dropped, and empty values become null. For example, {"length","5"} is
            // dropped and {"crossSection",""} becomes (1125, null).
            foreach (var geom in terObject.geometry)
            {
                try
                {
                    geometry.Add(new Property<uint, string>(labelMapper.MapLabel(terObj.ObjectType, geom.label), string.IsNullOrEmpty(geom.value) ? null : geom.value));
                }
                catch (System.Collections.Generic.KeyNotFoundException) { }
            }

            terObj.Geometry = geometry;
            // Roads get null attributes, while applayer objects always get a list.
            terObj.Attributes = null;
            terObj.Attachments = ExtractAttachments(terObject);

            return terObj;
        }

        /// <summary>
        /// Handles point, line, polygon, triangle net, text and point cloud, and the info box's data,
        /// pave and applayer types. Text has no label table, so every Text geometry entry is dropped.
        /// Null "geometry" or "attributes" arrays throw.
        /// </summary>
        private TerObject GetApplayerObject(JsonTerObject jsonTerObject, ObjectTypeEnum objectType, string projectId)
        {
            var terObj = new TerObject
            {
                ObjectType = objectType,
                Applayer = jsonTerObject.applayerName,
                IsDeletable = jsonTerObject.isDeletable.GetValueOrDefault(),
                Distances = jsonTerObject.distances
            };
            
            // geometry part
            var geometry = new List<Property<uint, string>>();

            // Unlike the road path, values are kept as given, empty strings included. A Point
            // entry {"height","12.5"} becomes (1108, "12.5"), while {"area","3"} is dropped
            // because the point table lacks "area".
            foreach (var geom in jsonTerObject.geometry)
            {
                try
                {
                    geometry.Add(new Property<uint, string>(labelMapper.MapLabel(terObj.ObjectType, geom.label), geom.value));
                }
                catch (System.Collections.Generic.KeyNotFoundException) { }
            }

            // attributes part
            var attributes = new List<Property<string, string>>();
            // Collects post numbers from attributes that name a contract post. The same number can
            // be added twice, but the later lookup still returns each stored post once.
            var postNumbers = new List<string>();

            // Every attribute is kept, whether or not it also yields a post number.
            foreach (var attribute in jsonTerObject.attributes)
            {
                attributes.Add(new Property<string, string>(attribute.label, attribute.value));
                var postNumber = GetPostNumber(attribute.label, attribute.value);
                if (!string.IsNullOrEmpty(postNumber))
                {   // eg... S_CONTRACTPOST.UNIQUEPOSTNUMBER2 -> add to incoming ids
                    postNumbers.Add(postNumber);
                }
            }

            terObj.Geometry = geometry;
            terObj.Attributes = attributes;
            terObj.Attachments = ExtractAttachments(jsonTerObject);
            // Contract posts are looked up after the loop, so every post number gathered from the
            // attributes is matched in a single pass over storage.
            terObj.ContractPosts = GetContractPostsFromPostNumbers(projectId, postNumbers);

            return terObj;
        }

        private static List<ContractPost> GetContractPostsFromPostNumbers(string projectId, List<string> postNumbers)
        {
            var memStorage = MemStorage.Instance.GetData(projectId, false);
            // Keeps storage order and includes each stored post whose PostNumber equals any
            // collected number. Numbers with no stored post are ignored, and an empty list yields
            // an empty result even though storage is still read.
            return memStorage.ContractPosts.Where(cp => postNumbers.FirstOrDefault(pn => cp.PostNumber == pn) != null).ToList();
        }

        /// <summary>
        /// Returns the first space-separated token of value when name contains "S_CONTRACTPOST" at
        /// its start or right after a dot, and an empty string otherwise. Only the first occurrence
        /// is checked: "S_CONTRACTPOST.UNIQUEPOSTNUMBER2" with value "12 Earthwork" gives "12",
        /// while "XS_CONTRACTPOST.A" gives an empty string. A value that is empty or starts with a
        /// space gives an empty token, which the caller skips. A null name throws, and so does a
        /// null value on a match.
        /// </summary>
        private static string GetPostNumber(string name, string value)
        {
            var startIndex = name.IndexOf("S_CONTRACTPOST");
            if (startIndex < 0)
            {
                return string.Empty;
            }

            if (startIndex != 0 && name[startIndex - 1] != '.')
            {
                return string.Empty;
            }

            return value.Split(' ')[0];
        }

        /// <summary>
        /// Null attachments give an empty list. Each entry is copied field by field, and a type
        /// name that fails a case-insensitive parse becomes UNKNOWN.
        /// </summary>
        private List<Attachment> ExtractAttachments(JsonTerObject terObject)
        {
            var attachments = new List<Attachment>();

            if (terObject.attachments == null)
            {
                return attachments;
            }

            foreach (var jsonAttachment in terObject.attachments)
            {
                AttachmentType attachmentType = AttachmentType.UNKNOWN;
                // TryParse overwrites the out value even when it fails, so the ternary, not the
                // initializer, is what guarantees UNKNOWN.
                attachmentType = Enum.TryParse(jsonAttachment.type, true, out attachmentType) ? attachmentType : AttachmentType.UNKNOWN;

                attachments.Add(new Attachment
                {
                    Type = attachmentType,
                    Name = jsonAttachment.name,
                    AbsolutePath = jsonAttachment.absolutePath,
                    Url = jsonAttachment.url,
                    Signature = jsonAttachment.signature,
                    Remarks = jsonAttachment.remarks,
                    Chain = jsonAttachment.chain
                });
            }

            return attachments;
        }
    }
}
