/*
 * Translates interface text by treating each control's current Text as a resource key and
 * replacing it where the resource manager has a non-empty string for it. vPopulateFormTexts walks
 * the control tree depth first, also translating context menu items and grid column headers. All
 * members except the sGetString overloads need the constructor that takes a ResourceManager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using System.ComponentModel;
using ClrLib.System_wrappers;

namespace ClrLib
{
    [Serializable]
    public class WeldavikResourceManager : IWeldavikResourceManager
    {
        private ResourceManager m_resourceManager;
        private List<IComponent> m_updateItems = new List<IComponent>();
        /// <summary>
        /// Controls of exactly these types are skipped, together with everything inside them.
        /// </summary>
        private List<Type> m_controlsSupportNoText = new List<Type>()
        {typeof(WebBrowser)};

        public WeldavikResourceManager() { }

        public WeldavikResourceManager(ResourceManager resourceManager)
        {
            m_resourceManager = resourceManager;
        }
        /// <summary>
        /// Method to get string from resourcemanager
        /// </summary>
        /// <param name="sKey">key string</param>
        /// <returns></returns>
        public string sGetString(String sKey)
        {
            if (m_resourceManager != null)
            {
                // Lookup failures come back as empty text, and the two characters backslash and n
                // in a resource become a real line break.
                String sText = getStringFromResourceManager_safe(sKey);
                return sText != null ? sText.Replace(@"\n", Environment.NewLine) : "" ;
            }
            return "";
        }

        public string sGetString(string key, string arg)
        {
            if (m_resourceManager != null)
            {
                // Unlike the other overload, this one lets a lookup exception propagate. Every
                // "%s" is replaced, so "%s of %s" with "3" gives "3 of 3".
                String sText = m_resourceManager.GetString(key);
                return sText != null ? sText.Replace("%s", arg) : "";
            }
            return "";
        }

        public UnmanagedMemoryStream GetStream(string sName)
        {
            return m_resourceManager.GetStream(sName);
        }

        public void vPopulateFormTexts(Control control)
        {
            // Clearing starts a new pass, so a context menu shared by several controls is
            // translated once per pass.
            m_updateItems.Clear();

            String result = m_resourceManager.GetString(control.Text);
            if (result != null)
                if(result.Length != 0)
                    control.Text = result;

            vRecPop(control.Controls);
        }


        public void vRecPopContextMenuStrip(ContextMenuStrip cms)
        {
            // Only the strip's direct items are visited, not nested drop-down items, and the null
            // check keeps null from reaching GetString.
            if (!m_updateItems.Contains(cms))
            {
                m_updateItems.Add(cms);
                foreach (ToolStripItem t in cms.Items)
                {
                    if (t.Text != null)
                    {
                        String result = m_resourceManager.GetString(t.Text);
                        if (result != null)
                            if (result.Length != 0)
                                t.Text = result;
                    }
                }
            }
        }

        private void vRecPop(Control.ControlCollection controlCollection)
        {
            // Each control is handled in this order: its context menu, then its grid headers, then
            // its own text, then its children.
            foreach (Control c in controlCollection)
            {
              if (m_controlsSupportNoText.Contains(c.GetType()))
                    continue;
              if (c.ContextMenuStrip != null)
                {
                    this.vRecPopContextMenuStrip(c.ContextMenuStrip);
                }

              // An exact type test, so classes derived from DataGridView get their text translated
              // but not their column headers.
              if (c.GetType() == typeof(DataGridView))
                    this.vRecPopDGV(c);
                
              String result = m_resourceManager.GetString(c.Text);
              if (result != null)
                  if (result.Length != 0)
                      c.Text = result;

              if( c.Controls.Count > 0 )
                   this.vRecPop( c.Controls );
            }
        }

        private void vRecPopDGV(Control ctrl)
        {
            foreach (DataGridViewColumn c in ((DataGridView)ctrl).Columns)
            {
                String result = m_resourceManager.GetString(c.HeaderText);
                if (result != null)
                {
                    c.HeaderText = result;
                }
            }
        }

        private string getStringFromResourceManager_safe(string key)
        {
            try
            {
                return m_resourceManager.GetString(key);
            }
            catch (Exception)
            {
                return String.Empty;
            }
        }
    }
}
