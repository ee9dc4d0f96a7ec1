using System;

namespace Archiver.Domain {
	/// <summary>
	/// One backup of the project: a commit of its repository.
	/// </summary>
	public class Revision {
		public Revision(string id, string name, string author, DateTime creationTime) {
			Id = id;
			Name = name;
			Author = author;
			CreationTime = creationTime;
		}

		/// <summary> The commit id. </summary>
		public string Id { get; }

		/// <summary> The backup's name and comment, as the commit message holds them. </summary>
		public string Name { get; }

		public string Author { get; }

		public DateTime CreationTime { get; }
	}
}
