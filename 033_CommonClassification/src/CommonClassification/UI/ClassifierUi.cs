/*
 * A Windows Forms dialog for editing a mapping between the entries of a source definition and the
 * entries of a classification definition. After the three-argument constructor,
 * vSetClassificationMapper must run: it takes write access from the Admin, picks a two-tree or a
 * radio layout, and loads both definitions. In the two-tree layout, selecting a node in one tree
 * checks the nodes mapped to it in the other tree. A user's check or uncheck in either tree adds
 * or removes one mapping through the WriteAccess at m_outputLevel; in the radio layout each source
 * entry is a radio button and only the classification tree is edited. OK saves the classification
 * definition and the dispatcher, then either closes or, with a uiCallback set, applies and stays
 * open; closing releases the write access if its lock was taken.
 */
using ClrLib.Controls;
using CommonClassification.Entities;
using CommonClassification.Util;
using Definition.Entities;
using Definition.UI;
using weldavik.bridge;
using weldavik.bridge.cache;
using weldavik.bridge.classification;
using LocalizationClr;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using XmlClr;
using Level = weldavik.bridge.cache.Level;

namespace CommonClassification.UI
{
    public class ClassifierUi : Form, CommonClassification.UI.IClassifierUI
    {
        /// <summary>
        /// Only the three-argument constructor sets this; the Load handler and the name prompt both
        /// read it.
        /// </summary>
        private ILocalizationWrapper m_localization;
        protected DefinitionDispatcher m_definitionDispatcher;
        protected Admin m_classificationAdmin;
        /// <summary>
        /// Obtained in vSetClassificationMapper; every mapping add and remove goes through it, and
        /// FormClosing disposes it only when m_boOpenForEdit is true.
        /// </summary>
        protected WriteAccess m_classificationWriter;
        /// <summary>
        /// Last node selected in the source tree; kept so the next selection can restore its
        /// background and uncheck the classification ids mapped to it.
        /// </summary>
        private TreeNode m_selectedSourceNode;
        private TreeNode m_selectedClassificationNode;
        /// <summary>
        /// Layout type from the Admin; "radio", compared case-insensitively, selects the radio
        /// layout, and any other value or null selects the two-tree layout.
        /// </summary>
        private string m_sLayoutType;
        /// <summary>
        /// True only after boLock succeeded; reset on close so the writer is disposed once.
        /// </summary>
        private bool m_boOpenForEdit;
        /// <summary>
        /// Radio holding the current source entry in the radio layout; only vSetSourceDefinition
        /// and radio_CheckedChanged set it, so it stays null in the two-tree layout.
        /// </summary>
        private RadioButton m_currentRadio;
        /// <summary>
        /// Level passed to every boAddMapping and vMappingRemove call; REFERENCE until
        /// vSetClassificationMapper replaces it.
        /// </summary>
        private Level m_outputLevel;
        /// <summary>
        /// When non-empty, the id of the only source entry whose radio is enabled and preselected.
        /// </summary>
        private string m_sDefinitionToUpdate;
        private System.ComponentModel.IContainer components;
        private SplitContainer m_splitContainer;
        private Button m_bnOk;
        private Button m_bnCancel;
        private ContextMenuStrip m_contextMenuClassification;
        private ToolStripMenuItem addDefinitionToolStripMenuItem;
        private ToolStripMenuItem addItemToolStripMenuItem;
        private Button m_bnHelp;
        private ToolStripMenuItem editItemToolStripMenuItem;
        private ToolStripMenuItem openDefinitionToolStripMenuItem;
        private ToolStripMenuItem deleteItemToolStripMenuItem;
        private ContextMenuStrip m_contextMenuSource;
        private ToolStripMenuItem openSourceToolStripMenuItem;
        protected DefinitionTreeView m_tvSource;
        protected DefinitionTreeView m_tvClassification;
        private Button m_bnShowUnmapped;
        private SplitContainer m_splitContainer2;
        /// <summary>
        /// Mapping id for all Admin lookups; null turns off cross-checking between the trees and
        /// makes OK skip the dispatcher save. Drag-drop, opening, creating and editing a definition
        /// all replace it.
        /// </summary>
        public string m_sClassificationMappingName { get; set; }
        /// <summary>
        /// When set, OK applies without closing, the buttons read APPLY and CLOSE, and closing
        /// calls vPostStop.
        /// </summary>
        public CommonClassificationCallback uiCallback { get; set; }

        /// <summary>
        /// The AfterCheck handlers wired here act only on keyboard or mouse actions, so check
        /// changes made from code never write mappings.
        /// </summary>
        public ClassifierUi()
        {
            InitializeComponent();
            m_outputLevel = Level.REFERENCE; //this is output level
            m_boOpenForEdit = false;

            m_tvSource.AfterCheck += new TreeViewEventHandler(m_tvSource_AfterCheck);
            m_tvClassification.AfterCheck += new TreeViewEventHandler(m_tvClassification_AfterCheck);
            m_tvSource.AfterSelect += new TreeViewEventHandler(m_tvSource_AfterSelect);
            m_tvClassification.AfterSelect += new TreeViewEventHandler(m_tvClassification_AfterSelect);
            // Lets a dropped file reach m_tvSource_DragDrop.
            m_tvSource.AllowDrop = true;
            m_tvSource.DragDrop += new DragEventHandler(m_tvSource_DragDrop);
            m_tvSource.DragOver += new DragEventHandler(m_tvSource_DragOver);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ClassifierUi_FormClosing);
        }

