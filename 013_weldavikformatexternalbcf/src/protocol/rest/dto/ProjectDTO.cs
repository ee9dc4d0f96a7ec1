/*
 * Describes a BCF project by id, name, source and available actions, plus its topics once they are
 * assigned.
 */
using System.Collections.Generic;

namespace weldavik.format.external.bcf.protocol.rest.dto
{
    public class ProjectDTO : AbstractBcfDTO
    {
        private IList<ProjectActionDTO> actions;

        public ProjectDTO(string bcfVersion, string id, string name, IList<ProjectActionDTO> actions, string source)
            : base( bcfVersion )
        {
            Id = id;
            Name = name;
            this.actions = actions;
            Source = source;
        }

        public string Id { get; set; }
        
        public string Name { get; set; }

        /// <summary>
        /// Read-only view of the list passed to the constructor. The list is stored, not copied, so
        /// later changes the caller makes to it show here.
        /// </summary>
        public IList<ProjectActionDTO> Actions {
            get {
                return actions;
            }
        }

        public string Source { get; set; }
        
        public IList<TopicDTO> Topics { get; set; }
    }
}
