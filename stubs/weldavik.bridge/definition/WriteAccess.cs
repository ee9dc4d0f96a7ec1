// Stand-in for the CAD host's bridge API: writing to one definition; locks taken are released on Dispose.
using System;

namespace weldavik.bridge.definition
{
	public class WriteAccess : IDisposable
	{
		private readonly Admin m_admin;
		private readonly string m_sDefinition;

		internal WriteAccess(Admin admin, string sDefinition)
		{
			m_admin = admin;
			m_sDefinition = sDefinition;
		}

		/// <summary>False while another write access holds this definition at that level.</summary>
		public bool boLock(Level level) => m_admin.m_locks.boLock(this, m_sDefinition, level);

		/// <summary>Updates the item of that id in the named definition, or adds it at the top.</summary>
		public void vItemSet(string sDefinition, Item item, Level level)
		{
			Node definition = m_admin.definitionGet(sDefinition);
			Node node = definition.nodeFind(item.Id);
			if (node == null)
				node = definition.nodeAdd(item.Id, item.Name, item.Description);
			node.item().Name = item.Name;
			node.item().Description = item.Description;
		}

		public void vItemRemove(string sId, Level level)
		{
			m_admin.definitionGet(m_sDefinition).boRemove(sId);
		}

		public void Dispose() => m_admin.m_locks.vReleaseAll(this);
	}
}
