/*
 * Grid column whose template is a DataGridViewLineTypeCell. It can be given the list of
 * LineTypeValue entries that the cell resolves ids against, and it also keeps that list in a
 * public field.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using dbtAttrLib      = weldavik.bridge.attr;

namespace PenTableAdmin
{
    internal class DataGridViewLineTypeColumn : DataGridViewColumn
    {
              public List<dbtAttrLib.LineTypeValue>  m_lineTypeTable;

        #region 

        public DataGridViewLineTypeColumn() : base(  new DataGridViewLineTypeCell() ) 
        { }

        public DataGridViewLineTypeColumn(  List<dbtAttrLib.LineTypeValue>  table ) : base( new DataGridViewLineTypeCell(table))
        {
            m_lineTypeTable = table;
        }

        public override DataGridViewCell CellTemplate
        {
            get { return base.CellTemplate; }
            set 
           {
               // Accepts null or a type that DataGridViewLineTypeCell is assignable to. Anything
               // else throws InvalidCastException and leaves the template unchanged.
               if (value != null && !value.GetType().IsAssignableFrom(typeof(DataGridViewLineTypeCell)))
                          throw new System.InvalidCastException("Must be a line type cell");
               else   
                     base.CellTemplate = value;
           }
        }
        #endregion
    }
}
