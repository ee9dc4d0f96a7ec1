// Stand-in for the CAD host's bridge API: writing to one classification; locks taken are released on Dispose.
using System;
using weldavik.bridge.cache;

namespace weldavik.bridge.classification
{
	public class WriteAccess : IDisposable
	{
		private readonly Admin m_admin;
		private readonly string m_sClassification;

		internal WriteAccess(Admin admin, string sClassification)
		{
			m_admin = admin;
			m_sClassification = sClassification;
		}

		/// <summary>False while another write access holds this classification at that level.</summary>
		public bool boLock(Level level) => m_admin.m_locks.boLock(this, m_sClassification, level);

		/// <summary>Removes every mapping from the source id.</summary>
		public void vMappedToClassifiedRemove(string sSourceId, Level level)
		{
			m_admin.mappingsGet(m_sClassification, level).RemoveAll(m => m.Source == sSourceId);
		}

		/// <summary>Removes every mapping onto the classified id.</summary>
		public void vMappedToSourceRemove(string sClassifiedId, Level level)
		{
			m_admin.mappingsGet(m_sClassification, level).RemoveAll(m => m.Classified == sClassifiedId);
		}

		/// <summary>Maps the source id onto the classified id at that level; false while another write access holds it.</summary>
		public bool boAddMapping(string sSourceId, string sClassifiedId, Level level)
		{
			if (!boLock(level))
				return false;
			var mappings = m_admin.ownMappingsWrite(m_sClassification, level);
			if (!mappings.Contains((sSourceId, sClassifiedId)))
				mappings.Add((sSourceId, sClassifiedId));
			return true;
		}

		public void vMappingRemove(string sSourceId, string sClassifiedId, Level level)
		{
			if (boLock(level))
				m_admin.ownMappingsWrite(m_sClassification, level).Remove((sSourceId, sClassifiedId));
		}

		public void Dispose() => m_admin.m_locks.vReleaseAll(this);
	}
}
