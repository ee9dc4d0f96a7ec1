/*
 * Wraps a BCF 2.1 markup viewpoint entry. Its guid and deleted flag are read-only, and its
 * viewpoint and snapshot file references can be read and written.
 */
using System;

namespace weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper.v21
{
    public class ViewPointWrapper21 : IViewPointWrapper
    {
        public ViewPointWrapper21()
        {
            SchemaViewPoint = new protocol.xml.schema.ViewPoint();
        }

        public ViewPointWrapper21(protocol.xml.schema.ViewPoint viewPoint)
        {
            SchemaViewPoint = viewPoint ?? throw new ArgumentNullException(nameof(viewPoint));
        }

        public ViewPointWrapper21(string id, bool isDeleted)
        {
            // This is the only constructor that sets Guid and IsDeleted. The parameterless one
            // leaves both at the schema object's defaults, and nothing in this class can change
            // them later.
            SchemaViewPoint = new protocol.xml.schema.ViewPoint { Guid = id, IsDeleted = isDeleted };
        }

        public protocol.xml.schema.ViewPoint SchemaViewPoint { get; }

        public bool IsDeleted => SchemaViewPoint.IsDeleted;

        public string Guid => SchemaViewPoint.Guid;

        public string ViewPointPath
        {
            get => SchemaViewPoint.Viewpoint;
            set => SchemaViewPoint.Viewpoint = value;
        }

        public string SnapshotPath
        {
            get => SchemaViewPoint.Snapshot;
            set => SchemaViewPoint.Snapshot = value;
        }
    }
}
