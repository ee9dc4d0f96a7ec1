/*
 * Holds the value lists a project's extensions define for topic types, statuses, labels, snippet
 * types, priorities, user id types and stages.
 */
using System;
using System.Collections.Generic;

namespace weldavik.format.external.bcf.protocol.xml.dto
{
    public class ProjectExtensionsDTO
    {
        public IList<String> TopicTypes { get; set; }
        public IList<String> TopicStatuses { get; set; }
        public IList<String> TopicLabels { get; set; }
        public IList<String> SnippetTypes { get; set; }
        public IList<String> Priorities { get; set; }
        public IList<String> UserIdTypes { get; set;  }
        public IList<String> Stages { get; set; }
    }
}
