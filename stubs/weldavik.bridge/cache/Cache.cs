// Stand-in for the CAD host's bridge API: the cached header of one classification mapping.
namespace weldavik.bridge.cache
{
	/// <summary>
	/// What the host read from a mapping's file besides its mappings: the source and classified definitions,
	/// the layout of the source, the two roots and the classification filter.
	/// </summary>
	public class Cache
	{
		internal readonly string m_sSourceDefinition;
		internal readonly string m_sClassifiedDefinition;
		internal readonly string m_sLayoutType;
		internal readonly string m_sSourceRoot;
		internal readonly string m_sClassifiedRoot;
		private readonly string m_sClassificationFilter;

		public Cache(string sSourceDefinition, string sClassifiedDefinition, string sLayoutType, string sSourceRoot,
			string sClassifiedRoot, string sClassificationFilter)
		{
			m_sSourceDefinition = sSourceDefinition;
			m_sClassifiedDefinition = sClassifiedDefinition;
			m_sLayoutType = sLayoutType;
			m_sSourceRoot = sSourceRoot;
			m_sClassifiedRoot = sClassifiedRoot;
			m_sClassificationFilter = sClassificationFilter;
		}

		public string sClassificationFilter() => m_sClassificationFilter;
	}
}
