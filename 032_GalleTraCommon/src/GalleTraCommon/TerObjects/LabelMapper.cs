/*
 * Translates a property label from incoming JSON into a numeric label id, looked up first by
 * object kind and then by label text. One static table is built when the class is first used and
 * holds a dictionary per kind. The factory calls MapLabel for each geometry entry and skips any
 * entry whose lookup throws. Only Point, Line, Polygon, TriangleNet, PointCloud, Road and
 * QuickSection have tables, and label text must match exactly, including case.
 */
using System.Collections.Generic;

namespace GalleTraCommon.TerObjects
{
    public class LabelMapper : ILabelMapper
    {
        /// <summary>
        /// Shared by every instance and not changed after its initializer runs. A kind missing
        /// here, such as Text or Unknown, makes MapLabel throw before the label is even looked up.
        /// </summary>
        private static Dictionary<TerObject.ObjectTypeEnum, Dictionary<string, uint>> MAPPING = new Dictionary<TerObject.ObjectTypeEnum, Dictionary<string, uint>>
        {
            { TerObject.ObjectTypeEnum.Point, CreatePointLabelMapping() },
            { TerObject.ObjectTypeEnum.Line, CreateLineLabelMapping() },
            { TerObject.ObjectTypeEnum.Polygon, CreatePolygonLabelMapping() },
            { TerObject.ObjectTypeEnum.TriangleNet, CreateTriangleNetLabelMapping() },
            { TerObject.ObjectTypeEnum.PointCloud, CreatePointCloudLabelMapping() },
            { TerObject.ObjectTypeEnum.Road, CreateRoadLabelMapping() },
            { TerObject.ObjectTypeEnum.QuickSection, CreateQuicksectionLabelMapping() }
        };

        /// <summary>
        /// Both indexers throw KeyNotFoundException on a miss, so callers must catch it or know
        /// that the pair exists. A null label throws ArgumentNullException instead. Example: (Line,
        /// "length") gives 1105, while (Point, "length") throws because the point table has no such
        /// key.
        /// </summary>
        public uint MapLabel(TerObject.ObjectTypeEnum terObjectType, string label)
        {
            return MAPPING[terObjectType][label];
        }

        private static Dictionary<string, uint> CreatePointLabelMapping()
        {
            var mapping = new Dictionary<string, uint>
            {
                { "eastCoordinate", 1106 }, // TLID_LABEL_EASTCOORDINATE
                { "northCoordinate", 1107 }, // TLID_LABEL_NORTHCOORDINATE
                { "height", 1108 }, // TLID_LABEL_H
                { "rotation", 1109 }, // TLID_LABEL_HEADINGANGLE
                { "heightUndefined", 1110 } // TLID_LABEL_H_UNDEFINED
            };

            return mapping;
        }

        private static Dictionary<string, uint> CreateLineLabelMapping()
        {
            // The same label can map to a different id for each kind: "heightUndefined" gives 1101
            // here, 1110 for points and 1112 for polygons.
            var mapping = new Dictionary<string, uint>
            {
                { "2dHeight", 1100 }, // TLID_LABEL_H2D
                { "heightUndefined", 1101 }, // TLID_LABEL_H_UNDEFINED
                { "3dMinHeight", 1102 }, // TLID_LABEL_H3D_MIN
                { "3dMaxHeight", 1103 }, // TLID_LABEL_H3D_MAX
                { "3dLength", 1104 }, // TLID_LABEL_L3D
                { "length", 1105 } // TLID_LABEL_L
            };

            return mapping;
        }

        private static Dictionary<string, uint> CreatePolygonLabelMapping()
        {
            var mapping = new Dictionary<string, uint>
            {
                { "2dHeight", 1111 }, // TLID_LABEL_POLYGON_H2D,
                { "heightUndefined", 1112 }, // TLID_LABEL_POLYGON_H_UNDEFINED,
                { "3dMinHeight", 1113 }, // TLID_LABEL_POLYGON_H3D_MIN,
                { "3dMaxHeight", 1114 }, // TLID_LABEL_POLYGON_H3D_MAX,
                { "3dLength", 1115 }, // TLID_LABEL_POLYGON_L3D,
                { "length", 1116 }, // TLID_LABEL_POLYGON_L
                { "area", 1117 }, // TLID_LABEL_POLYGON_AREA
            };

            return mapping;
        }

        private static Dictionary<string, uint> CreateTriangleNetLabelMapping()
        {
            var mapping = new Dictionary<string, uint>
            {
                { "numberOfTriangles", 1118 }, // TLID_LABEL_TINLAYER_NUMBEROFTRIANGLES
                { "numberOfPoints", 1119 }, // TLID_LABEL_TINLAYER_NUMBEROFPOINTS
                { "horizontalArea", 1120 }, // TLID_LABEL_TINLAYER_HORIZONTALAREA
                { "3DArea", 1121 }, // TLID_LABEL_TINLAYER_3DAREA
                { "volume", 1122 }, // TLID_LABEL_TINLAYER_VOLUME
            };

            return mapping;
        }

        private static Dictionary<string, uint> CreatePointCloudLabelMapping()
        {
            // Reuses the triangle-net id 1119, so the point count of a point cloud and of a
            // triangle net share one id.
            var mapping = new Dictionary<string, uint>
            {
                { "numberOfPoints", 1119 }, // TLID_LABEL_TINLAYER_NUMBEROFPOINTS
            };

            return mapping;
        }

        private static Dictionary<string, uint> CreateRoadLabelMapping()
        {
            var mapping = new Dictionary<string, uint>
            {
                { "horizontalLine", 1123 }, // TLID_ROAD_HORIZONTAL_LINE
                { "verticalAlignment", 1124 }, // TLID_ROAD_VERTICAL_ALIGNMENT
                { "crossSection", 1125 }, // TLID_ROAD_CROSS_SECTION
                { "longSection", 1126 } // TLID_ROAD_LONG_SECTION
            };

            return mapping;
        }

        /// <summary>
        /// Empty: the kind is registered, but every label lookup for it throws
        /// KeyNotFoundException, so no QuickSection geometry can be mapped.
        /// </summary>
        private static Dictionary<string, uint> CreateQuicksectionLabelMapping()
        {
            var mapping = new Dictionary<string, uint>
            {
            };

            return mapping;
        }
    }
}
