/*
 * Base for classes that hold several version-specific implementations and pick one for a version
 * string. GetVersionSpecific matches on the major version number and, when no entry matches,
 * returns the entry flagged IsDefault.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace weldavik.format.external.bcf.bcfVersionHandling
{
	public abstract class VersionSpecificSelector
	{
		protected VersionSpecificSelector(List<IVersionSpecific> versionSpecific)
		{
			m_versionSpecific = versionSpecific;
		}

		protected IVersionSpecific GetVersionSpecific(string bcfVersion)
		{
			var actualMajorVersion = GetMajorVersion(bcfVersion);

			// FirstOrDefault takes the first match in list order; new Version throws on an entry
			// whose Version string cannot be parsed.
			var versionSpecific = m_versionSpecific.FirstOrDefault(p => new Version(p.Version).Major == actualMajorVersion);

			if (versionSpecific != null)
			{
				return versionSpecific;
			}

			versionSpecific = m_versionSpecific.FirstOrDefault(p => p.IsDefault);

			if (versionSpecific == null)
			{
				// Thrown when there is neither a major-version match nor a default entry, which
				// includes an empty list.
				throw new NullReferenceException("No class for version " + bcfVersion + " found.");
			}

			return versionSpecific;
		}

		/// <summary>
		/// Unparseable input and major 1 both become 2: "1.0", null and a bare "3" (System.Version
		/// needs at least major.minor) select a 2.x entry, while "3.0" gives 3.
		/// </summary>
		private static int GetMajorVersion(string bcfVersion)
		{
			var parsedVersion = 2;
			if (System.Version.TryParse(bcfVersion, out var version) && version.Major != 1)
			{
				parsedVersion = version.Major;
			}

			return parsedVersion;
		}

		protected List<IVersionSpecific> m_versionSpecific;
	}
}
