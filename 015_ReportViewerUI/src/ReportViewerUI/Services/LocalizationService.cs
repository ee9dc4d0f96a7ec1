/*
 * Replaces the texts of a Windows Forms control tree with localized strings looked up through the
 * wrapper. PopulateControlTexts translates the root's text, then walks every child control
 * recursively, translating its text, its context menu items, and the column headers of
 * DataGridView and ListView controls. m_updateItems records the context menus already handled
 * during one pass, so a menu shared by several controls is translated once rather than once per
 * owner.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace ReportViewerUI.Services
{
  public class LocalizationService : ILocalizationService
  {
    private readonly ILocalizationWrapper m_localization;
    /// <summary>
    /// Cleared at the start of each PopulateControlTexts call, so the once-per-menu rule holds only
    /// within one pass.
    /// </summary>
    private readonly IList<IComponent> m_updateItems;

    public LocalizationService( ILocalizationWrapper localization )
    {
      m_localization = localization;
      m_updateItems = new List<IComponent>();
    }

    public string GetString( string stringName )
    {
      return m_localization.Localize( stringName );
    }

    public void PopulateControlTexts( Control control )
    {
      m_updateItems.Clear();

      // The root control's own context menu and columns are not handled here; only its Text is
      // localized before its children are walked.
      control.Text = m_localization.Localize( control.Text );
      PopulateTexts( control.Controls );
    }

    private void PopulateTexts( Control.ControlCollection controlCollection )
    {
      foreach( Control control in controlCollection )
      {
        PopulateTexts( control );
      }
    }

    private void PopulateTexts( Control ctrl )
    {
      if( ctrl.ContextMenuStrip != null )
      {
        PopulateContextMenuStrip( ctrl.ContextMenuStrip );
      }

      // The exact type is compared, so controls derived from DataGridView or ListView keep their
      // column headers untranslated.
      if( ctrl.GetType() == typeof( DataGridView ) )
      {
        TranslateDataGridView( ctrl as DataGridView );
      }
      if( ctrl.GetType() == typeof( ListView ) )
      {
        TranslateListView( ctrl as ListView );
      }

      ctrl.Text = m_localization.Localize( ctrl.Text );

      // Recursion reaches every nesting depth, and the count check only avoids an empty call.
      if( ctrl.Controls.Count > 0 )
      {
        PopulateTexts( ctrl.Controls );
      }
    }

    private void PopulateContextMenuStrip( ContextMenuStrip cms )
    {
      if( m_updateItems.Contains( cms ) )
      {
        return;
      }
      // The menu is registered before its items are translated; translating them a second time
      // would look up the already translated text.
      m_updateItems.Add( cms );

      // Only ToolStripMenuItem entries are translated; separators and other item types in the
      // menu are skipped.
      foreach( ToolStripMenuItem tsmi in cms.Items.OfType<ToolStripMenuItem>() )
      {
        TranslateToolStripMenuItem( tsmi );
      }
    }

    private void TranslateToolStripMenuItem( ToolStripMenuItem tsmi )
    {
      if( tsmi.Text == null )
      {
        return;
      }

      tsmi.Text = m_localization.Localize( tsmi.Text );
    }

    private void TranslateDataGridView( DataGridView dGV )
    {
      foreach( DataGridViewColumn dGVcolumn in dGV.Columns )
      {
        TranslateDataGridViewColumn( dGVcolumn );
      }
    }

    private void TranslateDataGridViewColumn( DataGridViewColumn column )
    {
      column.HeaderText = m_localization.Localize( column.HeaderText );
    }

    private void TranslateListView( ListView listView )
    {
      foreach( ColumnHeader column in listView.Columns )
      {
        this.TranslateColumnHeader( column );
      }
    }

    private void TranslateColumnHeader(ColumnHeader column)
    {
      column.Text = m_localization.Localize( column.Text );
    }
  }
}
