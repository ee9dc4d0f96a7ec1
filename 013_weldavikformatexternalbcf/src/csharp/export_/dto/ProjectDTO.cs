/*
 * Project data for export. The constructor sets identifier, name and source, and Topics stays null
 * until it is assigned.
 */
using System.Collections.Generic;

namespace weldavik.format.external.bcf.csharp.export_.dto
{
	public class ProjectDTO
	{
		public ProjectDTO(string id, string name, string source)
		{
			Id = id;
			Name = name;
			Source = source;
		}

		public string Id { get; set; }
		public string Name { get; set; }
		public string Source { get; set; }
		public IList<TopicDTO> Topics { get; set; }
	}
}
