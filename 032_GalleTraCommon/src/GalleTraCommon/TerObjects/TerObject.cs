/*
 * Common shape for every object the factory builds: a kind, a description, a deletable flag, an
 * applayer name, numerically labelled geometry values, text attributes, distances, attachments and
 * contract posts. Subclasses add kind-specific fields. The factory fills only the members each
 * kind uses and leaves the rest unset.
 */
using System.Collections.Generic;
using System;
using TerProAdmModule.Models;
using GalleTraCommon.JsonMessages;
using static GalleTraCommon.TerObjects.Attachment;

namespace GalleTraCommon.TerObjects
{
    public class TerObject
    {
        public System.String Applayer { get; set; }

        /// <summary>
        /// Built on Tuple, so two properties with an equal label and value compare equal and hash
        /// alike.
        /// </summary>
        public class Property<T1, T2> : Tuple<T1, T2>
        {
            public Property(T1 label, T2 value) : base(label, value)
            {
            }

            public T1 Label { get { return Item1; } }
            public T2 Value { get { return Item2; } }
        }

        public enum ObjectTypeEnum
        {
            Point,
            Line,
            Polygon,
            TriangleNet,
            Text,
            PointCloud,
            Road,
            RoadCrossing,
            Excavation,
            QuickSection,
            DwgInsert,
            DxfGeoObject,
            IfcInsert,
            IfcProduct,
            Unknown,
            // The kinds the info box tells apart; DxfGeo and IFC are other names of DxfGeoObject
            // and IfcInsert.
            ToTerData,
            ToTerPave,
            ForestDitch,
            AdministrativeArea,
            Tunnel,
            ProjectLine,
            PostLine,
            Photolocation,
            Note,
            ControlNode,
            ReferenceLine,
            /// <summary>
            /// Aliases share the values of their targets. Parsing "DxfGeo" or "IFC" therefore
            /// yields DxfGeoObject or IfcInsert, and the factory routes them the same way.
            /// </summary>
            DxfGeo = DxfGeoObject,
            IFC = IfcInsert
        }

        public ObjectTypeEnum ObjectType { get; set; }
        public System.String Description { get; set; }
        public bool IsDeletable { get; set; }
        public List<Property<uint, System.String>> Geometry { get; set; }
        public List<Property<System.String, System.String>> Attributes { get; set; }
        public Distances Distances { get; set; }
        public List<Attachment> Attachments { get; set; }
        public List<ContractPost> ContractPosts { get; set; }
    }
}
