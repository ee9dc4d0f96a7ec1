/*
 * Grid column that uses DataGridViewLineWidthCell as its template. The optional LineWidthValue
 * list goes to the template cell for id lookups and is also kept in a public field.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using dbtAttrLib      = weldavik.bridge.attr;

namespace PenTableAdmin
{
    internal class DataGridViewLineWidthColumn : DataGridViewColumn
    {
        public List<dbtAttrLib.LineWidthValue>  m_lineWidthTable;

        #region 

        public DataGridViewLineWidthColumn() : base( new DataGridViewLineWidthCell()) 
        { }

        public DataGridViewLineWidthColumn(  List<dbtAttrLib.LineWidthValue>  table ) : base( new DataGridViewLineWidthCell(table))
        {
            m_lineWidthTable = table;
        }

        public override DataGridViewCell CellTemplate
        {
            get { return base.CellTemplate; }
            set 
           {
               // Null, or a type assignable from DataGridViewLineWidthCell, is accepted. Other
               // cell types throw InvalidCastException, and the current template stays.
               if (value != null && !value.GetType().IsAssignableFrom(typeof(DataGridViewLineWidthCell)))
                          throw new System.InvalidCastException("Must be a line width cell");
               else   
                     base.CellTemplate = value;
           }
        }
        #endregion
    }
}
