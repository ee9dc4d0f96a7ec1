/*
 * Presents a BCF 2.1 schema topic through ITopicWrapper, and each scalar property reads and writes
 * the wrapped Topic directly. Document references work differently: they are wrapped into
 * DocumentReferenceWrapper21 instances on read and unwrapped into a new schema array on write.
 * IsDeleted and Index are read-only here, so the deleted flag is fixed when the topic is created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using weldavik.format.external.bcf.protocol.xml.schema;

namespace weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper.v21
{
    public class TopicWrapper21 : ITopicWrapper
    {
        public TopicWrapper21(bool isDeleted)
        {
            SchemaTopic = new protocol.xml.schema.Topic { IsDeleted = isDeleted };
        }

        public TopicWrapper21(protocol.xml.schema.Topic topic)
        {
            SchemaTopic = topic ?? throw new ArgumentNullException(nameof(topic));
        }

        /// <summary>
        /// MarkupWrapper21 puts this very instance into its markup, so changes made through this
        /// wrapper show up in that markup.
        /// </summary>
        public protocol.xml.schema.Topic SchemaTopic { get; }

        public bool IsDeleted => SchemaTopic.IsDeleted;

        public string Guid
        {
            get => SchemaTopic.Guid;
            set => SchemaTopic.Guid = value;
        }

        public string Title
        {
            get => SchemaTopic.Title;
            set => SchemaTopic.Title = value;
        }

        public string Description
        {
            get => SchemaTopic.Description;
            set => SchemaTopic.Description = value;
        }
        public string TopicType
        {
            get => SchemaTopic.TopicType;
            set => SchemaTopic.TopicType = value;
        }
        public string TopicStatus
        {
            get => SchemaTopic.TopicStatus;
            set => SchemaTopic.TopicStatus = value;
        }

        public DateTime CreationDate
        {
            get => SchemaTopic.CreationDate;
            set => SchemaTopic.CreationDate = value;
        }

        public string CreationAuthor
        {
            get => SchemaTopic.CreationAuthor;
            set => SchemaTopic.CreationAuthor = value;
        }

        public string AssignedTo
        {
            get => SchemaTopic.AssignedTo;
            set => SchemaTopic.AssignedTo = value;
        }

        public string Stage
        {
            get => SchemaTopic.Stage;
            set => SchemaTopic.Stage = value;
        }

        public string Priority
        {
            get => SchemaTopic.Priority;
            set => SchemaTopic.Priority = value;
        }

        public DateTime DueDate
        {
            get => SchemaTopic.DueDate;
            set => SchemaTopic.DueDate = value;
        }

        /// <summary>
        /// This flag is kept apart from DueDate, and assigning DueDate does not change it. Set both
        /// when adding or removing a due date.
        /// </summary>
        public bool DueDateSpecified
        {
            get => SchemaTopic.DueDateSpecified;
            set => SchemaTopic.DueDateSpecified = value;
        }

        /// <summary>
        /// The schema's own array is returned and stored without copying, so editing an element of
        /// the returned array changes the topic. The same holds for Labels.
        /// </summary>
        public String[] ReferenceLink
        {
            get => SchemaTopic.ReferenceLink;
            set => SchemaTopic.ReferenceLink = value;
        }

        public string[] Labels
        {
            get => SchemaTopic.Labels; 
            set => SchemaTopic.Labels = value;
        }

        public DateTime ModifiedDate
        {
            get => SchemaTopic.ModifiedDate;
            set => SchemaTopic.ModifiedDate = value;
        }

        public string ModifiedAuthor
        {
            get => SchemaTopic.ModifiedAuthor;
            set => SchemaTopic.ModifiedAuthor = value;
        }

        /// <summary>
        /// As with DueDateSpecified, the ModifiedDate setter does not touch this flag.
        /// </summary>
        public bool ModifiedDateSpecified
        {
            get => SchemaTopic.ModifiedDateSpecified;
            set => SchemaTopic.ModifiedDateSpecified = value;
        }

        public IDocumentReferenceWrapper[] DocumentReference
        {
            get
            {
                if (SchemaTopic.DocumentReference == null)
                {
                    return new IDocumentReferenceWrapper[0];
                }

                // Every read builds a fresh array of new wrappers, so changing the returned array
                // does not alter the topic. A null schema array reads as empty.
                return SchemaTopic.DocumentReference.Select(d => new DocumentReferenceWrapper21(d)).ToArray();
            }
            set
            {
                List<TopicDocumentReference> docRef = new List<TopicDocumentReference>();

                // Each element must be a DocumentReferenceWrapper21, such as one from
                // WrapperFactory21.CreateDocumentReference. Any other implementation throws
                // InvalidCastException in this loop.
                foreach (DocumentReferenceWrapper21 reference in value)
                {
                    docRef.Add(reference.SchemaDocumentReference);
                }

                SchemaTopic.DocumentReference = docRef.ToArray();
            }
        }

        public int Index => SchemaTopic.Index;
    }
}
