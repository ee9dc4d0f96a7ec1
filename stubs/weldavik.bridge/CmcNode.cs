// Stand-in for the CAD host's bridge API: a node of the host's model tree, as the host hands it to a plug-in.
using System.Collections.Generic;

namespace weldavik.bridge.cmc
{
	/// <summary>
	/// One node: its id, its name and the nodes below it.
	/// </summary>
	public class Node
	{
		private readonly string m_id;
		private readonly string m_name;
		private readonly List<Node> m_children = new List<Node>();

		public Node(string id, string name)
		{
			m_id = id;
			m_name = name;
		}

		public string id() => m_id;
		public string name() => m_name;
		public List<Node> children() => m_children;
	}
}
