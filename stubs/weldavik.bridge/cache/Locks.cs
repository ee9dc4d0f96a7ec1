// Stand-in for the CAD host's bridge API: the write locks of the host's data cache, one owner per name and level.
using System.Collections.Generic;
using System.Linq;

namespace weldavik.bridge.cache
{
	internal class Locks
	{
		private readonly Dictionary<(string, object), object> m_owners = new Dictionary<(string, object), object>();

		/// <summary>True when the owner holds, or now takes, the lock on name and level.</summary>
		internal bool boLock(object owner, string sName, object level)
		{
			if (m_owners.TryGetValue((sName, level), out object holder))
				return holder == owner;
			m_owners[(sName, level)] = owner;
			return true;
		}

		internal void vReleaseAll(object owner)
		{
			foreach (var key in m_owners.Where(e => e.Value == owner).Select(e => e.Key).ToList())
				m_owners.Remove(key);
		}
	}
}
