/*
 * Exposes the name and location of a Crystal Reports table through ITableWrapper, reading both
 * from the wrapped table on each access.
 */
using CrystalDecisions.CrystalReports.Engine;

namespace ReportViewerUI.Entities.Wrapper
{
    class TableWrapper : ITableWrapper
    {
        private Table m_table;

        public TableWrapper(Table table)
        {
            m_table = table;
        }

        public string Name
        {
            get { return m_table.Name; }
        }

        public string Location
        {
            get { return m_table.Location; }
        }
    }
}
