// Stand-in for the CAD host's bridge API: the classifications, each a named set of source id -> classified id
// mappings per level, kept in memory.
using System.Collections.Generic;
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
	}
}