        /// <summary>
        /// this() runs first, so the menu items and buttons exist before their texts are localized
        /// here.
        /// </summary>
        public ClassifierUi(ILocalization localization, Admin classificationAdmin, DefinitionDispatcher definitionDispatcher)
            : this()
        {
            m_classificationAdmin = classificationAdmin;
            m_definitionDispatcher = definitionDispatcher;

            m_localization = new ClassificationLocalization(localization);
            addDefinitionToolStripMenuItem.Text = m_localization.Localize("NEW_DEFINITION");
            openDefinitionToolStripMenuItem.Text = m_localization.Localize("OPEN_DEFINITION");
            addItemToolStripMenuItem.Text = m_localization.Localize("ADD_ITEM");
            deleteItemToolStripMenuItem.Text = m_localization.Localize("DELETE_ITEM");
            editItemToolStripMenuItem.Text = m_localization.Localize("EDIT_ITEM");
            openSourceToolStripMenuItem.Text = m_localization.Localize("OPEN_SOURCE");
            m_bnOk.Text = m_localization.Localize("OK");
            m_bnCancel.Text = m_localization.Localize("CANCEL");
            m_bnHelp.Text = m_localization.Localize("HELP");
            m_bnShowUnmapped.Text = m_localization.Localize("SHOW_UNMAPPED");
            this.Text = m_localization.Localize("CLASSIFIERUI");
            m_tvSource.SetLocalization(m_localization);
            m_tvClassification.SetLocalization(m_localization);
        }

        /// <summary>
        /// Load runs after the constructor, so with a callback these texts replace the OK and
        /// CANCEL labels set there.
        /// </summary>
        private void ClassifierUi_Load(object sender, EventArgs e)
        {
            if (uiCallback != null)
            {
                m_bnOk.Text = m_localization.Localize("APPLY");
                m_bnCancel.Text = m_localization.Localize("CLOSE");
            }
        }

        /// <summary>
        /// Order matters: the layout must be set before vSetSourceDefinition, which branches on it,
        /// and the mapping name before vSetClassificationDefinition, which reads it for the filter.
        /// level selects what is read, and outputLevel is used for the lock and, from the last line
        /// on, for every written mapping.
        /// </summary>
        public void vSetClassificationMapper(string sClassificationMappingId, string sClassificationFilterMappingId, Level level, Level outputLevel = Level.REFERENCE, string sDefinitionToUpdate = "")
        {
            m_classificationWriter = m_classificationAdmin.writeAccessGet(sClassificationMappingId);
            // A failed lock leaves m_boOpenForEdit false, which only means FormClosing will not
            // dispose the writer.
            if (m_classificationWriter.boLock(outputLevel))
            {
                m_boOpenForEdit = true;
            }

            this.vUpdateLayout(m_classificationAdmin.sLayoutTypeGet(sClassificationMappingId));
            m_sClassificationMappingName = sClassificationMappingId;
            m_sDefinitionToUpdate = sDefinitionToUpdate;

            this.vSetSourceDefinition(m_classificationAdmin.sSourceDefinitionGet(sClassificationMappingId), level);
            this.vSetClassificationDefinition(m_classificationAdmin.sClassifiedDefinitionGet(sClassificationMappingId),
                                          sClassificationFilterMappingId, level);
            m_outputLevel = outputLevel;
        }

        /// <summary>
        /// Shows an already loaded definition in the source tree with no filter, without looking at
        /// the layout type.
        /// </summary>
        public void vSetSourceDefinition(DefinitionAdmin sourceDefinition)
        {
            m_tvSource.vSetDefinition(sourceDefinition, null);
        }

        /// <summary>
        /// Undoes the previous node's effect on the classification tree, then applies the new
        /// one's. For example, if A maps to {X, Y} and B maps to {Y, Z}, selecting B after A
        /// unchecks X and Y and then checks Y and Z, so the shared Y ends up checked.
        /// </summary>
        private void m_tvSource_AfterSelect(object sender, TreeViewEventArgs e)
        {
            m_tvSource.vUncheckAllItems();

            // Reselecting the same node keeps its highlight.
            if (m_selectedSourceNode != null && m_selectedSourceNode != e.Node)
            {
                m_selectedSourceNode.BackColor = m_tvSource.BackColor;
            }

            e.Node.BackColor = Color.LightBlue;
            // Nodes whose Tag is not an EntriesTypeEntry carry no mappings and are skipped.
            if (m_sClassificationMappingName != null && m_classificationAdmin.boHasClassification(m_sClassificationMappingName) && m_selectedSourceNode != null && m_selectedSourceNode.Tag is EntriesTypeEntry)
            {
                EntriesTypeEntry selectedSourceEntry = (EntriesTypeEntry)m_selectedSourceNode.Tag;

                IEnumerable enIds = m_classificationAdmin.classifiedIdsGet(m_sClassificationMappingName, selectedSourceEntry.Id);
                foreach (string sEntryId in enIds)
                {
                    m_tvClassification.vSetChecked(sEntryId, false);
                }
            }

            // Must sit between the two blocks: the first works on the old selection, the second on
            // the new one.
            m_selectedSourceNode = e.Node;

            if (m_sClassificationMappingName != null && m_classificationAdmin.boHasClassification(m_sClassificationMappingName) && m_selectedSourceNode != null && m_selectedSourceNode.Tag is EntriesTypeEntry)
            {
                EntriesTypeEntry tag = (EntriesTypeEntry)m_selectedSourceNode.Tag;
                IEnumerable enIds = m_classificationAdmin.classifiedIdsGet(m_sClassificationMappingName, tag.Id);

                foreach (string sEntryId in enIds)
                {
                    m_tvClassification.vSetChecked(sEntryId, true);
                }
            }
        }

