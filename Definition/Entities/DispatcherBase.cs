/*
 * Holds, per id, the admins that were read or set for each level, and writes the set ones back.
 * vLoad reads the id's file from each level folder that has one. Get picks the admin of a level or
 * of the nearest lower one. vSet adds an admin and marks it for vSave, which writes it into its
 * level's folder.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Definition.Entities
{
    /// <summary>
    /// Keeps, per id, one admin for each level that holds the id. An admin is read through its
    /// (sId, sPath) constructor.
    /// </summary>
    public abstract class DispatcherBase<T> : IDispatcherBase where T : class, IAdmin<T>
    {
        private readonly string m_sSysPath;
        private readonly string m_sUserPath;
        private readonly string m_sProjectPath;
        private readonly string m_sSubFolder;
        /// <summary>
        /// Maps id to level to admin. A later vLoad or vSet at the same id and level replaces the
        /// admin held there.
        /// </summary>
        private readonly Dictionary<string, Dictionary<Level, T>> m_admins = new Dictionary<string, Dictionary<Level, T>>();
        /// <summary>
        /// Holds the admins that vSave writes, each with its level. Setting the same admin again
        /// only changes its level.
        /// </summary>
        private readonly Dictionary<T, Level> m_set = new Dictionary<T, Level>();

        protected DispatcherBase(string sSysPath, string sUserPath, string sProjectPath, string sSubFolder)
        {
            m_sSysPath = sSysPath;
            m_sUserPath = sUserPath;
            m_sProjectPath = sProjectPath;
            m_sSubFolder = sSubFolder;
        }

        protected virtual string sSubFolder()
        {
            return m_sSubFolder;
        }

        public string sPathGet(Level level)
        {
            // BASE, and any other value, maps to no root, so that level has no folder.
            string sRoot = level == Level.Product ? m_sSysPath : level == Level.Installation ? m_sUserPath : level == Level.Complete ? m_sProjectPath : null;
            return sRoot == null ? null : Path.Combine(sRoot, sSubFolder());
        }

        public void vLoad(string sId)
        {
            foreach (Level level in new[] { Level.Product, Level.Installation, Level.Complete })
            {
                string sPath = sPathGet(level);
                if (sPath != null && File.Exists(Path.Combine(sPath, sId + ".xml")))
                {
                    vPut(sId, (T)Activator.CreateInstance(typeof(T), sId, sPath), level);
                }
            }
        }

        /// <summary>
        /// The admin of the id at the level or, where that level has none, at the next lower one.
        /// </summary>
        public T Get(string sId, Level level)
        {
            Dictionary<Level, T> levels;
            if (sId == null || !m_admins.TryGetValue(sId, out levels))
                return null;
            // Walks down in enum order. With admins at BASE and Product, Get(id, Complete) skips
            // Complete and Installation and returns the Product one.
            for (Level current = level; current >= Level.BASE; current--)
            {
                T admin;
                if (levels.TryGetValue(current, out admin))
                    return admin;
            }
            return null;
        }

        public void vSet(T admin, Level level)
        {
            vPut(admin.sId, admin, level);
            m_set[admin] = level;
        }

        public void vSave()
        {
            foreach (KeyValuePair<T, Level> set in m_set)
            {
                // An admin without a path gets its level's folder. One set at BASE gets none and
                // is skipped.
                if (set.Key.sPath == null)
                    set.Key.sPath = sPathGet(set.Value);
                if (set.Key.sPath != null)
                    set.Key.vSave();
            }
        }

        private void vPut(string sId, T admin, Level level)
        {
            if (!m_admins.ContainsKey(sId))
                m_admins[sId] = new Dictionary<Level, T>();
            m_admins[sId][level] = admin;
        }
    }
}
