// Stand-in for the CAD host's bridge API: the definitions (named item trees), kept in memory.
using System.Collections.Generic;
using weldavik.bridge.cache;

namespace weldavik.bridge.definition
{
	public class Admin
	{
		private readonly Dictionary<string, Node> m_definitions = new Dictionary<string, Node>();
		internal readonly Locks m_locks = new Locks();

		/// <summary>Stores the tree under the id of its top item, replacing a definition of that id.</summary>
		public void vDefinitionCreate(Node definition, Level level)
		{
			m_definitions[definition.item().Id] = definition;
		}

		/// <summary>A copy of the item with the id in the named definition, else null; changes go through a WriteAccess.</summary>
		public Item itemGet(string sDefinition, string sId)
		{
			if (!m_definitions.TryGetValue(sDefinition, out Node definition))
				return null;
			Item item = definition.nodeFind(sId)?.item();
			return item == null ? null : new Item(item.Id, item.Name, item.Description);
		}

		public WriteAccess writeAccessGet(string sDefinition)
		{
			return new WriteAccess(this, sDefinition);
		}

		/// <summary>The named definition; an empty one is made when there is none.</summary>
		internal Node definitionGet(string sDefinition)
		{
			if (!m_definitions.TryGetValue(sDefinition, out Node definition))
				m_definitions[sDefinition] = definition = new Node(new Item(sDefinition, sDefinition, ""));
			return definition;
		}
	}
}
