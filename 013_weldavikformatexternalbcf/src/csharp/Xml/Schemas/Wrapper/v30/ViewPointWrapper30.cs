/*
 * Wraps a v30 viewpoint entry of a topic, which names a viewpoint file and a snapshot file by
 * path. Guid and IsDeleted can only be given through the constructors, while the two paths stay
 * writable.
 */
using System;

namespace weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper.v30
{
    using v30 = weldavik.format.external.bcf.protocol.xml.schema.v30;

    public class ViewPointWrapper30 : IViewPointWrapper
    {
        public ViewPointWrapper30()
        {
            SchemaViewPoint = new v30.ViewPoint();
        }

        public ViewPointWrapper30(v30.ViewPoint viewPoint)
        {
            SchemaViewPoint = viewPoint ?? throw new ArgumentNullException(nameof(viewPoint));
        }


        /// <summary>
        /// Neither argument is validated, so a null or empty id is stored as given.
        /// </summary>
        public ViewPointWrapper30(string id, bool isDeleted)
        {
            SchemaViewPoint = new v30.ViewPoint()
            {
                Guid = id,
                IsDeleted = isDeleted
            };
        }

        public v30.ViewPoint SchemaViewPoint { get; }

        public bool IsDeleted => SchemaViewPoint.IsDeleted;
        public string Guid => SchemaViewPoint.Guid;

        /// <summary>
        /// Maps to the schema member named Viewpoint, which differs from the wrapper's property
        /// name.
        /// </summary>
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
