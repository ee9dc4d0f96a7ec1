/*
 * Edits one pen table in a form. The full constructor builds a TableAdmin from the folders and
 * admins passed in, reads the colour, alpha, line width and line type tables, then the pen table,
 * and fills the grid only when the admin reports it valid. Window placement is loaded from a UI
 * store on Load and saved to it on Closing. OK writes the pen table, flags a repaint and closes
 * the form. The fetch button runs a converter dialog and rereads the table when that dialog
 * returns OK. The parameterless constructor only builds the controls and their localized texts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;

using iddsbsd;

using weldavik.bridge;
using weldavik.bridge.definition;

namespace PenTableAdmin
{

    /* ------------------------------------------------------------------------ */
    /** Designer for PenTableAdmin */
    public class PenTablePanel : Form
    {
        /* -------------------------------------------------------------------- */
        /** Table admin */
        TableAdmin m_admin;
        
        /** Localization for the buttons and the window title */
        readonly ILocalization m_localization;
        
        /** Reference to internal Ids */
        private IWeldavikInternalIdWeldavik m_internalWeldavikId;
        /** Connection to the UIStore */
        private ClrLib.IWeldavikUIStore m_weldavikUIStore;

        /** Definition admin, needed for vDefinitionCreate */
        public Admin m_definitionAdmin { get; private set; }

        /** Classification admin */
        private weldavik.bridge.classification.Admin m_classificationAdmin;

        /** Flag to tell the caller to repaint the picture */
        public bool m_boNeedRepaint = false;

        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private Button Accept;
        private Panel m_listPanel;
        private Button FetchFromOld;

        private Button MakeColourTable;
        private PenTableDataGridView m_gridView;

        private IContainer components = null;

        /* -------------------------------------------------------------------- */
        /** Empty constructor used in import statement */
        public PenTablePanel()
        {
            // The controls must exist before the localized texts below can be assigned to them.
            InitializeComponent();
            m_localization = new Localization();
            Accept.Text = m_localization.localize("PenTableAdmin", "OK");
            FetchFromOld.Text = m_localization.localize("PenTableAdmin", "FETCH_FROM_OLD");
            Text = m_localization.localize("PenTableAdmin", "EDIT_PENTABLE");
        }

        /* -------------------------------------------------------------------- */
        /** Construct panel and fill with all available pen tables.*/
        public PenTablePanel(Directories weldavikDirectories, weldavik.bridge.classification.Admin classificationAdmin, Admin definitionAdmin, IWeldavikInternalIdWeldavik weldavikInternId,
            string sPath, string sTableName, string sColourTable, string sAlphaTable, string sLineWidthTable, string sLineTypeTable)
            :  this()
        {
            // The grid gets the same localization object the panel uses for its own texts, and
            // gets it before any filling.
            m_gridView.SetLocalization(m_localization);

            m_internalWeldavikId = weldavikInternId;
            m_classificationAdmin = classificationAdmin;
            m_definitionAdmin = definitionAdmin;
            // this() has already set the localized title, so the table name is appended to it.
            Text += sTableName;

            /* System folders */
            string sDdlPath = sGetSystemFolder(weldavikDirectories.sysDirectories());

            /* UIStore path */
            string sUIStoreFolder = weldavikDirectories.userDirectories()[0];
            // The first user directory holds the UI store; the project directory is passed on to
            // the table admin.
            string sProjectFolder = weldavikDirectories.projectDirectory();

            m_weldavikUIStore = new ClrLib.WeldavikUIStore(sUIStoreFolder);
            m_admin = new TableAdmin(classificationAdmin, m_definitionAdmin, weldavikInternId, sDdlPath, sUIStoreFolder, sProjectFolder);
            
            // Closing is wired here rather than in the designer, and only by this constructor.
            Closing += PenTablePanel_Closing;

            // All tables are read only when these five strings are non-null; otherwise the grid
            // stays empty. The alpha table name is not part of this condition.
            if (sPath != null && sTableName != null && sColourTable != null && sLineWidthTable != null && sLineTypeTable != null)
            {
                m_admin.vColourTableRead(sColourTable);
                m_admin.vAlphaTableRead(sAlphaTable);
                m_admin.vLineWidthTableRead(sLineWidthTable);
                m_admin.vLineTypeTableRead(sLineTypeTable);

                // The colour, alpha, line width and line type tables are read before the pen table
                // itself.
                m_admin.vPenTableRead(sTableName, sPath);
                // An invalid table leaves the grid untouched rather than partly filled.
                if (m_admin.boIsValid())
                    m_gridView.vFillList(m_admin);
            }
        }

        /* -------------------------------------------------------------------- */
        /** Get the first existing system folder. */
        static private string sGetSystemFolder(List<String> sSysFolders)
        {
            // Folders are tried in list order, so the first existing one wins. For example, with
            // ["a", "b"] and only "b" on disk, "b" is returned.
            foreach (string sPath in sSysFolders)
            {
                /* Check which of the paths exists. */
                if (Directory.Exists(sPath))
                    return sPath;
            }
            // This is reached when the list is empty or none of its folders exists.
            return null;
        }

        /* -------------------------------------------------------------------- */
        /** Load window placement from UIStore when opening the window */
        private void PenTablePanel_Load(object sender, EventArgs e)
        {
            // This replaces the designer name "m_gridView" before the stored form data is loaded.
            m_gridView.Name = "PenGridView";
            m_weldavikUIStore.LoadFormData(this);
        }

        /* -------------------------------------------------------------------- */
        /** Save changes to UIStore when closing the window */
        private void PenTablePanel_Closing(object sender, CancelEventArgs e)
        {
            /* Save window placement */
            m_weldavikUIStore.SetFormData(this);
            // Placement is stored in memory by SetFormData and only persisted by Save.
            m_weldavikUIStore.Save();
        }

        /** Save the pen table to XML when "Ok" is clicked */
        private void Accept_Click(object sender, EventArgs e)
        {
            // A failed write only shows a message; the form still closes with OK and requests a
            // repaint.
            if (!m_admin.boPenTableWrite())
                MessageBox.Show(m_localization.localize("PenTableAdmin", "TABLE_NOT_SAVED"));
            
            m_boNeedRepaint = true;
            DialogResult = DialogResult.OK;
            Close();
        }

        /** Open PenConverter window to allow import of old tables */
        private void FetchFromOld_Click(object sender, EventArgs e)
        {
            // The converter gets the current table name and path, and the table is reread from
            // these same values afterwards.
            var convertPenWindow = new BsdConverter.PenConverter(m_localization, m_internalWeldavikId, m_admin.sTableName, m_admin.sTablePath);
            convertPenWindow.ShowDialog();

            // A cancelled conversion leaves the grid as it was.
            if (convertPenWindow.DialogResult == DialogResult.OK)
            {
                m_admin.vPenTableRead(m_admin.sTableName, m_admin.sTablePath);
                if (m_admin.boIsValid())
                    m_gridView.vFillList(m_admin);
            }
        }

        // Hidden button
        private void MakeColourTable_Click(object sender, EventArgs e)
        {
            // Without a definition admin no colours are added, but the colour table is still
            // written below.
            if (m_definitionAdmin != null)
            {
                var node = new Node();

                node.item().Id = "colour";
                node.item().Name = "Colour table";
                node.item().Description = "Colour table definition";

                // Every KnownColor name is a candidate, including system colours.
                string[] colours = Enum.GetNames(typeof(System.Drawing.KnownColor));

                foreach (string cName in colours)
                {
                    var colr = System.Drawing.Color.FromName(cName);

                    // This skips any colour whose ARGB equals black or white unless its name is
                    // exactly "Black" or "White", and skips "Transparent", so each of these two
                    // ARGB values enters the table only once.
                    if (colr.ToArgb() == System.Drawing.Color.Black.ToArgb() && cName != "Black" ||
                        colr.ToArgb() == System.Drawing.Color.White.ToArgb() && cName != "White" ||
                        cName == "Transparent")
                    {
                        continue;
                    }

                    m_admin.vColourAddNew(colr, cName, node);
                }

                // The colour definition node is created at level MFC.
                m_definitionAdmin.vDefinitionCreate(node, Level.MFC);
            }

            // This runs whether or not a definition was created, and its result is ignored.
            m_admin.boColourTableWrite();
        }

        /* -------------------------------------------------------------------- */
        /** Free the designer components */
        protected override void Dispose(bool disposing)
        {
            // The components container is released only on an explicit dispose, not from the
            // finalizer path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /* -------------------------------------------------------------------- */
        /** Define the designer form. */
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Accept = new System.Windows.Forms.Button();
            this.m_listPanel = new System.Windows.Forms.Panel();
            this.m_gridView = new PenTableAdmin.PenTableDataGridView();
            this.FetchFromOld = new System.Windows.Forms.Button();
            this.MakeColourTable = new System.Windows.Forms.Button();
            this.m_listPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "Name";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.HeaderText = "Preview";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            // 
            // Accept
            // 
            this.Accept.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Accept.Location = new System.Drawing.Point(502, 477);
            this.Accept.Name = "Accept";
            this.Accept.Size = new System.Drawing.Size(90, 27);
            this.Accept.TabIndex = 6;
            this.Accept.Text = "OK";
            this.Accept.UseVisualStyleBackColor = true;
            this.Accept.Click += new System.EventHandler(this.Accept_Click);
            // 
            // m_listPanel
            // 
            this.m_listPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_listPanel.Controls.Add(this.m_gridView);
            this.m_listPanel.Location = new System.Drawing.Point(12, 12);
            this.m_listPanel.Name = "m_listPanel";
            this.m_listPanel.Size = new System.Drawing.Size(580, 459);
            this.m_listPanel.TabIndex = 8;
            // 
            // m_gridView
            // 
            this.m_gridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_gridView.Location = new System.Drawing.Point(0, 0);
            this.m_gridView.Name = "m_gridView";
            this.m_gridView.Size = new System.Drawing.Size(580, 459);
            this.m_gridView.TabIndex = 0;
            // 
            // FetchFromOld
            // 
            this.FetchFromOld.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.FetchFromOld.Location = new System.Drawing.Point(322, 477);
            this.FetchFromOld.Name = "FetchFromOld";
            this.FetchFromOld.Size = new System.Drawing.Size(174, 27);
            this.FetchFromOld.TabIndex = 9;
            this.FetchFromOld.Text = "FETCH_FROM_OLD";
            this.FetchFromOld.UseVisualStyleBackColor = true;
            this.FetchFromOld.Click += new System.EventHandler(this.FetchFromOld_Click);
            // 
            // MakeColourTable
            // 
            this.MakeColourTable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.MakeColourTable.Location = new System.Drawing.Point(191, 477);
            this.MakeColourTable.Name = "MakeColourTable";
            this.MakeColourTable.Size = new System.Drawing.Size(125, 27);
            this.MakeColourTable.TabIndex = 10;
            this.MakeColourTable.Text = "MakeColourTable";
            this.MakeColourTable.UseVisualStyleBackColor = true;
            this.MakeColourTable.Visible = false;
            this.MakeColourTable.Click += new System.EventHandler(this.MakeColourTable_Click);
            // 
            // PenTablePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(604, 516);
            this.Controls.Add(this.MakeColourTable);
            this.Controls.Add(this.FetchFromOld);
            this.Controls.Add(this.m_listPanel);
            this.Controls.Add(this.Accept);
            this.Name = "PenTablePanel";
            this.Text = "EDIT_PENTABLE";
            this.Load += new System.EventHandler(this.PenTablePanel_Load);
            this.m_listPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
