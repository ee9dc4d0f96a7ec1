// Stand-in for the CAD host's bridge API: the classifications, each a named set of source id -> classified id
// mappings per level, kept in memory.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using weldavik.bridge.cache;

namespace weldavik.bridge.classification
{
	public class Admin
	{
		private readonly Dictionary<(string, Level), List<(string Source, string Classified)>> m_mappings =
			new Dictionary<(string, Level), List<(string Source, string Classified)>>();
		internal readonly Locks m_locks = new Locks();

		public WriteAccess writeAccessGet(string sClassification)
		{
			return new WriteAccess(this, sClassification);
		}

		/// <summary>The mappings of the classification at that level (the stored list itself).</summary>
		internal List<(string Source, string Classified)> mappingsGet(string sClassification, Level level)
		{
			if (!m_mappings.TryGetValue((sClassification, level), out var mappings))
				m_mappings[(sClassification, level)] = mappings = new List<(string Source, string Classified)>();
			return mappings;
		}

		/// <summary>
		/// The header of each classification mapping the host read, and the file levels that hold the
		/// mapping's own mappings. The mappings seen are those of the highest such level.
		/// </summary>
		private readonly Dictionary<string, Cache> m_headers = new Dictionary<string, Cache>();
		private readonly HashSet<(string, Level)> m_own = new HashSet<(string, Level)>();
		private static readonly Level[] s_fileLevels = { Level.LEVEL_COMPLETE, Level.LEVEL_INSTALLATION, Level.LEVEL_PRODUCT };

		/// <summary>The host's part: a classification mapping as its file at that level holds it.</summary>
		public void vClassificationLoad(string sClassification, Level level, Cache header, IEnumerable<(string Source, string Classified)> mappings)
		{
			m_headers[sClassification] = header;
			List<(string Source, string Classified)> own = mappingsGet(sClassification, level);
			own.Clear();
			own.AddRange(mappings);
			m_own.Add((sClassification, level));
		}

		/// <summary>The host's part: a copy of the mappings the classification holds at that level itself, else null.</summary>
		public List<(string Source, string Classified)> ownMappingsGet(string sClassification, Level level)
		{
			return m_own.Contains((sClassification, level)) ? mappingsGet(sClassification, level).ToList() : null;
		}

		public bool boHasClassification(string sClassification) => m_headers.ContainsKey(sClassification);

		public Cache classificationMappingGet(string sClassification) =>
			m_headers.TryGetValue(sClassification, out Cache header) ? header : null;

		public string sLayoutTypeGet(string sClassification) => classificationMappingGet(sClassification)?.m_sLayoutType;
		public string sSourceDefinitionGet(string sClassification) => classificationMappingGet(sClassification)?.m_sSourceDefinition;
		public string sClassifiedDefinitionGet(string sClassification) => classificationMappingGet(sClassification)?.m_sClassifiedDefinition;
		public string sSourceRoot(string sClassification) => classificationMappingGet(sClassification)?.m_sSourceRoot;
		public string sClassifiedRoot(string sClassification) => classificationMappingGet(sClassification)?.m_sClassifiedRoot;

		/// <summary>The classified ids the source id is mapped to; empty when it is unmapped.</summary>
		public IEnumerable classifiedIdsGet(string sClassification, string sSourceId) =>
			visibleGet(sClassification).Where(m => m.Source == sSourceId).Select(m => m.Classified).ToList();

		/// <summary>The source ids mapped to the classified id; empty when none is.</summary>
		public IEnumerable sourceIdsGet(string sClassification, string sClassifiedId) =>
			visibleGet(sClassification).Where(m => m.Classified == sClassifiedId).Select(m => m.Source).ToList();

		private List<(string Source, string Classified)> visibleGet(string sClassification)
		{
			foreach (Level level in s_fileLevels)
				if (m_own.Contains((sClassification, level)))
					return mappingsGet(sClassification, level);
			return new List<(string Source, string Classified)>();
		}

		/// <summary>The mappings to write at the level; a level without its own starts from those seen.</summary>
		internal List<(string Source, string Classified)> ownMappingsWrite(string sClassification, Level level)
		{
			if (s_fileLevels.Contains(level) && !m_own.Contains((sClassification, level)))
			{
				List<(string Source, string Classified)> seen = visibleGet(sClassification).ToList();
				m_own.Add((sClassification, level));
				mappingsGet(sClassification, level).AddRange(seen);
			}
			return mappingsGet(sClassification, level);
		}
	}
}
