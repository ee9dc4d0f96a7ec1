/*
 * Combines a tree, a search box, a result list and back/forward buttons into one control. Each
 * tree selection is recorded in a history list, which works like browser history, and the buttons
 * move an index through that list and reselect the stored node. Text typed in the search box
 * raises TextSearch if anything is subscribed to it. Otherwise a case-insensitive search over the
 * node texts fills the result list. Picking a result selects the node whose key matches the result
 * text up to its first space, and that selection is then recorded in the history like any other.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Navigator {
    public partial class ExtendedTreeView: UserControl {
        private List<TreeNode> m_navigateList = new List<TreeNode>();
        /// <summary>
        /// Set while the result list is filled from code, so its selection handler does not move
        /// the tree during that time.
        /// </summary>
        private bool m_boFromSearch;

        private int m_iNavigateIndex;

        public ExtendedTreeView() {
            this.InitializeComponent();

            // With an empty history both buttons start disabled, since 0 > 0 and 0 < -1 are both
            // false.
            this.NavigateIndex = 0;
        }

        public TreeView                   Tree() {
            return this.m_tvTree;
        }
        public ListBox                    SearchResult() {
            return this.m_lbEntitySearch;
        }
        public TextBox                    SearchField() {
            return this.m_tbSearch;
        }
        /// <summary>
        /// Setting Text raises TextChanged, which refills the result list, so the count checked
        /// next belongs to the new search. Selecting index 0 moves the tree to that match. Focus
        /// goes to the list only when there is more than one result to choose from.
        /// </summary>
        public void                       vSearchFieldSetAndSelectFirstFound(String value) {
            this.m_tbSearch.Text = value;
            if ( this.m_lbEntitySearch.Items.Count >= 1 ) {
                this.m_lbEntitySearch.SelectedIndex = 0;
                if ( this.m_lbEntitySearch.Items.Count > 1 ) {
                    this.m_lbEntitySearch.Focus();
                }
            }
        }

        /// <summary>
        /// Every write goes through this setter, which keeps the enabled state of both buttons in
        /// step with the index.
        /// </summary>
        private int                       NavigateIndex {
            get { return this.m_iNavigateIndex; }
            set {
                this.m_iNavigateIndex = value;
                this.m_bnPrev.Enabled = this.m_iNavigateIndex > 0;
                this.m_bnNext.Enabled = this.m_iNavigateIndex < this.m_navigateList.Count - 1;
            }
        }

        public bool                       boCanGoBackward() {
            return this.NavigateIndex > 0;
        }
        public bool                       boCanGoForward() {
            return this.NavigateIndex < this.m_navigateList.Count - 1;
        }

        /// <summary>
        /// Go back to previous node in navigate list if any. Otherwise do nothing..
        /// </summary>
        public void                       GoBackward() {
            if ( this.boCanGoBackward() ) {
                this.NavigateIndex--;
                this.m_tvTree.SelectedNode = this.m_navigateList[this.NavigateIndex];
            }
        }
        /// <summary>
        /// Go forward to next node in navigate list if any. Otherwise do nothing..
        /// </summary>
        public void                       GoForward() {
            if ( this.boCanGoForward() ) {
                this.NavigateIndex++;
                this.m_tvTree.SelectedNode = this.m_navigateList[this.NavigateIndex];
            }
        }

        public void                       ClearNavigateList() {
            this.m_navigateList.Clear();
            this.NavigateIndex = 0;
        }
        public void                       AddCurrentNodeToNavigateList() {
            // This re-selection check is why history moves do not add entries: they select the
            // node already stored at the index, so AfterSelect finds a match and adds nothing.
            if ( this.m_navigateList.Count == 0 || this.m_navigateList[this.NavigateIndex] != this.m_tvTree.SelectedNode ) {
                // Entries ahead of the index are dropped first. For example, with [A,B,C] at index
                // 0, selecting D gives [A,D] at index 1.
                if ( this.m_navigateList.Count - 1 > this.NavigateIndex )
                    this.m_navigateList.RemoveRange(this.NavigateIndex + 1, this.m_navigateList.Count - (this.NavigateIndex + 1));
                this.m_navigateList.Add(this.m_tvTree.SelectedNode);
                this.NavigateIndex = this.m_navigateList.Count - 1;
            }
        }

        #region Search Methods and Events

        /// <summary>
        /// Event for non-default search..
        /// </summary>
        public event EventHandler<EventArgs> TextSearch;

        private void m_textBoxSearch_TextChanged(object sender, EventArgs e) {
            this.OnTextSearch(e);
        }
        protected virtual void OnTextSearch(EventArgs e) {
            EventHandler<EventArgs> handler = this.TextSearch;
            if ( handler != null ) {
                // The flag stays set while the handler runs, so any list filling the handler does
                // cannot move the tree.
                this.m_boFromSearch = true;
                handler(this, e);
                this.m_boFromSearch = false;
                return;
            }

            ArrayList resultList = new ArrayList();
            // Lowercasing both sides makes the match case-insensitive. Empty text matches every
            // node, because Contains of an empty string is true.
            this.vSearchDefault(resultList, this.m_tbSearch.Text.ToLower(), this.m_tvTree.Nodes);
            this.m_boFromSearch = true;
            this.m_lbEntitySearch.DataSource         = resultList;
            // Clears the selection that binding a new DataSource would otherwise leave on the
            // first item.
            this.m_lbEntitySearch.SelectedIndex      = -1;
            this.m_boFromSearch = false;
        }
        /// <summary>
        /// Walks depth-first, so a parent's text is listed before the texts of its children.
        /// </summary>
        private void vSearchDefault(ArrayList resultList, String sSearchString, TreeNodeCollection nodesToSearchIn) {
            foreach ( TreeNode tNode in nodesToSearchIn ) {
                if ( tNode.Text.ToLower().Contains(sSearchString) ) {
                    resultList.Add(tNode.Text);
                }
                this.vSearchDefault(resultList, sSearchString, tNode.Nodes);
            }
        }

        /// <summary>
        /// Turns off the host form's key preview while the user types here, and Leave turns it back
        /// on.
        /// </summary>
        private void m_textBoxSearch_Enter(object sender, EventArgs e) {
            ((Form)this.TopLevelControl).KeyPreview = false;
        }
        private void m_textBoxSearch_Leave(object sender, EventArgs e) {
            ((Form)this.TopLevelControl).KeyPreview = true;
        }
        private void m_textBoxSearch_KeyPress(object sender, KeyPressEventArgs e) {
            if ( e.KeyChar == '\r' && this.m_lbEntitySearch.Items.Count >= 1 ) {
                this.m_lbEntitySearch.SelectedIndex = 0;
                if ( this.m_lbEntitySearch.Items.Count > 1 ) {
                    this.m_lbEntitySearch.Focus();
                }
            }
        }
        private void m_listBoxEntitySearch_SelectedIndexChanged(object sender, EventArgs e) {
            if ( !this.m_boFromSearch && this.m_lbEntitySearch.SelectedValue != null ) {
                String sSelectedString = this.m_lbEntitySearch.SelectedValue.ToString();

                // Only the part before the first space is kept, so "Foo (x)" becomes "Foo". Find
                // then matches node keys (Name) at every depth.
                int iIndex = sSelectedString.IndexOf(" ");
                if ( iIndex != -1 ) {
                    sSelectedString = sSelectedString.Substring(0, iIndex);
                }
                TreeNode[] tn = this.m_tvTree.Nodes.Find(sSelectedString, true);

                if ( tn.Length > 0 ) {
                    this.m_tvTree.SelectedNode = tn[0];
                }
            }
        }
        #endregion
        #region Button Events
        private void m_buttonPrev_Click(object sender, EventArgs e) {
            this.GoBackward();
        }
        private void m_buttonNext_Click(object sender, EventArgs e) {
            this.GoForward();
        }
        #endregion

        #region Tree Events
        /// <summary>
        /// Every selection ends up here, including the ones made by history moves and search
        /// results.
        /// </summary>
        private void m_tree_AfterSelect(object sender, TreeViewEventArgs e) {
            this.AddCurrentNodeToNavigateList();
        }
        #endregion
    }
}