        /// <summary>
        /// Mirror of the source handler, skipped entirely in the radio layout, where the
        /// classification checks show the current radio's mappings and selection must not clear
        /// them.
        /// </summary>
        private void m_tvClassification_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (m_sLayoutType == null || m_sLayoutType.ToLower() != "radio")
            {
                m_tvClassification.vUncheckAllItems();

                if (m_selectedClassificationNode != null && m_selectedClassificationNode != e.Node)
                {
                    m_selectedClassificationNode.BackColor = m_tvClassification.BackColor;
                }

                e.Node.BackColor = Color.LightBlue;
                if (m_sClassificationMappingName != null && m_classificationAdmin.boHasClassification(m_sClassificationMappingName) && m_selectedClassificationNode != null && m_selectedClassificationNode.Tag is EntriesTypeEntry)
                {
                    EntriesTypeEntry selectedClassificationEntry = (EntriesTypeEntry)m_selectedClassificationNode.Tag;

                    IEnumerable enIds = m_classificationAdmin.sourceIdsGet(m_sClassificationMappingName, selectedClassificationEntry.Id);
                    foreach (string sEntryId in enIds)
                    {
                        m_tvSource.vSetChecked(sEntryId, false);
                    }
                }

                m_selectedClassificationNode = e.Node;

                if (m_sClassificationMappingName != null && m_classificationAdmin.boHasClassification(m_sClassificationMappingName) && m_selectedClassificationNode != null && m_selectedClassificationNode.Tag is EntriesTypeEntry)
                {
                    EntriesTypeEntry selectedEntry = (EntriesTypeEntry)m_selectedClassificationNode.Tag;
                    IEnumerable enIds = m_classificationAdmin.sourceIdsGet(m_sClassificationMappingName, selectedEntry.Id);

                    foreach (string sEntryId in enIds)
                    {
                        m_tvSource.vSetChecked(sEntryId, true);
                    }
                }
            }
        }

        /// <summary>
        /// AfterCheck fires after the state changed, so e.Node.Checked already holds the user's new
        /// value.
        /// </summary>
        private void m_tvClassification_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (e.Action == TreeViewAction.ByKeyboard || e.Action == TreeViewAction.ByMouse)
            {
                // With neither a selected source entry nor a current radio there is no source to
                // map, so the check is reverted; this assignment comes from code, so the handler
                // ignores the event it raises.
                if (m_tvSource.getSelectedEntry() == null && m_currentRadio == null)
                {
                    e.Node.Checked = false;
                    return;
                }

                // In the radio layout the source side of the mapping is the entry on the current
                // radio, not the source tree's selection.
                if (m_sLayoutType != null && m_sLayoutType.ToLower() == "radio")
                {
                    EntriesTypeEntry srcEntry = m_currentRadio.Tag as EntriesTypeEntry;
                    if (srcEntry != null)
                    {
                        EntriesTypeEntry classEntry = e.Node.Tag as EntriesTypeEntry;
                        if (classEntry != null)
                        {
                            if (e.Node.Checked)
                            {
                                m_classificationWriter.boAddMapping(srcEntry.Id, classEntry.Id, m_outputLevel);
                            }
                            else
                            {
                                m_classificationWriter.vMappingRemove(srcEntry.Id, classEntry.Id, m_outputLevel);
                            }
                        }
                    }
                }
                else if (e.Node.Tag is EntriesTypeEntry)
                {
                    // In the two-tree layout the source side is the source tree's selected entry.
                    EntriesTypeEntry srcEntry = m_tvSource.getSelectedEntry();
                    EntriesTypeEntry classEntry = (EntriesTypeEntry)e.Node.Tag;

                    if (srcEntry != null)
                    {
                        if (e.Node.Checked)
                        {
                            m_classificationWriter.boAddMapping(srcEntry.Id, classEntry.Id, m_outputLevel);
                        }
                        else
                        {
                            m_classificationWriter.vMappingRemove(srcEntry.Id, classEntry.Id, m_outputLevel);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of the classification handler with the roles swapped: the checked node is the
        /// source and the classification tree's selection is the target.
        /// </summary>
        private void m_tvSource_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (e.Action == TreeViewAction.ByKeyboard || e.Action == TreeViewAction.ByMouse)
            {
                // No classification entry selected means nothing to map, so the user's check is
                // undone.
                if (m_tvClassification.getSelectedEntry() == null)
                {
                    e.Node.Checked = false;
                    return;
                }
                if (e.Node.Tag is EntriesTypeEntry)
                {
                    EntriesTypeEntry srcEntry = (EntriesTypeEntry)e.Node.Tag;
                    EntriesTypeEntry classEntry = m_tvClassification.getSelectedEntry();

                    if (classEntry != null)
                    {
                        if (e.Node.Checked)
                        {
                            m_classificationWriter.boAddMapping(srcEntry.Id, classEntry.Id, m_outputLevel);
                        }
                        else
                        {
                            m_classificationWriter.vMappingRemove(srcEntry.Id, classEntry.Id, m_outputLevel);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// CheckedChanged fires on both the radio losing and the radio gaining the check; only the
        /// gaining one clears the classification checks and checks the new entry's mappings.
        /// </summary>
        private void radio_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton radio = sender as RadioButton;
            if (radio.Checked)
            {
                m_tvClassification.vUncheckAllItems();
                this.vUpdateStatusFromRadio(radio);
                m_currentRadio = radio;
            }
        }

        /// <summary>
        /// Only checks ids and never unchecks them, so the caller must clear the classification
        /// tree first, as radio_CheckedChanged does.
        /// </summary>
        private void vUpdateStatusFromRadio(RadioButton radio)
        {
            if (radio != null && radio.Tag is EntriesTypeEntry && m_sClassificationMappingName != null && m_classificationAdmin.boHasClassification(m_sClassificationMappingName))
            {
                EntriesTypeEntry srcEntry = (EntriesTypeEntry)radio.Tag;

                IEnumerable enIds = m_classificationAdmin.classifiedIdsGet(m_sClassificationMappingName, srcEntry.Id);

                foreach (string sEntryId in enIds)
                {
                    m_tvClassification.vSetChecked(sEntryId, true);
                }
            }
        }

        /// <summary>
        /// Accepts any dragged data as a link; the drop handler decides what is used.
        /// </summary>
        private void m_tvSource_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
        {
            e.Effect = DragDropEffects.Link;
        }

        /// <summary>
        /// Acts on exactly one dropped file whose extension is ".exp", compared case-sensitively.
        /// If no classification is named after the file, a mapping XML with that name is written
        /// into the classification definition's folder; for example, dropping Foo.exp with no "Foo"
        /// classification writes Foo.xml with Id and SourceId "Foo". The mapping name then switches
        /// to the file name either way, and neither tree is reloaded here.
        /// </summary>
        private void m_tvSource_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            string[] droppedFiles = e.Data.GetData(DataFormats.FileDrop) as string[];

            if (droppedFiles != null && droppedFiles.Length == 1)
            {
                string file = droppedFiles[0];

                if (Path.GetExtension(file) == ".exp")
                {
                    string expName = Path.GetFileNameWithoutExtension(file);
                    if (!m_classificationAdmin.boHasClassification(expName))
                    {
                        string sPath = Path.Combine(m_tvClassification.m_definition.m_sDefinitionPath, expName + ".xml");
                        ClassificationMapping mapping = new ClassificationMapping();
                        mapping.Id = expName;
                        mapping.SourceId = expName;
                        mapping.ClassificationId = "IfcCore";
                        // The roots are read from the mapping still open, before
                        // m_sClassificationMappingName is replaced at the end.
                        mapping.SourceRoot = m_classificationAdmin.sSourceRoot(m_sClassificationMappingName);
                        mapping.ClassificationRoot = m_classificationAdmin.sClassifiedRoot(m_sClassificationMappingName);
                        mapping.MultipleSource = true;
                        mapping.MultipleClassification = true;
                        XmlHelper helper = new XmlHelper();
                        helper.Serialize(sPath, mapping);
                    }
                    m_sClassificationMappingName = expName;
                }
            }
        }

        /// <summary>
        /// Saves the classification definition, and the dispatcher only when a mapping name is set;
        /// without a callback the form closes at the end whatever happened.
        /// </summary>
        private void m_bnOk_Click(object sender, EventArgs e)
        {
            if (m_tvClassification.m_definition != null)
            {
                // A classification definition without a path borrows the source definition's path
                // so vSave has a folder to write to.
                if (m_tvClassification.m_definition.m_sDefinitionPath == null && m_tvSource.m_definition != null && m_tvSource.m_definition.m_sDefinitionPath != null)
                {
                    m_tvClassification.m_definition.m_sDefinitionPath = m_tvSource.m_definition.m_sDefinitionPath;
                }

                // A save failure is shown to the user, and the dispatcher save and the callback
                // below still run.
                try
                {
                    m_tvClassification.m_definition.vSave();
                }
                catch (Exception ex) { MessageBox.Show(this, ex.Message); }

                if (m_sClassificationMappingName != null)
                {
                    m_definitionDispatcher.vSave();
                    if (uiCallback == null)
                    {
                        this.DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        uiCallback.vApply();
                        // Lets pending window messages run after applying, since the dialog stays
                        // open.
                        Application.DoEvents();
                    }
                }
                else 
                {
                    // Without a mapping name nothing more is saved and no OK result is given.
                    this.DialogResult = DialogResult.None;
                }
            }

            if (uiCallback == null)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Visits every source tree node and tints those without any mapping; the tints stay until
        /// a node's background is reset by a selection change.
        /// </summary>
        private void m_bnShowUnmapped_Click(object sender, EventArgs e)
        {
            m_tvSource.vForEachNode(new DefinitionTreeView.NodeOperation(this.vShowUnmapped));
        }

        private void openSourceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_tvSource.boOpenDefinition();
        }

        private void openDefinitionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_tvClassification.boOpenDefinition();
            m_sClassificationMappingName = m_tvClassification.m_definition.m_sDefinitionId;
        }

        /// <summary>
        /// An empty name, which is also what cancelling the prompt returns, does nothing; otherwise
        /// the new definition is registered at BASE level, shown in the classification tree and
        /// used as the mapping name.
        /// </summary>
        private void addDefinitionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string sName = this.sGetDefinitionNameFromUser();
            if (sName.Length > 0)
            {
                ClassificationDefinition definition = new ClassificationDefinition();
                definition.Name = sName;
                definition.Id = sName;
                m_sClassificationMappingName = sName;

                m_definitionDispatcher.vSetDefinition(definition, Definition.Entities.Level.BASE);
                m_tvClassification.vSetDefinition(definition, null);
            }
        }

        /// <summary>
        /// Any result other than OK returns "", which the caller treats as no name.
        /// </summary>
        private string sGetDefinitionNameFromUser()
        {
            InputBox inputBox = new InputBox(m_localization.Localize("NAME_FOR_DEFINITION"), m_localization.Localize("DEFINITION_NAME"), m_localization, "CommonClassification");
            if (inputBox.ShowDialog() != DialogResult.OK)
            {
                return "";
            }
            return inputBox.sInputText;
        }

        private void addItemToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_tvClassification.addNewEntryToSelected();
        }

        /// <summary>
        /// After editing, the mapping name follows the definition id whenever the two differ.
        /// </summary>
        private void editItemToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_tvClassification.vEditSelectedEntry();
            if (m_sClassificationMappingName != m_tvClassification.m_definition.m_sDefinitionId)
            {
                m_sClassificationMappingName = m_tvClassification.m_definition.m_sDefinitionId;
            }
        }

        private void deleteItemToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_tvClassification.vDeleteSelectedEntry();
        }

        /// <summary>
        /// The indexes follow the AddRange order in InitializeComponent: 0 new definition, 1 open
        /// definition, 2 add, 3 delete, 4 edit item. With nothing selected only the first two show,
        /// otherwise only the item actions; reordering the items breaks this.
        /// </summary>
        private void m_contextMenuClassification_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ContextMenuStrip strip = (ContextMenuStrip)sender;
            if (m_tvClassification.getSelectedEntry() == null && !m_tvClassification.boDefinitionSelected())
            {
                strip.Items[0].Visible = true;
                strip.Items[1].Visible = true;
                strip.Items[2].Visible = false;
                strip.Items[3].Visible = false;
                strip.Items[4].Visible = false;
            }
            else
            {
                strip.Items[0].Visible = false;
                strip.Items[1].Visible = false;
                strip.Items[2].Visible = true;
                strip.Items[3].Visible = true;
                strip.Items[4].Visible = true;
            }
        }

        /// <summary>
        /// The only item is "open source", so the menu is cancelled whenever an entry or definition
        /// is selected and opens only with nothing selected.
        /// </summary>
        private void m_contextMenuSource_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ContextMenuStrip ctxMenu = (ContextMenuStrip)sender;
            if (m_tvSource.getSelectedEntry() != null || (m_tvSource.boDefinitionSelected()))
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// A null id does nothing. The radio layout rebuilds the panel with one radio per entry in
        /// definitionAdmin.m_definition.Entries instead of filling the source tree.
        /// </summary>
        public void vSetSourceDefinition(string sSourceDefinition, Level level)
        {
            if (sSourceDefinition != null)
            {
                m_definitionDispatcher.vSetDefinition(sSourceDefinition);
                DefinitionAdmin definitionAdmin = m_definitionDispatcher.GetDefinition(sSourceDefinition,
                                                                                   ClassificationDispatcher.getBaseLevel(level));

                if (m_sLayoutType != null && m_sLayoutType.ToLower() == "radio")
                {
                    m_splitContainer2.Panel1.Controls.Clear();
                    int index = 0;
                    foreach (EntriesTypeEntry entry in definitionAdmin.m_definition.Entries)
                    {
                        RadioButton radioButton = new RadioButton();
                        radioButton.Text = entry.Name;

                        // AutoSize must be off for the fixed size below to hold.
                        radioButton.AutoSize = false;
                        // The panel spans the container's width; Mono sizes a panel just uncollapsed only at
                        // the next layout.
                        radioButton.Size = new Size(m_splitContainer2.Width, radioButton.Size.Height);
                        // Radios are stacked 20 pixels apart from y = 10, so the third entry
                        // (index 2) sits at y = 50.
                        radioButton.Location = new Point(0, 10 + 20 * index);
                        radioButton.Tag = entry;
                        radioButton.CheckedChanged += new System.EventHandler(this.radio_CheckedChanged);
                        m_splitContainer2.Panel1.Controls.Add(radioButton);
                        // Without an entry to update, all radios are enabled and the first is
                        // preselected; with one, only the matching radio is enabled and selected,
                        // and if no entry matches none is selected.
                        if (m_sDefinitionToUpdate == null || m_sDefinitionToUpdate.Length == 0)
                        {
                            if (index == 0)
                            {
                                m_currentRadio = radioButton;
                            }
                        }
                        else
                        {
                            if (entry.Id == m_sDefinitionToUpdate)
                            {
                                m_currentRadio = radioButton;
                            }
                            else
                            {
                                radioButton.Enabled = false;
                            }
                        }

                        if (m_currentRadio == radioButton)
                        {
                            // The CheckedChanged handler is already attached, so this runs
                            // radio_CheckedChanged; the classification tree is filled only later,
                            // which is why vSetClassificationDefinition calls
                            // vUpdateStatusFromRadio again.
                            radioButton.Checked = true;
                        }

                        index++;
                    }

                    // 20 pixels per radio plus 20, so five entries give a 120-pixel radio panel.
                    m_splitContainer2.SplitterDistance = definitionAdmin.m_definition.Entries.Length * 20 + 20;
                }
                else
                {
                    m_tvSource.vSetDefinition(definitionAdmin, null);
                }
            }
        }

        /// <summary>
        /// Throws when the mapping gives no classification definition id. An explicit filter
        /// mapping is rebuilt into a filter; otherwise the filter stored with the mapping is used.
        /// </summary>
        public void vSetClassificationDefinition(string sClassificationDefinition, string sClassificationFilterMapping, Level level)
        {
            if (sClassificationDefinition == null)
                throw new Exception("Classification definition id must be given. Check mapping xml.");

            m_definitionDispatcher.vSetDefinition(sClassificationDefinition);

            DefinitionAdmin definitionAdmin = m_definitionDispatcher.GetDefinition(sClassificationDefinition,
                                                                                   ClassificationDispatcher.getBaseLevel(level));

            string sClassificationFilter = null;
            // Looked up by m_sClassificationMappingName, which vSetClassificationMapper sets
            // before calling here; it is only used when no filter mapping is given.
            Cache accessor = m_classificationAdmin.classificationMappingGet(m_sClassificationMappingName);
            // A null, empty or whitespace-only filter mapping counts as absent.
            if (!string.IsNullOrWhiteSpace(sClassificationFilterMapping))
            {
                List<string> lstFilters = new List<string>();
                List<string> lstFiltersMapping = new List<string>();
                // Each "a.b" part becomes "(a).b", anything after a second dot is dropped, a part
                // without a dot is kept as is, and duplicates are removed in both lists. For
                // "A.b|C|A.b" the filters are "(A).b" and "C", the mappings "A.b" and "C".
                foreach (string sFilter in sClassificationFilterMapping.Split('|'))
                {
                    string[] sFilterParts = sFilter.Split('.');
                    string filter;
                    if (sFilterParts.Length >= 2)
                    {
                        filter = @"(" + sFilterParts[0] + @")." + sFilterParts[1];
                    }
                    else
                    {
                        filter = sFilter;
                    }
                    if (!lstFilters.Contains(filter))
                        lstFilters.Add(filter);
                    if (!lstFiltersMapping.Contains(sFilter))
                        lstFiltersMapping.Add(sFilter);
                }


                string sFilterFinal = "";
                string sFilterMappingFinal = "";
                foreach (string sFilter in lstFilters)
                {
                    if (sFilterFinal != "")
                        sFilterFinal += "|";
                    sFilterFinal += sFilter;
                }

                foreach (string sMapping in lstFiltersMapping)
                {
                    if (sFilterMappingFinal != "")
                        sFilterMappingFinal += "|";
                    sFilterMappingFinal += sMapping;
                }
                // The rewritten filters come first, then the raw mappings: the example gives
                // "(A).b|C|A.b|C".
                sClassificationFilter = sFilterFinal + "|" + sFilterMappingFinal;
            }
            else
            {
                sClassificationFilter = accessor.sClassificationFilter();
                if (sClassificationFilter != null)
                {
                    //to avoid code behind has \r\n
                    sClassificationFilter = sClassificationFilter.Replace("\n", "").Replace("\r", "").Trim();
                }
            }
            m_tvClassification.vSetDefinition(definitionAdmin, sClassificationFilter);
            // Checks the current radio's mappings now that the classification tree is loaded; in
            // the two-tree layout m_currentRadio is null and this does nothing.
            vUpdateStatusFromRadio(m_currentRadio);
        }

        private void vShowUnmapped(TreeNode node)
        {
            if (node.Tag is EntriesTypeEntry)
            {
                // An empty (or null) id collection from classifiedIdsGet marks the source entry as unmapped.
                IEnumerable enIds = m_classificationAdmin.classifiedIdsGet(m_sClassificationMappingName, ((EntriesTypeEntry)node.Tag).Id);
                if (enIds == null || !enIds.GetEnumerator().MoveNext())
                {
                    // Only nodes still at the tree's default background are tinted, so the
                    // LightBlue selection is not overwritten.
                    if (node.BackColor == m_tvSource.BackColor)
                    {
                        node.BackColor = Color.Cornsilk;
                    }
                }
            }
        }

        /// <summary>
        /// m_splitContainer2 holds the radio panel on top and m_splitContainer, with the source
        /// tree on the left, below; the radio layout hides the source tree and shows the radio
        /// panel, and the two-tree layout does the reverse.
        /// </summary>
        private void vUpdateLayout(string sLayoutType)
        {
            m_sLayoutType = sLayoutType;
            if (sLayoutType != null && sLayoutType.ToLower() == "radio")
            {
                m_splitContainer.Panel1Collapsed = true;
                m_splitContainer2.Panel1Collapsed = false;
            }
            else
            {
                m_splitContainer.Panel1Collapsed = false;
                m_splitContainer2.Panel1Collapsed = true;
            }
        }

        /// <summary>
        /// Runs on every close path, including Cancel and OK; the callback is told first, then the
        /// writer is released.
        /// </summary>
        private void ClassifierUi_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (uiCallback != null)
            {
                uiCallback.vPostStop();
            }
            if (m_boOpenForEdit)
            {
                m_classificationWriter.Dispose();
                m_boOpenForEdit = false;
            }
        }

        /// <summary>
        /// InitializeComponent also makes this the form's CancelButton, so Escape triggers it too.
        /// </summary>
        private void m_bnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// m_splitContainer2 fills the top of the form with a fixed, initially collapsed Panel1 for
        /// radios and m_splitContainer in Panel2; the context menus are owned by components, so
        /// Dispose releases them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_contextMenuClassification = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addDefinitionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openDefinitionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addItemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteItemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editItemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_splitContainer = new System.Windows.Forms.SplitContainer();
            this.m_contextMenuSource = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.openSourceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_bnOk = new System.Windows.Forms.Button();
            this.m_bnCancel = new System.Windows.Forms.Button();
            this.m_bnHelp = new System.Windows.Forms.Button();
            this.m_bnShowUnmapped = new System.Windows.Forms.Button();
            this.m_splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.m_tvSource = new Definition.UI.DefinitionTreeView();
            this.m_tvClassification = new Definition.UI.DefinitionTreeView();
            this.m_contextMenuClassification.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainer)).BeginInit();
            this.m_splitContainer.Panel1.SuspendLayout();
            this.m_splitContainer.Panel2.SuspendLayout();
            this.m_splitContainer.SuspendLayout();
            this.m_contextMenuSource.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainer2)).BeginInit();
            this.m_splitContainer2.Panel2.SuspendLayout();
            this.m_splitContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_contextMenuClassification
            // 
            this.m_contextMenuClassification.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addDefinitionToolStripMenuItem,
            this.openDefinitionToolStripMenuItem,
            this.addItemToolStripMenuItem,
            this.deleteItemToolStripMenuItem,
            this.editItemToolStripMenuItem});
            this.m_contextMenuClassification.Name = "contextMenuStrip1";
            this.m_contextMenuClassification.Size = new System.Drawing.Size(174, 114);
            this.m_contextMenuClassification.Opening += new System.ComponentModel.CancelEventHandler(this.m_contextMenuClassification_Opening);
            // 
            // addDefinitionToolStripMenuItem
            // 
            this.addDefinitionToolStripMenuItem.Name = "addDefinitionToolStripMenuItem";
            this.addDefinitionToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.addDefinitionToolStripMenuItem.Text = "NEW_DEFINITION";
            this.addDefinitionToolStripMenuItem.Click += new System.EventHandler(this.addDefinitionToolStripMenuItem_Click);
            // 
            // openDefinitionToolStripMenuItem
            // 
            this.openDefinitionToolStripMenuItem.Name = "openDefinitionToolStripMenuItem";
            this.openDefinitionToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.openDefinitionToolStripMenuItem.Text = "OPEN_DEFINITION";
            this.openDefinitionToolStripMenuItem.Click += new System.EventHandler(this.openDefinitionToolStripMenuItem_Click);
            // 
            // addItemToolStripMenuItem
            // 
            this.addItemToolStripMenuItem.Name = "addItemToolStripMenuItem";
            this.addItemToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.addItemToolStripMenuItem.Text = "ADD_ITEM";
            this.addItemToolStripMenuItem.Click += new System.EventHandler(this.addItemToolStripMenuItem_Click);
            // 
            // deleteItemToolStripMenuItem
            // 
            this.deleteItemToolStripMenuItem.Name = "deleteItemToolStripMenuItem";
            this.deleteItemToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.deleteItemToolStripMenuItem.Text = "DELETE_ITEM";
            this.deleteItemToolStripMenuItem.Click += new System.EventHandler(this.deleteItemToolStripMenuItem_Click);
            // 
            // editItemToolStripMenuItem
            // 
            this.editItemToolStripMenuItem.Name = "editItemToolStripMenuItem";
            this.editItemToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.editItemToolStripMenuItem.Text = "EDIT_ITEM";
            this.editItemToolStripMenuItem.Click += new System.EventHandler(this.editItemToolStripMenuItem_Click);
            // 
            // m_splitContainer
            // 
            this.m_splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_splitContainer.Location = new System.Drawing.Point(0, 0);
            this.m_splitContainer.Name = "m_splitContainer";
            this.m_splitContainer.Panel1.Controls.Add(this.m_tvSource);
            this.m_splitContainer.Panel2.Controls.Add(this.m_tvClassification);
            this.m_splitContainer.Size = new System.Drawing.Size(657, 447);
            this.m_splitContainer.SplitterDistance = 321;
            this.m_splitContainer.TabIndex = 2;
            // 
            // m_contextMenuSource
            // 
            this.m_contextMenuSource.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openSourceToolStripMenuItem});
            this.m_contextMenuSource.Name = "m_contextMenuSource";
            this.m_contextMenuSource.Size = new System.Drawing.Size(155, 26);
            this.m_contextMenuSource.Opening += new System.ComponentModel.CancelEventHandler(this.m_contextMenuSource_Opening);
            // 
            // openSourceToolStripMenuItem
            // 
            this.openSourceToolStripMenuItem.Name = "openSourceToolStripMenuItem";
            this.openSourceToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.openSourceToolStripMenuItem.Text = "OPEN_SOURCE";
            this.openSourceToolStripMenuItem.Click += new System.EventHandler(this.openSourceToolStripMenuItem_Click);
            // 
            // m_bnOk
            // 
            this.m_bnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_bnOk.Location = new System.Drawing.Point(487, 465);
            this.m_bnOk.Name = "m_bnOk";
            this.m_bnOk.Size = new System.Drawing.Size(88, 25);
            this.m_bnOk.TabIndex = 3;
            this.m_bnOk.Text = "OK";
            this.m_bnOk.UseVisualStyleBackColor = true;
            this.m_bnOk.Click += new System.EventHandler(this.m_bnOk_Click);
            // 
            // m_bnCancel
            // 
            this.m_bnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_bnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_bnCancel.Location = new System.Drawing.Point(581, 465);
            this.m_bnCancel.Name = "m_bnCancel";
            this.m_bnCancel.Size = new System.Drawing.Size(88, 25);
            this.m_bnCancel.TabIndex = 4;
            this.m_bnCancel.Text = "CANCEL";
            this.m_bnCancel.UseVisualStyleBackColor = true;
            this.m_bnCancel.Click += new System.EventHandler(this.m_bnCancel_Click);
            // 
            // m_bnHelp
            // 
            this.m_bnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_bnHelp.Location = new System.Drawing.Point(393, 465);
            this.m_bnHelp.Name = "m_bnHelp";
            this.m_bnHelp.Size = new System.Drawing.Size(88, 25);
            this.m_bnHelp.TabIndex = 6;
            this.m_bnHelp.Text = "HELP";
            this.m_bnHelp.UseVisualStyleBackColor = true;
            // 
            // m_bnShowUnmapped
            // 
            this.m_bnShowUnmapped.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_bnShowUnmapped.Location = new System.Drawing.Point(12, 465);
            this.m_bnShowUnmapped.Name = "m_bnShowUnmapped";
            this.m_bnShowUnmapped.Size = new System.Drawing.Size(88, 23);
            this.m_bnShowUnmapped.TabIndex = 7;
            this.m_bnShowUnmapped.Text = "SHOW_UNMAPPED";
            this.m_bnShowUnmapped.UseVisualStyleBackColor = true;
            this.m_bnShowUnmapped.Click += new System.EventHandler(this.m_bnShowUnmapped_Click);
            // 
            // m_splitContainer2
            // 
            this.m_splitContainer2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.m_splitContainer2.IsSplitterFixed = true;
            this.m_splitContainer2.Location = new System.Drawing.Point(12, 12);
            this.m_splitContainer2.Name = "m_splitContainer2";
            this.m_splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_splitContainer2.Panel1Collapsed = true;
            this.m_splitContainer2.Panel2.Controls.Add(this.m_splitContainer);
            this.m_splitContainer2.Size = new System.Drawing.Size(657, 447);
            this.m_splitContainer2.SplitterDistance = 285;
            this.m_splitContainer2.TabIndex = 8;
            // 
            // m_tvSource
            // 
            this.m_tvSource.BackColor = System.Drawing.SystemColors.Window;
            this.m_tvSource.ContextMenuStrip = this.m_contextMenuSource;
            this.m_tvSource.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tvSource.Location = new System.Drawing.Point(0, 0);
            this.m_tvSource.Name = "m_tvSource";
            this.m_tvSource.Size = new System.Drawing.Size(321, 447);
            this.m_tvSource.TabIndex = 2;
            // 
            // m_tvClassification
            // 
            this.m_tvClassification.BackColor = System.Drawing.SystemColors.Window;
            this.m_tvClassification.ContextMenuStrip = this.m_contextMenuClassification;
            this.m_tvClassification.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tvClassification.Location = new System.Drawing.Point(0, 0);
            this.m_tvClassification.Name = "m_tvClassification";
            this.m_tvClassification.Size = new System.Drawing.Size(332, 447);
            this.m_tvClassification.TabIndex = 0;
            // 
            // ClassifierUi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_bnCancel;
            this.ClientSize = new System.Drawing.Size(681, 502);
            this.Controls.Add(this.m_splitContainer2);
            this.Controls.Add(this.m_bnShowUnmapped);
            this.Controls.Add(this.m_bnHelp);
            this.Controls.Add(this.m_bnCancel);
            this.Controls.Add(this.m_bnOk);
            this.Name = "ClassifierUi";
            this.Text = "CLASSIFIERUI";
            this.Load += new System.EventHandler(this.ClassifierUi_Load);
            this.m_contextMenuClassification.ResumeLayout(false);
            this.m_splitContainer.Panel1.ResumeLayout(false);
            this.m_splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainer)).EndInit();
            this.m_splitContainer.ResumeLayout(false);
            this.m_contextMenuSource.ResumeLayout(false);
            this.m_splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainer2)).EndInit();
            this.m_splitContainer2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
