// Stand-in for the CAD host's bridge API: a definition as a tree of items.
using System.Collections.Generic;

namespace weldavik.bridge.definition
{
	public class Node
	{
		private readonly Item m_item;
		private readonly List<Node> m_children = new List<Node>();

		public Node() : this(new Item("", "", ""))
		{
		}

		internal Node(Item item)
		{
			m_item = item;
		}

		public Item item() => m_item;

		public IEnumerable<Node> children() => m_children;

		public Node nodeAdd(string sId, string sName, string sDescription)
		{
			var node = new Node(new Item(sId, sName, sDescription));
			m_children.Add(node);
			return node;
		}

		/// <summary>The node below this one (or this one) whose item has the id, else null.</summary>
		internal Node nodeFind(string sId)
		{
			if (m_item.Id == sId)
				return this;
			foreach (Node child in m_children)
			{
				Node found = child.nodeFind(sId);
				if (found != null)
					return found;
			}
			return null;
		}

		internal bool boRemove(string sId)
		{
			if (m_children.RemoveAll(child => child.m_item.Id == sId) > 0)
				return true;
			foreach (Node child in m_children)
				if (child.boRemove(sId))
					return true;
			return false;
		}
	}
}
