/*
 * Exposes a v30 topic through ITopicWrapper, mostly by forwarding each property to the same-named
 * field of SchemaTopic, so changes go straight into the serialized object. IsDeleted and Index are
 * read-only here: IsDeleted is fixed when a new topic is created, and Index only ever comes from
 * the schema. Document references are the one member that converts, wrapping each schema reference
 * on read and unwrapping on write. MarkupWrapper30 can hold this same SchemaTopic, so edits made
 * here show up in its markup.
 */
using System;
using System.Linq;

namespace weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper.v30
{
    using v30 = weldavik.format.external.bcf.protocol.xml.schema.v30;

    public class TopicWrapper30 : ITopicWrapper
    {
        /// <summary>
        /// Builds an otherwise empty topic; Guid, Title and the other fields stay at their defaults
        /// until they are assigned.
        /// </summary>
        public TopicWrapper30(bool isDeleted)
        {
            SchemaTopic = new v30.Topic() { IsDeleted = isDeleted };
        }

        public TopicWrapper30(v30.Topic topic)
        {
            // The guard lets all forwarding members skip null checks.
            SchemaTopic = topic ?? throw new ArgumentNullException(nameof(topic));
        }

        public v30.Topic SchemaTopic { get; }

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

        /// <summary>
        /// DateTime is a value type, so an unset creation date reads as DateTime's default value,
        /// not null.
        /// </summary>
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

        /// <summary>
        /// DueDate and DueDateSpecified are forwarded separately, and setting DueDate here leaves
        /// the flag alone, so callers set both.
        /// </summary>
        public DateTime DueDate
        {
            get => SchemaTopic.DueDate;
            set => SchemaTopic.DueDate = value;
        }

        public bool DueDateSpecified
        {
            get => SchemaTopic.DueDateSpecified;
            set => SchemaTopic.DueDateSpecified = value;
        }

        /// <summary>
        /// The singular name maps to the schema's ReferenceLinks array, which is passed through as
        /// given, with no copy or null check made here.
        /// </summary>
        public string[] ReferenceLink
        {
            get => SchemaTopic.ReferenceLinks;
            set => SchemaTopic.ReferenceLinks = value;
        }

        public string[] Labels
        {
            get => SchemaTopic.Labels;
            set => SchemaTopic.Labels = value;
        }

        /// <summary>
        /// ModifiedDate, ModifiedAuthor and ModifiedDateSpecified are independent setters, and none
        /// of them updates the others.
        /// </summary>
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

        public bool ModifiedDateSpecified
        {
            get => SchemaTopic.ModifiedDateSpecified;
            set => SchemaTopic.ModifiedDateSpecified = value;
        }

        public IDocumentReferenceWrapper[] DocumentReference
        {
            get
            {
                // A null schema array reads as an empty array, so callers can iterate without
                // checking.
                if (SchemaTopic.DocumentReferences == null)
                {
                    return new IDocumentReferenceWrapper[0];
                }

                // New wrappers are made on each read, so two reads give different wrapper objects
                // over the same references; compare by Guid.
                var documentReferences = SchemaTopic.DocumentReferences
                                                    .Select(d => (IDocumentReferenceWrapper)new DocumentReferenceWrapper30(d)).ToArray();
                return documentReferences;
            }
            set
            {
                // value must be non-null, and each element must be a DocumentReferenceWrapper30 or
                // the cast throws. The result replaces the whole array, so to add one, read the
                // current references, append one from the factory and assign the full list back.
                var documentReferences = new System.Collections.Generic.List<v30.DocumentReference>();
                foreach (var item in value)
                {
                    documentReferences.Add(((DocumentReferenceWrapper30)item).SchemaDocumentReference);
                }
                SchemaTopic.DocumentReferences = documentReferences.ToArray();
            }
        }

        /// <summary>
        /// Read-only here; its value comes only from the schema object.
        /// </summary>
        public int Index => SchemaTopic.Index;
    }
}
