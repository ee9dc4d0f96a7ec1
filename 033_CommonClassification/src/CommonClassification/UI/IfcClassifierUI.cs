/*
 * Provides a classifier dialog built on ClassifierUi. Its two button handlers link or unlink the
 * entry selected in the source tree with the entry selected in the classification tree. They do
 * this through the inherited classification writer, always at installation level. The class adds
 * no controls of its own, and its explicit IClassifierUI.Show passes the owner on to the form's
 * Show.
 */
using CommonClassification.Entities;
using CommonClassification.Util;
using Definition.Entities;
using weldavik.bridge.cache;
using weldavik.bridge.classification;
using weldavik.bridge.cmc;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using XmlClr;
using Level = weldavik.bridge.cache.Level;

namespace CommonClassification.UI
{
    public class IfcClassifierUI : ClassifierUi, IIfcClassifierUI, IClassifierUI
    {
        public IfcClassifierUI(weldavik.bridge.ILocalization localization, string sSysClassificationPath, weldavik.bridge.classification.Admin classificationAdmin, DefinitionDispatcher definitionDispatcher) : base(localization, classificationAdmin, definitionDispatcher)
        {
            InitializeComponent();
        }

        private void vClassifierUI_Load(object sender, EventArgs e)
        {
        }

        private void vBnMapSelected_Click(object sender, EventArgs e)
        {
            EntriesTypeEntry source = m_tvSource.getSelectedEntry();
            EntriesTypeEntry classification = m_tvClassification.getSelectedEntry();
            // Nothing happens unless an entry is selected in both trees.
            if (source != null && classification != null)
            {
                m_classificationWriter.boAddMapping(source.Id, classification.Id, Level.LEVEL_INSTALLATION);
            }
        }

        private void vBnUnmapSelected_Click(object sender, EventArgs e)
        {
            EntriesTypeEntry source = m_tvSource.getSelectedEntry();
            EntriesTypeEntry classification = m_tvClassification.getSelectedEntry();
            if (source != null && classification != null)
            {
                // Removes the pair of selected ids at installation level, mirroring the map
                // handler.
                m_classificationWriter.vMappingRemove(source.Id, classification.Id, Level.LEVEL_INSTALLATION);
            }
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit Dispose call. The base form
            // then releases its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
        }
        #endregion

        /// <summary>
        /// Explicit implementation, so a call through IClassifierUI with an owner window reaches
        /// Form.Show(owner).
        /// </summary>
        void IClassifierUI.Show(IWin32Window owner)
        {
            this.Show(owner);
        }
    }
}
