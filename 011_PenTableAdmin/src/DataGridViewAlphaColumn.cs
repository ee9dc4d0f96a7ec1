/*
 * Grid column whose template cell is a DataGridViewAlphaCell, which can be built around a shared
 * list of ColourValue entries that the cells look ids up in.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using dbtAttrLib      = weldavik.bridge.attr;

namespace PenTableAdmin
{
    internal class DataGridViewAlphaColumn : DataGridViewColumn
    {
        #region 

        private  List<dbtAttrLib.ColourValue>  m_alphaTable;

        public DataGridViewAlphaColumn() : base( new DataGridViewAlphaCell() ) 
        { }

        public DataGridViewAlphaColumn(  List<dbtAttrLib.ColourValue>  table ) : base( new DataGridViewAlphaCell(table))
        {
            m_alphaTable = table;
        }

        public override DataGridViewCell CellTemplate
        {
            get { return base.CellTemplate; }
            set 
           {
               // Null is allowed. Any other template must be a type that DataGridViewAlphaCell can
               // be assigned to, such as DataGridViewAlphaCell itself. Otherwise
               // InvalidCastException is thrown and the template is left as it was.
               if (value != null && !value.GetType().IsAssignableFrom(typeof(DataGridViewAlphaCell)))
                          throw new System.InvalidCastException("Must be a colour cell");
               else   
                     base.CellTemplate = value;
           }
        }
        #endregion
    }
}
