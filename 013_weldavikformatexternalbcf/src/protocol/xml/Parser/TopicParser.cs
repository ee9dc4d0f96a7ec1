/*
 * Maps BCF topics both ways between TopicDTO and the schema topic wrapper, and recognises files
 * that belong to a topic folder. Writing goes from DTOs through ParseTopicDTO to wrappers made by
 * the injected factory; reading goes from wrappers through ParseSchemaTopic to DTOs. Optional
 * dates use a Specified flag on the way out and the default DateTime as a marker for absence on
 * the way in. IsBcfRelatedFile loads the folder's markup.bcf to match viewpoint file names.
 */
using weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper;
using weldavik.format.external.bcf.protocol.xml.dto;
using weldavik.format.external.bcf.protocol.xml.interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;


namespace weldavik.format.external.bcf.protocol.xml.Parser
{
    public class TopicParser : ITopicParser
    {
        private readonly ISchemaWrapperFactory m_schemaWrapperFactory;

        public TopicParser(ISchemaWrapperFactory schemaWrapperFactory)
        {
            m_schemaWrapperFactory = schemaWrapperFactory;
        }



        public IList<ITopicWrapper> ParseManyTopicDTOs(IList<TopicDTO> topicDTOs)
        {
            if (topicDTOs == null)
            {
                return new List<ITopicWrapper>();
            }

            // A null list gives an empty list; each element is converted in order with no
            // filtering of deleted topics.
            return topicDTOs.Select(topic => ParseTopicDTO(topic)).ToList();
        }

        public ITopicWrapper ParseTopicDTO(TopicDTO topicDTO)
        {
            // The deleted flag goes to the factory, which decides the wrapper to create; the
            // fields are then copied one by one.
            var schemaTopic = m_schemaWrapperFactory.CreateTopic(topicDTO.IsDeleted);
            schemaTopic.Guid = topicDTO.Id;
            schemaTopic.Title = topicDTO.Title;
            schemaTopic.Description = topicDTO.Description;
            schemaTopic.TopicType = topicDTO.Type;
            schemaTopic.TopicStatus = topicDTO.Status;
            schemaTopic.CreationDate = topicDTO.CreationDate;
            schemaTopic.CreationAuthor = topicDTO.CreationAuthor;
            schemaTopic.AssignedTo = topicDTO.AssignedTo;
            schemaTopic.Stage = topicDTO.Stage;
            schemaTopic.Priority = topicDTO.Priority;
            // DueDateSpecified is set only alongside DueDate, so a topic without a due date leaves
            // the flag at its default.
            if (topicDTO.DueDate.HasValue)
            {
                schemaTopic.DueDate = topicDTO.DueDate.Value;
                schemaTopic.DueDateSpecified = true;
            }
            if (topicDTO.ReferenceLinks != null)
            {
                // Reference links and labels are copied into new arrays; null lists leave the
                // wrapper's values as the factory made them.
                schemaTopic.ReferenceLink = topicDTO.ReferenceLinks.ToArray();
            }
            if (topicDTO.Labels != null)
            {
                schemaTopic.Labels = topicDTO.Labels.ToArray();
            }
            // Modified date and author are written together or not at all, per
            // NeedToSetModifiedProperties.
            if (NeedToSetModifiedProperties(topicDTO))
            {
                schemaTopic.ModifiedDate = topicDTO.ModifiedDate.Value;
                schemaTopic.ModifiedAuthor = topicDTO.ModifiedAuthor;
                schemaTopic.ModifiedDateSpecified = true;
            }
            return schemaTopic;
        }

        public TopicDTO ParseSchemaTopic(ITopicWrapper schemaTopic)
        {
            var referenceLinks = schemaTopic.ReferenceLink != null ?schemaTopic.ReferenceLink.ToList() :new List<string>();
            var labels = schemaTopic.Labels != null ? schemaTopic.Labels.ToList() : new List<string>();
            var creationDate = schemaTopic.CreationDate;
            // A default DateTime on the wrapper is taken to mean the element was absent, so both
            // dates become null rather than 0001-01-01.
            DateTime? modifiedDate = (schemaTopic.ModifiedDate == default(System.DateTime))
                                         ? (DateTime?)null
                                         : schemaTopic.ModifiedDate;
            DateTime? dueDate = (schemaTopic.DueDate == default(System.DateTime))
                              ? (DateTime?)null
                              : schemaTopic.DueDate;
            // The Guid is lower-cased, so topic ids from files compare equal regardless of the
            // case they were written in.
            return new TopicDTO
            {
                  Id = schemaTopic.Guid.ToLower(),
                  Title = schemaTopic.Title,
                  Description = schemaTopic.Description,
                  Type = schemaTopic.TopicType,
                  Status = schemaTopic.TopicStatus,
                  CreationDate = creationDate,
                  CreationAuthor = schemaTopic.CreationAuthor,
                  AssignedTo = schemaTopic.AssignedTo,
                  Stage = schemaTopic.Stage,
                  Labels = labels,
                  ReferenceLinks = referenceLinks,
                  Priority = schemaTopic.Priority,
                  ModifiedDate = modifiedDate,
                  ModifiedAuthor = schemaTopic.ModifiedAuthor,
                  DueDate = dueDate,
            };
        }

        /// <summary>
        /// All three conditions must hold. Example: CreationDate 10:00 and ModifiedDate 10:00 with
        /// an author gives false, so an unchanged topic is written without modified fields; a null
        /// author also gives false.
        /// </summary>
        private bool NeedToSetModifiedProperties(TopicDTO topicDTO)
        {
            return topicDTO.ModifiedDate.HasValue && topicDTO.ModifiedAuthor != null && topicDTO.CreationDate != topicDTO.ModifiedDate.Value;
        }

        /// <summary>
        /// markup.bcf itself always matches by name. Otherwise the folder's markup.bcf is loaded
        /// and the file matches if its name equals the file-name part of any viewpoint's
        /// ViewPointPath.
        /// </summary>
        public bool IsBcfRelatedFile(string topicRootDirectory, string fullQualifiedFileName)
        {
            var name = new FileInfo(fullQualifiedFileName).Name;
            if (name.Equals("markup.bcf"))
            {
                return true;
            }
            // Any failure while loading or reading markup.bcf is swallowed and leads to the false
            // at the end.
            try
            {
                IMarkupWrapper markupSchema = m_schemaWrapperFactory.CreateMarkup(Path.Combine(topicRootDirectory, "markup.bcf"));

                // A markup.bcf that exists but cannot be loaded into a wrapper still makes every
                // file in the folder count as related.
                if (markupSchema == null && File.Exists(Path.Combine(topicRootDirectory, "markup.bcf")))
                {
                    return true;
                }
                else if (markupSchema.ViewPoints == null)
                {
                    return false;
                }

                foreach (var viewPoint in markupSchema.ViewPoints)
                {
                    // Comparison is by file name only, case-sensitive; blank ViewPointPath entries
                    // are skipped.
                    if (!string.IsNullOrWhiteSpace(viewPoint.ViewPointPath) && name.Equals(new FileInfo(viewPoint.ViewPointPath).Name))
                    {
                        return true;
                    }
                }
            }
            catch
            {
                //If we can not open markup.bcf we are sure (at the moment at least) that markup.bcf is not the one passed to the method even it could exists.
            }
            return false;
        }
    }
}
