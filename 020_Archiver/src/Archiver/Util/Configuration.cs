using System.IO;

namespace Archiver.Util {
	/// <summary>
	/// The archiver's settings for this process.
	/// </summary>
	public class Configuration {
		public static Configuration Instance { get; } = new Configuration();

		private string m_sPathToGitExe;

		/// <summary>
		/// The git executable the revisions are made with; setting a path where no file is throws.
		/// </summary>
		public string PATH_TO_GIT_EXE {
			get { return m_sPathToGitExe; }
			set {
				if (!File.Exists(value))
					throw new FileNotFoundException("git not found.", value);
				m_sPathToGitExe = value;
			}
		}
	}
}
